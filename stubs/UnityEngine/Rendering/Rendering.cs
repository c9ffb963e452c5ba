// Stand-in for the UnityEngine.Rendering namespace: src names it in using lines and needs nothing from it.
namespace UnityEngine.Rendering
{
    internal static class RenderingNamespace
    {
    }
}
