/*
 * Redeems a coupon code. It reads the saved access token from a file under the persistent data
 * path, posts the token with the code, and turns the JSON reply into an error code and a list of
 * reward pairs for the callback. The packet destroys its own GameObject once the callback has run
 * or setup has thrown, so one instance serves one request.
 */
namespace ZaltaRix {
    using System.Collections.Generic;
    using System.IO;

    using UnityEngine;

    public class PacketPromoCode : PacketBehaviour {
        /// <summary>
        /// Redeems a coupon code for the signed-in account. The callback gets the server's error code
        /// (0 = accepted, -1 = no reply or no access token) and, when accepted, the reward pairs
        /// (reward key, count).
        /// </summary>
        public void Send(string code, System.Action<int, List<KeyValuePair<string, int>>> callback) {
            try {
                string _access_token_file = Application.persistentDataPath + "/access_token.json.txt";

                string content;
                // A missing token file, text that is not JSON, or no access_token key throws here,
                // and the catch below reports -1.
                using (TextReader reader = new StreamReader(_access_token_file)) {
                    content = reader.ReadToEnd();
                }

                Dictionary<string, object> dic = MiniJSON.Json.Deserialize(content) as Dictionary<string, object>;
                string access_token = (string)dic["access_token"];

                Dictionary<string, object> body = new Dictionary<string, object>();
                body.Add("access_token", access_token);
                body.Add("code", code);

                string url = "https://billing-api.example/api/promocode";
                Send(url, body, (response_bytes, error) => {
                    string response_string = response_bytes != null ? System.Text.Encoding.UTF8.GetString(response_bytes) : null;
                    if (string.IsNullOrEmpty(error) && string.IsNullOrEmpty(response_string) == false) {
                        Dictionary<string, object> response_dic = MiniJSON.Json.Deserialize(response_string) as Dictionary<string, object>;
                        // A reply that is not a JSON object counts as -1, the same as no reply.
                        int error_code = response_dic != null ? (int)GetResponseError(response_dic) : -1;

                        List<KeyValuePair<string, int>> reward_list = new List<KeyValuePair<string, int>>();
                        // The list is created even on error, so a refused code gives (code, empty
                        // list); only a transport failure gives null.
                        if (error_code == 0 && response_dic.ContainsKey("reward_list")) {
                            foreach (object item in (List<object>)response_dic["reward_list"]) {
                                Dictionary<string, object> reward_dic = item as Dictionary<string, object>;
                                // Whole numbers come from Json as long, hence Convert.ToInt32: an
                                // item with "key" "coin" and "count" 100 becomes ("coin", 100).
                                reward_list.Add(new KeyValuePair<string, int>(reward_dic["key"] as string, System.Convert.ToInt32(reward_dic["count"])));
                            }
                        }

                        callback(error_code, reward_list);
                    } else {
                        callback(-1, null);
                        Debug.Log(error);
                    }

                    GameObject.Destroy(gameObject);
                });
            } catch (System.Exception) {
                if (callback != null) {
                    callback(-1, null);
                }
                GameObject.Destroy(gameObject);
            }
        }
    }
}
