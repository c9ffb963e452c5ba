using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 这个是头像图片集
/// </summary>
[CreateAssetMenu(menuName = "SolratroTools/Text/StoryHeadImage")]
public class StoryHeadImageScriptableObject : ScriptableObject
{
    /// <summary>
    /// 头像的集合
    /// </summary>
    public List<GameObject> _headImage;
}
