/// <summary>
/// 故事窗口的位置
/// </summary>
public enum AbsoluteStoryWindowPosition
{
    /// <summary>
    /// Down is 0, the default. StoryTextSystemValue stores this as an int.
    /// </summary>
    Down = 0,
    Up = 1,
    Center = 2,
}
