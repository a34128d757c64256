/*
 * Asks the billing server for a developer payload for one product. It reads the saved access token
 * from access_token.json.txt, posts it with the product id, and reports success with the payload
 * only when error_code is 0. The component destroys its own GameObject once the request ends.
 */
namespace ZaltaRix {
    using System.Collections.Generic;
    using System.IO;

    using UnityEngine;

    public class PacketBuyGoogleInApp : PacketBehaviour {
        public PacketBuyGoogleInApp() {
        }

        private void Awake() {
        }

        private void Start() {
        }

        private void Update() {

        }

        /// <summary>
        /// Failures reading or parsing the token file, including a missing file, are caught and
        /// reported as false with no payload. Exceptions inside the response callback run later in
        /// the coroutine and are not caught by this try.
        /// </summary>
        public void Send(string product_id, System.Action<bool, string> callback) {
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
                body.Add("product_id", product_id);

                string url = "https://billing-api.example/api/buygoogleinapp";
                Send(url, body, (response_bytes, error) => {
                    if (string.IsNullOrEmpty(error)) {
                        string response_string = System.Text.Encoding.UTF8.GetString(response_bytes);


                        if (string.IsNullOrEmpty(response_string) == false) {
                            Dictionary<string, object> response_dic = MiniJSON.Json.Deserialize(response_string) as Dictionary<string, object>;

                            if (GetResponseError(response_dic) == 0) {
                                string developer_payload = (string)response_dic["developer_payload"];

                                callback(true, developer_payload);
                            } else {
                                callback(false, null);
                            }
                        }
                    } else {
                        // A transport error or timeout also shows a one-button message box with
                        // localized text before failure is reported.
                        GlobalUIAgent.instance.OpenMsgbox(() => { }, MsgboxType.OneBtn, LocalizeAgent.instance.GetTextForUIText(2220));
                        callback(false, null);
                    }
                    GameObject.Destroy(gameObject);
                });
            } catch (System.Exception) {
                if (callback != null) {
                    callback.Invoke(false, null);
                }
                GameObject.Destroy(gameObject);
            }
        }
    }
}
