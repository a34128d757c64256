/*
 * Base component for the server requests. A Send overload starts a coroutine on this component
 * that posts the body and waits for completion, an error or the timeout. It then hands the raw
 * response bytes and the error text to the callback. The dictionary overload serializes to JSON
 * and posts without extra headers, while the string overload adds a header dictionary.
 */
namespace ZaltaRix {
    using System.Collections;
    using System.Collections.Generic;
    using UnityEngine;

    public class PacketBehaviour : MonoBehaviour {
        /// <summary>
        /// On timeout the bytes are null and the error is connection_timeout.
        /// </summary>
        public delegate void ResponseExecuterDelegate(byte[] response_bytes, string error);

        public PacketBehaviour() {
        }

        //----------------------------------------------------------------------------------------
        // 컨텐츠에서 사용하는 인터페이스
        //----------------------------------------------------------------------------------------

        protected void Send(string url, Dictionary<string, object> body, ResponseExecuterDelegate callback) {
            string body_text = ZaltaRix.MiniJSON.Json.Serialize(body);
            StartCoroutine(InnerSendBinary(url, System.Text.Encoding.UTF8.GetBytes(body_text), callback));
        }

        protected void Send(string url, string body, ResponseExecuterDelegate callback) {
            StartCoroutine(InnerSend(url, body, callback));
        }

        protected void SendBinary(string url, byte[] body, ResponseExecuterDelegate callback) {
            StartCoroutine(InnerSendBinary(url, body, callback));
        }

        //----------------------------------------------------------------------------------------
        // 실제 내부 구현
        //----------------------------------------------------------------------------------------
        protected IEnumerator InnerSend(string url, string body, ResponseExecuterDelegate callback) {
            Dictionary<string, string> headers = new Dictionary<string, string>();
            headers.Add("contentType", "application/json; charset=utf-8");

            WWW www = new WWW(url, body != null ? System.Text.Encoding.UTF8.GetBytes(body) : null, headers);

            // 10초 까지 네트워크 연결을 기다린다.
            float time_out_limit = GameDefine.TIMEOUT_LIMIT_OF_WAITING_WWW_RESPOSE;
            // The wait is counted in Time.deltaTime, so it follows scaled frame time. For example,
            // with a limit of 10 and 0.5-second frames, the twentieth frame reaches 10 and ends
            // the wait as a timeout.
            float elapsed_time = 0;
            while (!www.isDone && string.IsNullOrEmpty(www.error) && elapsed_time < time_out_limit) {
                elapsed_time += Time.deltaTime;
                yield return null;
            }

            // 만약 타입아웃됬을 때 실행
            if (elapsed_time >= time_out_limit) {
                // The decision rests on elapsed time alone, so a request that completes on the
                // frame where the limit is reached is still reported as a timeout.
                www.Dispose();
                callback.Invoke(null, "connection_timeout");
            } else {
                callback.Invoke(www.bytes, www.error);
            }
        }

        protected IEnumerator InnerSendBinary(string url, byte[] body, ResponseExecuterDelegate callback) {
            WWW www = new WWW(url, body);

            // 10초 까지 네트워크 연결을 기다린다.
            float time_out_limit = GameDefine.TIMEOUT_LIMIT_OF_WAITING_WWW_RESPOSE;
            float elapsed_time = 0;
            while (!www.isDone && string.IsNullOrEmpty(www.error) && elapsed_time < time_out_limit) {
                elapsed_time += Time.deltaTime;
                yield return null;
            }

            // 만약 타입아웃됬을 때 실행
            if (elapsed_time >= time_out_limit) {
                www.Dispose();
                callback.Invoke(null, "connection_timeout");
            } else {
                callback.Invoke(www.bytes, www.error);
            }
        }

        // Response Perse
        protected long GetResponseError(Dictionary<string, object> dic) {
            // Callers must pass a non-null dictionary. A missing error_code gives -1, which
            // callers treat as failure, and the unboxing cast needs the stored value to be a boxed
            // long.
            if (dic.ContainsKey("error_code")) {
                return (long)dic["error_code"];
            } else {
                return -1;
            }
        }
    }
}
