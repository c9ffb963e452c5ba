/// <summary>
/// 攻击状态
/// </summary>
public enum AttackState
{
    /// <summary>
    /// Only one member exists, so the value is always Normal.
    /// </summary>
    Normal = 0,
}

/// <summary>
/// 攻击目标
/// </summary>
public enum AttackTarget
{
    /// <summary>
    /// All is 2 and covers both player and enemy targets.
    /// </summary>
    Player = 0,
    Enemy = 1,
    All = 2,
}

/// <summary>
/// 攻击类型
/// </summary>
public enum AttackType
{
    Normal = 0,
}

/// <summary>
/// 伤害计算模式
/// </summary>
public enum DamageCountMode
{
    /// <summary>
    /// Simple is the default mode.
    /// </summary>
    Simple = 0,
    Precision = 1,
}

/// <summary>
/// 命中时改变的数值
/// </summary>
public enum HitValueChanged
{
    /// <summary>
    /// OnlyDamage is 0, the default, rather than None.
    /// </summary>
    OnlyDamage = 0,
    None = 1,
    All = 2,
}

/// <summary>
/// 伤害来源类型
/// </summary>
public enum HurtType
{
    /// <summary>
    /// NoDamageCreat marks a source that deals no damage.
    /// </summary>
    Character = 0,
    Ammo = 1,
    NoDamageCreat = 2,
}

/// <summary>
/// 主武器与副武器
/// </summary>
public enum WeaponMainAndSub
{
    Normal = 0,
    Main = 1,
    Sub = 2,
}
