/*
 * Fetches one stored data blob from the billing server by integer key, authenticating with the
 * saved access token. It returns the base64-decoded bytes through the callback and then destroys
 * its GameObject.
 */
namespace ZaltaRix {
    using System.Collections.Generic;
    using System.IO;

    using UnityEngine;

    public class PacketDataGet : PacketBehaviour {
        public PacketDataGet() {
        }

        private void Awake() {
        }

        private void Start() {
        }

        private void Update() {

        }

        /// <summary>
        /// The callback receives null for a transport error, an empty body or an empty base64_data
        /// field. The token file must exist when Send is called, because reading it otherwise
        /// throws to the caller.
        /// </summary>
        public void Send(int key, System.Action<byte[]> callback) {
            string _access_token_file = Application.persistentDataPath + "/access_token.json.txt";

            string content;

            using (TextReader reader = new StreamReader(_access_token_file)) {
                content = reader.ReadToEnd();
            }

            Dictionary<string, object> dic = MiniJSON.Json.Deserialize(content) as Dictionary<string, object>;
            string access_token = (string)dic["access_token"];

            Dictionary<string, object> body = new Dictionary<string, object>();
            body.Add("access_token", access_token);
            body.Add("key", key);

            string url = "https://billing-api.example/api/dataget";
            Send(url, body, (response_bytes, error) => {
                if (string.IsNullOrEmpty(error)) {
                    string response_string = System.Text.Encoding.UTF8.GetString(response_bytes);
                    if (string.IsNullOrEmpty(response_string)) {
                        callback(null);
                    } else {
                        Dictionary<string, object> response_dic = MiniJSON.Json.Deserialize(response_string) as Dictionary<string, object>;
                        string response_base64_data = (string)response_dic["base64_data"];

                        if (string.IsNullOrEmpty(response_base64_data)) {
                            callback(null);
                        } else {
                            // For example, a base64_data of AAEC decodes to the three bytes 0, 1
                            // and 2.
                            callback(System.Convert.FromBase64String(response_base64_data));
                        }
                    }
                } else {
                    callback(null);
                }
                GameObject.Destroy(gameObject);
            });
        }
    }
}
