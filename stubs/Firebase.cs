// Stand-in for the Firebase analytics plug-in: named only in using lines, so it is only a namespace.
// A namespace reaches another assembly only through a type in it.
namespace Firebase.Analytics
{
    internal static class NamespaceMarker { }
}
