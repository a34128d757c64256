/*
 * Exchanges the saved client id and secret from auth.json.txt for an access token. On success it
 * writes the server's full response to access_token.json.txt, the file the other requests read
 * access_token from. The component destroys its GameObject in every outcome.
 */
namespace ZaltaRix {
    using System.Collections.Generic;
    using System.IO;

    using UnityEngine;


    public class PacketIssueAccessToken : PacketBehaviour {
        public delegate void ResponseCallback(bool is_success, Dictionary<string, object> dic);

        public PacketIssueAccessToken() {

        }

        /// <summary>
        /// A missing auth file, non-object JSON or missing keys throw before sending and are
        /// reported as false with a null dictionary, which InAppBilling uses to fall through to
        /// account recovery.
        /// </summary>
        public void Send(ResponseCallback callback) {
            try {
                string _auth_file = Application.persistentDataPath + "/auth.json.txt";

                string content;
                using (TextReader reader = new StreamReader(_auth_file)) {
                    content = reader.ReadToEnd();
                }

                Dictionary<string, object> dic = MiniJSON.Json.Deserialize(content) as Dictionary<string, object>;
                string client_id = (string)dic["client_id"];
                string client_secret = (string)dic["client_secret"];

                Dictionary<string, object> body = new Dictionary<string, object>();
                body.Add("client_id", client_id);
                body.Add("client_secret", client_secret);

                string url = "https://billing-api.example/api/issueaccesstoken";
                Send(url, body, (response_bytes, error) => {
                    // On timeout the bytes are null, so the string stays null, and the error
                    // branch below handles that case.
                    string response_string = response_bytes != null ? System.Text.Encoding.UTF8.GetString(response_bytes) : null;
                    if (string.IsNullOrEmpty(error)) {
                        Dictionary<string, object> response_dic = MiniJSON.Json.Deserialize(response_string) as Dictionary<string, object>;

                        // A response without error_code counts as failure, because
                        // GetResponseError returns -1. For example, error_code 0 saves the
                        // response, while error_code 3 passes the parsed dictionary back with
                        // false.
                        if (GetResponseError(response_dic) == 0) {
                            // 서버에서 발행해준 AccessToken 을 추가한다.
                            string _access_token_file = Application.persistentDataPath + "/access_token.json.txt";

                            // The whole raw response is saved, not only the token, and
                            // FileMode.Create replaces any earlier token file.
                            using (TextWriter writer = new StreamWriter(File.Open(_access_token_file, FileMode.Create))) {
                                writer.Write(response_string);
                                writer.Flush();
                            }

                            if (callback != null) {
                                callback(true, response_dic);
                            }
                        } else {
                            if (callback != null) {
                                callback(false, response_dic);
                            }
                        }
                    } else {
                        if (callback != null) {
                            callback(false, null);
                        }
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
