/// <summary>
/// 手柄类型
/// </summary>
public enum GamePadMode
{
    /// <summary>
    /// Xbox is the default pad type.
    /// </summary>
    Xbox = 0,
    PS = 1,
}

/// <summary>
/// 按键图标
/// </summary>
public enum SolratroIconMode
{
    /// <summary>
    /// Values line up with input keys and are used to pick the key icon.
    /// </summary>
    UpKey = 0,
    DownKey = 1,
    LeftKey = 2,
    RightKey = 3,
    AttackKey = 4,
    JumpKey = 5,
    Skill1Key = 6,
    Skill2Key = 7,
    DashKey = 8,
    SubAttackKey = 9,
    UseKey = 10,
    SettingKey = 11,
    MenuKey = 12,
}

/// <summary>
/// 玩家选择
/// </summary>
public enum PlayerSelect
{
    /// <summary>
    /// Only two players can be selected, while WhichPlayer allows four.
    /// </summary>
    _1P = 0,
    _2P = 1,
}

/// <summary>
/// 哪个玩家
/// </summary>
public enum WhichPlayer
{
    _1P = 0,
    _2P = 1,
    _3P = 2,
    _4P = 3,
}
