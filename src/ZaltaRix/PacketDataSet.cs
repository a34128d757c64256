/*
 * Uploads a data blob under an integer key to the billing server. It sends the saved access token,
 * the data as base64, and a value derived from the data's SHA-1 hash. The server's reply or error
 * is only logged, and the component then destroys its GameObject.
 */
namespace ZaltaRix {
    using System.Collections.Generic;
    using System.IO;
    using System.Security.Cryptography;

    using UnityEngine;


    public class PacketDataSet : PacketBehaviour {
        public PacketDataSet() {
        }

        private void Awake() {
        }

        private void Start() {
        }

        private void Update() {

        }

        public void Send(int key, byte[] data) {
            string _access_token_file = Application.persistentDataPath + "/access_token.json.txt";

            string content;
            using (TextReader reader = new StreamReader(_access_token_file)) {
                content = reader.ReadToEnd();
            }

            Dictionary<string, object> dic = MiniJSON.Json.Deserialize(content) as Dictionary<string, object>;
            string access_token = (string)dic["access_token"];

            // Create a key/value pair for the key holder and 
            // signaturegenerator crypto service provider object
            RSACryptoServiceProvider rsa = new RSACryptoServiceProvider(512);
            rsa.ImportCspBlob(System.Convert.FromBase64String("YOUR_RSA_PUBLIC_KEY_BLOB_BASE64"));

            // Generate the signature
            string signature = System.Convert.ToBase64String(rsa.Encrypt((new SHA1Managed()).ComputeHash(data), true));

            Dictionary<string, object> body = new Dictionary<string, object>();
            body.Add("access_token", access_token);
            body.Add("key", key);
            body.Add("base64_data", System.Convert.ToBase64String(data));
            body.Add("signature", signature);

            string url = "https://billing-api.example/api/dataset";
            Send(url, body, (response_bytes, error) => {
                if (string.IsNullOrEmpty(error)) {
                    string response_string = System.Text.Encoding.UTF8.GetString(response_bytes);
                    Debug.Log(response_string);
                } else {
                    Debug.Log(error);
                }
                GameObject.Destroy(gameObject);
            });
        }
    }
}
