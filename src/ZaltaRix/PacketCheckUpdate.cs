/*
 * Asks the billing server whether the client needs an update. It posts the client version and
 * publish code and returns the latest version and a force-update flag.
 */
namespace ZaltaRix {
    using System.Collections.Generic;

    using UnityEngine;

    public class PacketCheckUpdate : PacketBehaviour {
        public delegate void ResponseCallback(bool is_success, string updated_version, bool is_need_force_update);

        public PacketCheckUpdate() {

        }

        /// <summary>
        /// Each failure reports false with a null version and no forced update: a transport error,
        /// a non-object JSON body, or an exception while building the request.
        /// </summary>
        public void Send(string client_version, string publish_code, ResponseCallback callback) {
            try {
                Dictionary<string, object> body = new Dictionary<string, object>();
                body.Add("client_version", client_version);
                body.Add("publish_code", publish_code);

                string url = "https://billing-api.example/api/checkupdate";
                Send(url, body, (response_bytes, error) => {
                    if (string.IsNullOrEmpty(error)) {
                        string response_string = System.Text.Encoding.UTF8.GetString(response_bytes);
                        Dictionary<string, object> response_dic = MiniJSON.Json.Deserialize(response_string) as Dictionary<string, object>;

                        if (response_dic != null) {
                            // A non-string version becomes null. For the flag, 1 or true give
                            // true, and 0, false or null give false; a missing key throws inside
                            // the callback.
                            string updated_version = response_dic["updated_version"] as string;
                            bool is_need_force_update = System.Convert.ToBoolean(response_dic["is_need_force_update"]);
                            callback(true, updated_version, is_need_force_update);
                        } else {
                            callback(false, null, false);
                        }
                    } else {
                        callback(false, null, false);
                        Debug.Log(error);
                    }
                    GameObject.Destroy(gameObject);
                });
            } catch (System.Exception) {
                if (callback != null) {
                    callback(false, null, false);
                }
                GameObject.Destroy(gameObject);
            }
        }
    }
}
