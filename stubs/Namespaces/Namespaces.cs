// Stand-in for the outside namespaces that src/AB2Page.cs, NewBaseMenu.cs and NewGameCenterMenu.cs import
// (Stores: a store plug-in; Boomlagoon.JSON: a JSON library) and use nothing from. Not the original libraries.
// An empty namespace is not seen from another assembly, so each holds one internal marker type.
namespace Stores
{
	internal static class NamespaceMarker { }
}

namespace Boomlagoon.JSON
{
	internal static class NamespaceMarker { }
}
