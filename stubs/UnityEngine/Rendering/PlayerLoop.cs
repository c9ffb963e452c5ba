// Stand-in for the UnityEngine.PlayerLoop namespace: src names it in a using line and needs nothing from it.
namespace UnityEngine.PlayerLoop
{
    internal static class PlayerLoopNamespace
    {
    }
}
