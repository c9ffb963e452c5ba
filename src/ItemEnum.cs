/// <summary>
/// 物品动作类型
/// </summary>
public enum ItemActionSOType
{
    /// <summary>
    /// Hide is the last member, 6.
    /// </summary>
    Expendable = 0,
    Percent = 1,
    Switch = 2,
    Mode = 3,
    Passivity = 4,
    Other = 5,
    Hide = 6,
}

/// <summary>
/// 物品分类
/// </summary>
public enum ItemSort
{
    /// <summary>
    /// Attack is the default category.
    /// </summary>
    Attack = 0,
    Defend = 1,
    Other = 2,
}

/// <summary>
/// 物品类型
/// </summary>
public enum ItemType
{
    Normal = 0,
    State = 1,
    Type = 2,
    Multiplication = 3,
    Addition = 4,
}
