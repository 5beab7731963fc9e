// Stand-in for TextMesh Pro (namespace TMPro): the game's scripts import the namespace but use none of its
// types, so it only has to exist.
namespace TMPro
{
    internal static class TMProNamespace { }
}
