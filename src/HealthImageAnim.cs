/// <summary>
/// Three levels for a health image animation, from normal to danger.
/// </summary>
internal enum HealthImageAnim
{
    Normal = 0,
    Caution = 1,
    Danger = 2
}
