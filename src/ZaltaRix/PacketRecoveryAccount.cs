namespace ZaltaRix {
    /// <summary>
    /// Finds the account of a Google Play id again: the request and reply of PacketNewAccount, on the
    /// recoveryaccount endpoint.
    /// </summary>
    public class PacketRecoveryAccount : PacketNewAccount {
        protected override string endpoint { get { return "recoveryaccount"; } }
    }
}
