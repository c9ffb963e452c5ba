/*
 * Pairs an anchor GameObject with a width and height for an icon.
 */
using UnityEngine;

/// <summary>
/// 图标位置
/// </summary>
public struct IconPosition
{
    public GameObject position;
    public float width;
    public float height;
}
