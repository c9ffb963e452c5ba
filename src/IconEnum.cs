/// <summary>
/// 图标的显示方式
/// </summary>
public enum IconMode
{
    UI = 0,
    Sprite = 1,
}

/// <summary>
/// 图标类型
/// </summary>
public enum IconcType
{
    /// <summary>
    /// Null is 0 and means no icon.
    /// </summary>
    Null = 0,
    Save = 1,
    GetItem = 2,
    Talk = 3,
    Enter = 4,
    Buy = 5,
    On = 6,
    Off = 7,
}
