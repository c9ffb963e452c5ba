/// <summary>
/// Static holder for a single global flag, isSetKey, which starts false.
/// </summary>
public static class SolratroSystem
{
    public static bool isSetKey;
}
