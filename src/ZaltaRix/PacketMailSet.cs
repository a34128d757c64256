/*
 * Declares a request component on the shared packet base with a parameterless Send.
 */
namespace ZaltaRix {
    using System.Security.Cryptography;

    using UnityEngine;

    public class PacketMailSet : PacketBehaviour {
        public PacketMailSet() {

        }

        public void Send() {
        }
    }
}
