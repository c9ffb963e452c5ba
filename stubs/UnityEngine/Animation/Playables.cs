// Stand-in for the UnityEngine.Playables namespace: src names it in a using line and needs nothing from it.
namespace UnityEngine.Playables
{
    internal static class PlayablesNamespace
    {
    }
}
