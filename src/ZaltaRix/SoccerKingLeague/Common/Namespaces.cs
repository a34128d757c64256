// Namespaces that script files import without using a type from them. Each holds one placeholder
// type so that the imports resolve.

namespace ZaltaRix.SoccerKingLeague.Common.DataObject
{
	internal static class NamespacePlaceholder { }
}

namespace ZaltaRix.SoccerKingLeague.Common.LogicObject
{
	internal static class NamespacePlaceholder { }
}

namespace ZaltaRix.SoccerKingLeague.Common.UsedData
{
	internal static class NamespacePlaceholder { }
}

namespace ZaltaRix.SoccerKingLeague.Common.Utility
{
	internal static class NamespacePlaceholder { }
}

namespace ZaltaRix.SoccerKingLeague.Common.TableGroup
{
	internal static class NamespacePlaceholder { }
}

namespace ZaltaRix.SoccerKingLeague.Common.TableObject.Content
{
	internal static class NamespacePlaceholder { }
}

namespace ZaltaRix.SoccerKingLeague.Client.Game
{
	internal static class NamespacePlaceholder { }
}
