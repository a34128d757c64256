/*
 * Asks the server for an account for a Google Play id: it posts the id as the request body and
 * hands the parsed JSON reply to the caller's callback. On success the raw reply text is first
 * saved to a file under the persistent data path, so later packets can read the account from disk.
 * Success, refusal, transport failure and an exception while sending all end by destroying the
 * packet's own GameObject, so each instance serves one Send.
 */
namespace ZaltaRix {
    using System.Collections.Generic;
    using System.IO;

    using UnityEngine;

    public class PacketNewAccount : PacketBehaviour {
        public delegate void ResponseCallback(bool is_success, Dictionary<string, object> dic);

        // PacketRecoveryAccount posts the same request to its own endpoint and reads the same reply.
        protected virtual string endpoint { get { return "newaccount"; } }

        public void Send(string google_play_id, ResponseCallback callback) {
            try {
                Dictionary<string, object> body = new Dictionary<string, object>();
                body.Add("google_play_id", google_play_id);

                string url = "https://billing-api.example/api/" + endpoint;
                Send(url, body, (response_bytes, error) => {
                    string response_string = response_bytes != null ? System.Text.Encoding.UTF8.GetString(response_bytes) : null;
                    // A transport error or an empty body both count as failure, with no reply
                    // dictionary.
                    if (string.IsNullOrEmpty(error) && string.IsNullOrEmpty(response_string) == false) {
                        Dictionary<string, object> response_dic = MiniJSON.Json.Deserialize(response_string) as Dictionary<string, object>;

                        // A reply that is not a JSON object, or one with a nonzero error code,
                        // fails; the callback then gets the parsed dictionary, which is null for a
                        // non-object reply.
                        if (response_dic != null && GetResponseError(response_dic) == 0) {
                            // The account's client id and secret are what PacketIssueAccessToken reads.
                            string _auth_file = Application.persistentDataPath + "/auth.json.txt";

                            // FileMode.Create truncates any earlier file, so the newest reply
                            // replaces the last one; it is written before the callback runs so the
                            // file is already there.
                            using (TextWriter writer = new StreamWriter(File.Open(_auth_file, FileMode.Create))) {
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
                if (callback != null) {
                    callback(false, null);
                }
                GameObject.Destroy(gameObject);
            }
        }
    }
}
