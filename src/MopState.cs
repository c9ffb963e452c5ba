using UnityEngine;

/// <summary>
/// 拖把的类型
/// </summary>
public enum MopState
{
    /// <summary>
    /// 普通
    /// </summary>
    Normal,

    /// <summary>
    /// 湿透了的拖把
    /// </summary>
    Wet,
}
