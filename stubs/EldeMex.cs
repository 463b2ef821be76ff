// Stand-in for the EldeMex plug-in: named only in using lines, so it is only a namespace.
// A namespace reaches another assembly only through a type in it.
namespace EldeMex
{
    internal static class NamespaceMarker { }
}
