// Stand-in for the NaughtyAttributes package: src only names its namespace in a using (no attribute
// of it is used), so the namespace holds nothing public.
namespace NaughtyAttributes
{
    internal static class NamespaceHolder
    {
    }
}
