/*
 * Fetches the mail list from the billing server with the saved access token and passes the parsed
 * JSON array to the callback. The component destroys its GameObject after the response, or at once
 * if reading the token file fails.
 */
namespace ZaltaRix {
    using System.Collections.Generic;
    using System.IO;
    using System.Security.Cryptography;

    using UnityEngine;

    public class PacketMailGet : PacketBehaviour {
        public delegate void ResponseCallback(bool is_success, List<object> dic);

        public PacketMailGet() {

        }

        /// <summary>
        /// Every failure reports false with a null list. Only errors before sending are caught
        /// here, because the response is handled later inside the coroutine.
        /// </summary>
        public void Send(ResponseCallback callback) {
            try {
                string _access_token_file = Application.persistentDataPath + "/access_token.json.txt";

                string content;
                using (TextReader reader = new StreamReader(_access_token_file)) {
                    content = reader.ReadToEnd();
                }

                Dictionary<string, object> dic = MiniJSON.Json.Deserialize(content) as Dictionary<string, object>;
                string access_token = (string)dic["access_token"];


                Dictionary<string, object> body = new Dictionary<string, object>();
                body.Add("access_token", access_token);

                string url = "https://billing-api.example/api/mailget";
                Send(url, body, (response_bytes, error) => {
                    if (string.IsNullOrEmpty(error)) {
                        string response_string = System.Text.Encoding.UTF8.GetString(response_bytes);
                        // The body must be a top-level JSON array; an object or invalid JSON makes
                        // the cast yield null and is reported as failure.
                        List<object> response_mail = MiniJSON.Json.Deserialize(response_string) as List<object>;
                        if (response_mail != null) {
                            callback(true, response_mail);
                        } else {
                            callback(false, null);
                        }
                    } else {
                        callback(false, null);

                        Debug.Log(error);
                    }

                    GameObject.Destroy(gameObject);
                });
            } catch (System.Exception) {
                // 파일을 불러오는 도중 error 가 나면! 그곳으로 빠진다.
                if (callback != null) {
                    callback(false, null);
                }
                GameObject.Destroy(gameObject);
            }
        }
    }
}
