/// <summary>
/// 故事文本的参数
/// </summary>
public struct StoryTextSystemValue
{
    /// <summary>
    /// Plain value bundle: every number defaults to zero and every flag to false.
    /// </summary>
    public int faceImageCharacterID;
    public int faceImageID;
    public int nameID;
    public int textID;
    public int soundID;
    public int absoluteStoryWindowPosition;
    public bool useAbsolutePosition;
    public bool autoText;
    public bool winShake;
    public float fontSize;
}
