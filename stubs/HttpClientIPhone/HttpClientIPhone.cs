// Stand-in for the HttpClientIPhone library (namespace HttpClientIPhone): RecPlayRecordPacket.cs imports
// the namespace but uses nothing from it, so the namespace only has to exist.
namespace HttpClientIPhone
{
	internal class NamespaceMarker
	{
	}
}
