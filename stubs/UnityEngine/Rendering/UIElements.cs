// Stand-in for the UnityEngine.UIElements namespace: src names it in a using line and needs nothing from it.
namespace UnityEngine.UIElements
{
    internal static class UIElementsNamespace
    {
    }
}
