using UnityEngine;

/// <summary>
/// 这里是文字快速调用对话的页面
/// </summary>
public class QuickModeStoryTrigger: TalkStoryTrigger
{
    [SerializeField]
    protected int _maxTestIndex;

    protected int _storyTextIndex = 0;

    [SerializeField]
    protected bool _isUseQuickSetImage;

    /// <summary>
    /// When _isUseQuickSetImage is on, this array and _imageID need an entry for every index from 0
    /// to _maxTestIndex.
    /// </summary>
    [SerializeField]
    protected int[] _characterID;

    [SerializeField]
    protected int[] _imageID;

    protected override void TextAction1()
    {
        //直接设置快速头像图
        if (!_isUseQuickSetImage)
        {
            storyTextSystemValue.faceImageCharacterID = 0;
            storyTextSystemValue.faceImageID = 0;
        }
        else
        {
            storyTextSystemValue.faceImageCharacterID = _characterID[_storyTextIndex];
            try
            {
                storyTextSystemValue.faceImageID = _imageID[_storyTextIndex] - 1;
            }
            catch
            {
                storyTextSystemValue.faceImageID = _imageID[_storyTextIndex];
            }
        }

        // Name and text both follow the line index, so line n shows name entry n and text entry n.
        storyTextSystemValue.nameID = _storyTextIndex;
        storyTextSystemValue.textID = _storyTextIndex;

        //直接预设文本到相关处
        storyTextSystemValue.soundID = 0;
        storyTextSystemValue.absoluteStoryWindowPosition = (int)AbsoluteStoryWindowPosition.Up;
        Singleton<StoryTextSystem>.Instance.AbsolutePosition = true;
        storyTextSystemValue.autoText = false;
        storyTextSystemValue.winShake = false;
        storyTextSystemValue.fontSize = 16;
        Singleton<StoryTextSystem>.Instance._isUseNarration = false;
        Singleton<StoryTextSystem>.Instance.SetBackground(2);
        SetStoryTextSystemValue();


        if (_storyTextIndex < _maxTestIndex)
        {
            Singleton<StoryTextSystem>.Instance.SetReadyText(TextAction1);
            _storyTextIndex++;
        }
        else
        {
            _storyTextIndex = 0;
            Singleton<StoryTextSystem>.Instance.SetReadyText(null);
        }
    }

    public override void SkipStory()
    {
        print("对话已经跳过");
        // The index is reset before the base skip hides the window, so a later trigger does not
        // resume partway through.
        _storyTextIndex = 0;
        base.SkipStory();
    }
}
