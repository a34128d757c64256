/*
 * Checks a Google Play purchase with the server before the game grants it. It reads the saved
 * access token, then posts the token with the purchase's SKU, order id, purchase token and
 * developer payload, and reports the server's verdict. Whatever the outcome, the packet destroys
 * its own GameObject afterwards, so each instance verifies one purchase.
 */
namespace ZaltaRix {
    using System.Collections.Generic;
    using System.IO;

    using UnityEngine;

    public class PacketVerifyGoogleInApp : PacketBehaviour {
        /// <summary>
        /// Asks the server whether a consumed purchase is one it issued a developer payload for. The
        /// callback gets (true, product id) only when the server accepts it.
        /// </summary>
        public void Send(GooglePurchaseTemplate purchase, System.Action<bool, string> callback) {
            try {
                string _access_token_file = Application.persistentDataPath + "/access_token.json.txt";

                string content;
                // A missing token file or a missing access_token key throws, and the catch reports
                // (false, null), the same as a refusal.
                using (TextReader reader = new StreamReader(_access_token_file)) {
                    content = reader.ReadToEnd();
                }

                Dictionary<string, object> dic = MiniJSON.Json.Deserialize(content) as Dictionary<string, object>;
                string access_token = (string)dic["access_token"];

                Dictionary<string, object> body = new Dictionary<string, object>();
                body.Add("access_token", access_token);
                body.Add("product_id", purchase.SKU);
                body.Add("order_id", purchase.orderId);
                body.Add("purchase_token", purchase.token);
                body.Add("developer_payload", purchase.developerPayload);

                string url = "https://billing-api.example/api/verifygoogleinapp";
                Send(url, body, (response_bytes, error) => {
                    string response_string = response_bytes != null ? System.Text.Encoding.UTF8.GetString(response_bytes) : null;
                    if (string.IsNullOrEmpty(error) && string.IsNullOrEmpty(response_string) == false) {
                        Dictionary<string, object> response_dic = MiniJSON.Json.Deserialize(response_string) as Dictionary<string, object>;

                        if (response_dic != null && GetResponseError(response_dic) == 0) {
                            // The product id passed on is the one in the reply, not purchase.SKU.
                            callback(true, (string)response_dic["product_id"]);
                        } else {
                            // A refusal and a reply that is not a JSON object look the same to the
                            // caller.
                            callback(false, null);
                        }
                    } else {
                        // A transport failure also logs the error text, but the callback cannot
                        // tell it from a refusal.
                        callback(false, null);
                        Debug.Log(error);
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
