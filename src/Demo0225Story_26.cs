/*
 * Plays a scripted dialogue and then an animation that takes control away from the player. The
 * first line subscribes ActiveAnimEvent to the window's OnCompleteFunction. When the window closes
 * after the last line, control is turned off and the anim object is enabled 0.2 seconds later.
 * RecoverController is the only shown path that turns control back on.
 */
using UnityEngine;
using SolratroAdventure;
using SolratroAdventure.Controller;

public class Demo0225Story_26 : QuickModeStoryTrigger
{
    [SerializeField]
    private GameObject anim;

    [SerializeField]
    private Character character;

    protected override void TextAction1()
    {
        //添加文件播放完毕的一个事件的切片
        if(_storyTextIndex == 0)
        {
            // Subscribing only at index 0 adds the handler once per run of the dialogue. The
            // window clears OnCompleteFunction after invoking it, so each run needs a fresh
            // subscription.
            Singleton<StoryTextSystem>.Instance.OnCompleteFunction += ActiveAnimEvent;
        }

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
                // The stored face index is one below the configured entry, so an inspector value
                // of 1 selects element 0 of the character's head image list.
                storyTextSystemValue.faceImageID = _imageID[_storyTextIndex] - 1;
            }
            catch
            {
                storyTextSystemValue.faceImageID = _imageID[_storyTextIndex];
            }
        }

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

    /// <summary>
    /// 激活动画Event
    /// </summary>
    private void ActiveAnimEvent()
    {
        print("播放了动画");
        character.GetComponent<BaseController>().ControllerEnable = false;
        // Control is turned off at once here and again in PlayAnim. The player stays frozen
        // through the 0.2 second gap before the animation starts.
        SolratroToolsAwait.Wait(0.2f, PlayAnim);
    }

    /// <summary>
    /// 播放动画
    /// </summary>
    private void PlayAnim()
    {
        character.GetComponent<BaseController>().ControllerEnable = false;
        anim.SetActive(true);
        Singleton<StoryTextSystem>.Instance.OnCompleteFunction -= ActiveAnimEvent;
    }

    /// <summary>
    /// 恢复角色的控制器方法
    /// </summary>
    public void RecoverController()
    {
        character.GetComponent<BaseController>().ControllerEnable = true;
        anim.SetActive(false);
    }

    /// <summary>
    /// This override is empty and does not call the base method. Finishing the dialogue therefore
    /// leaves the controller off until RecoverController runs.
    /// </summary>
    public override void CompleteStory()
    {
    }
}
