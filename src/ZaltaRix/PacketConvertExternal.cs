/*
 * Links a Google Play Games player id to the saved client credentials on the billing server, then
 * replaces the saved auth file with whatever the server returns.
 */
namespace ZaltaRix {
    using System.Collections.Generic;
    using System.IO;

    using UnityEngine;

    public class PacketConvertExternal : PacketBehaviour {
        public PacketConvertExternal() {
        }

        private void Awake() {
        }

        private void Start() {
        }

        private void Update() {

        }

        /// <summary>
        /// A missing or malformed auth file throws to the caller before any request starts, and no
        /// result is reported back.
        /// </summary>
        public void Send(string gp_player_id) {
            string auth_file = Application.persistentDataPath + "/auth.json.txt";
            string content;
            using (TextReader reader = new StreamReader(auth_file)) {
                content = reader.ReadToEnd();
            }

            Dictionary<string, object> dic = MiniJSON.Json.Deserialize(content) as Dictionary<string, object>;
            string client_id = (string)dic["client_id"];
            string client_secret = (string)dic["client_secret"];

            Dictionary<string, object> body = new Dictionary<string, object>();
            body.Add("external_type", "google_play_game");
            body.Add("external_identity", gp_player_id);
            body.Add("client_id", client_id);
            body.Add("client_secret", client_secret);

            string url = "https://billing-api.example/api/convertexternal";
            Send(url, body, (response_bytes, error) => {
                if (string.IsNullOrEmpty(error)) {
                    string response_string = System.Text.Encoding.UTF8.GetString(response_bytes);

                    // 서버에서 받은 인증 정보를 저장한다.
                    using (TextWriter writer = new StreamWriter(File.Open(auth_file, FileMode.Create))) {
                        writer.Write(response_string);
                        writer.Flush();
                    }
                }
                GameObject.Destroy(gameObject);
            });
        }
    }
}
