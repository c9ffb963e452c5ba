/// <summary>
/// Last 的指令模式
/// </summary>
public enum LastInputModeKeyOrPad
{
    /// <summary>
    /// 模式为 键盘模式
    /// </summary>
    Key = 0,

    /// <summary>
    /// 模式为 手柄模式
    /// </summary>
    Pad = 1
}
