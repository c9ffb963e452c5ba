/// <summary>
/// 命中效果的选项
/// </summary>
public struct HitScriptOption
{
    /// <summary>
    /// Hit-effect toggles; as struct fields they all default to false.
    /// </summary>
    public bool hitRotation;
    public bool hitOffset;
    public bool hitEffectPositionCenter;
}
