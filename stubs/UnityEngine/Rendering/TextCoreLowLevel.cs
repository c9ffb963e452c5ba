// Stand-in for the UnityEngine.TextCore.LowLevel namespace: src names it in using lines and needs nothing from it.
namespace UnityEngine.TextCore.LowLevel
{
    internal static class TextCoreLowLevelNamespace
    {
    }
}
