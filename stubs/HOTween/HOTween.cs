// Stand-in for the HOTween tweening library (namespace Holoville.HOTween): Keeper.cs imports the namespace
// but uses nothing from it, so the namespace only has to exist.
namespace Holoville.HOTween
{
	internal class NamespaceMarker
	{
	}
}
