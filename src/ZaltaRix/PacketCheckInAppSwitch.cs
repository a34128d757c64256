/*
 * Queries the billing server for feature switches for a client version and publish code. It
 * returns them as two parallel arrays of names and enabled flags. The component destroys its
 * GameObject after the callback, or at once if building the request throws.
 */
namespace ZaltaRix {
    using System.Collections.Generic;

    using UnityEngine;

    public class PacketCheckInAppSwitch : PacketBehaviour {
        public delegate void ResponseCallback(bool is_success, string[] switch_name, bool[] is_enable_switch);

        public PacketCheckInAppSwitch() {

        }

        /// <summary>
        /// On success both arrays hold exactly five entries, with index i taken from switch_name_i
        /// and is_enable_switch_name_i; failures pass null for both arrays.
        /// </summary>
        public void Send(string client_version, string publish_code, ResponseCallback callback) {
            try {
                Dictionary<string, object> body = new Dictionary<string, object>();
                body.Add("client_version", client_version);
                body.Add("publish_code", publish_code);

                string url = "https://billing-api.example/api/checkinappswitch";
                Send(url, body, (response_bytes, error) => {
                    if (string.IsNullOrEmpty(error)) {
                        string response_string = System.Text.Encoding.UTF8.GetString(response_bytes);
                        // A body that is not a JSON object gives null here and is reported as
                        // failure.
                        Dictionary<string, object> response_dic = MiniJSON.Json.Deserialize(response_string) as Dictionary<string, object>;

                        if (response_dic != null) {
                            List<string> switch_names = new List<string>();
                            List<bool> is_enable_switch = new List<bool>();
                            
                            // Each key must be present, because a missing key makes the dictionary
                            // indexer throw inside the callback, and a non-string name becomes
                            // null. Convert.ToBoolean turns true or 1 into true, and false, 0 or
                            // null into false.
                            switch_names.Add(response_dic["switch_name_0"] as string);
                            is_enable_switch.Add(System.Convert.ToBoolean(response_dic["is_enable_switch_name_0"]));

                            switch_names.Add(response_dic["switch_name_1"] as string);
                            is_enable_switch.Add(System.Convert.ToBoolean(response_dic["is_enable_switch_name_1"]));

                            switch_names.Add(response_dic["switch_name_2"] as string);
                            is_enable_switch.Add(System.Convert.ToBoolean(response_dic["is_enable_switch_name_2"]));

                            switch_names.Add(response_dic["switch_name_3"] as string);
                            is_enable_switch.Add(System.Convert.ToBoolean(response_dic["is_enable_switch_name_3"]));

                            switch_names.Add(response_dic["switch_name_4"] as string);
                            is_enable_switch.Add(System.Convert.ToBoolean(response_dic["is_enable_switch_name_4"]));

                            callback(true, switch_names.ToArray(), is_enable_switch.ToArray());
                        } else {
                            callback (false, null, null);
                        }
                    } else {
                        callback(false, null, null);
                        Debug.Log(error);
                    }
                    GameObject.Destroy(gameObject);
                });
            } catch (System.Exception) {
                if (callback != null) {
                    callback(false, null, null);
                }
                GameObject.Destroy(gameObject);
            }
        }
    }
}
