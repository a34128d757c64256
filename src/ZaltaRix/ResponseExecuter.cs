// ====================================================================== normal
namespace ZaltaRix
{
    /// <summary>
    /// Receives the raw response bytes and an error string together in one call.
    /// </summary>
    public delegate void ResponseExecuterDelegate(byte[] response_bytes, string error);
} // namespace ZaltaRix
