/// <summary>
/// 语言
/// </summary>
public enum Language
{
    /// <summary>
    /// The member name is used as written. Simplified Chinese is 0, the default.
    /// </summary>
    简体中文 = 0,
    English = 1,
}

/// <summary>
/// 声音类型
/// </summary>
public enum SoundMode
{
    /// <summary>
    /// BGM is 0 and the first sound mode.
    /// </summary>
    BGM = 0,
    BG = 1,
    SE = 2,
    ME = 3,
}

/// <summary>
/// 文本效果
/// </summary>
public enum SolratroToolsTextEffectMode
{
    /// <summary>
    /// STROKE is the default effect.
    /// </summary>
    STROKE = 0,
    PolarStereographic = 1,
}

/// <summary>
/// 文本组件类型
/// </summary>
public enum SolratroToolsTextMode
{
    /// <summary>
    /// Chooses between the legacy Text component and TextMeshPro.
    /// </summary>
    Text = 0,
    TextMeshPro = 1,
}
