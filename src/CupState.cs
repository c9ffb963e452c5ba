/// <summary>
/// 杯子状态
/// </summary>
internal enum CupState
{
    /// <summary>
    /// Normal is the default for a new cup.
    /// </summary>
    Normal,
    Break
}
