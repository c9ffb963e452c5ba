/*
 * Runs a story dialogue through the shared StoryTextSystem singleton. ShowWindow copies this
 * component's Inspector settings into the singleton: position mode, portraits, voices, arrow, text
 * path and starting display value. It then opens the window and registers TextAction1 as the first
 * step. Each step edits the shared storyTextSystemValue, sends it with SetStoryTextSystemValue,
 * then passes the next step to SetReadyText, so the steps form a chain until one passes null.
 * Subclasses override the steps to script their own lines, and override SkipStory or CompleteStory
 * to act on skip or at the end.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections.Generic;
using SolratroAdventure;
using UnityEngine.UI;
using TMPro;
using UnityEngine.Events;

public class BaseStoryTrigger : MonoBehaviour
{
    #region 基本剧情参数集合

    [Header("---------------头像图--------------------------------------")]
    [SerializeField] protected List<StoryHeadImageScriptableObject> _headImage = null;

    [Header("---------------角色语音集----------------------------------")]
    [SerializeField] protected List<StoryCharacterSoundScriptableObject> _characterSound = null;

    [Header("--------------这个是下拉箭头的的ScriptObject------------------")]
    [SerializeField] private StoryWindowArrowScriptObject _arrowScriptObject = null;

    /// <summary>
    /// Working display value shared by every step. ShowWindow sends it once before the window
    /// opens, and each TextAction edits it in place and sends it again, so any field a step leaves
    /// alone keeps its value from an earlier step.
    /// </summary>
    [SerializeField] protected StoryTextSystemValue storyTextSystemValue = default;

    /// <summary>
    /// Path given to LoadSoText when the window opens.
    /// </summary>
    [SerializeField] private string _textPath;

    [Header("剧情对话起始位置组")]
    [SerializeField] private bool isOnStartAbsPosition = false;
    [SerializeField] private AbsoluteStoryWindowPosition absoluteStoryWindowPosition;
    #endregion

    #region 读取储存文件
    private void LoadDate()
    {
        
    }
    #endregion

    private void ActiveTextWin()
    {
        

    }

    /// <summary>
    /// The position mode is set before MoveWindowPosition, and the assets, text path and display
    /// value are all in place before WindowShow opens the window.
    /// </summary>
    protected virtual void ShowWindow()
    {
        if (isOnStartAbsPosition == true)
        {
            Singleton<StoryTextSystem>.Instance.AbsolutePosition = true;
            Singleton<StoryTextSystem>.Instance.SetAbsoluteStoryWindowPosition((int)absoluteStoryWindowPosition);
        }
        else
        {
            Singleton<StoryTextSystem>.Instance.AbsolutePosition = false;
        }


        Singleton<StoryTextSystem>.Instance.MoveWindowPosition();
        Singleton<StoryTextSystem>.Instance.HeadImage = _headImage;
        Singleton<StoryTextSystem>.Instance.CharacterSound = _characterSound;
        Singleton<StoryTextSystem>.Instance.SetBackground(2);
        Singleton<StoryTextSystem>.Instance.ArrowScriptObject = _arrowScriptObject;
        Singleton<StoryTextSystem>.Instance.LoadSoText(this._textPath);
        Singleton<StoryTextSystem>.Instance.SetStoryTextSystemValue(storyTextSystemValue);
        Singleton<StoryTextSystem>.Instance.WindowShow();
        // TextAction1 is registered here rather than called; each step then queues the one after
        // it through SetReadyText.
        Singleton<StoryTextSystem>.Instance.SetPrepareShowText(this.TextAction1);
        // These are += subscriptions, so each further call of ShowWindow on the same trigger adds
        // SkipStory and CompleteStory again, and each then runs once per subscription.
        Singleton<StoryTextSystem>.Instance.skipStory += this.SkipStory;
        Singleton<StoryTextSystem>.Instance.OnCompleteFunction += this.CompleteStory;

    }

    private void AutoNextText()
    {
        Singleton<StoryTextSystem>.Instance.TheNextText();
    }

    #region 对应故事发生的事件（写在子类上）
    /// <summary>
    /// First step: resets every display field so nothing carries over from an earlier dialogue, and
    /// later steps change only the face, name and text IDs. It also sets the singleton's
    /// AbsolutePosition to true with the Up position, which replaces a false setting chosen in
    /// ShowWindow.
    /// </summary>
    protected virtual void TextAction1()
    {
        storyTextSystemValue.faceImageCharacterID = 0;
        storyTextSystemValue.faceImageID = 0;
        storyTextSystemValue.nameID = 0;
        storyTextSystemValue.textID = 0;
        storyTextSystemValue.soundID = 0;
        storyTextSystemValue.absoluteStoryWindowPosition = (int)AbsoluteStoryWindowPosition.Up;
        Singleton<StoryTextSystem>.Instance.AbsolutePosition = true;
        storyTextSystemValue.autoText = false;
        storyTextSystemValue.winShake = false;
        storyTextSystemValue.fontSize = 16f;
        Singleton<StoryTextSystem>.Instance._isUseNarration = false;

        SetStoryTextSystemValue();
        Singleton<StoryTextSystem>.Instance.SetReadyText(this.TextAction2);
    }

    /// <summary>
    /// Step n sets faceImageID, nameID and textID to n - 1 (here 1) and queues step n + 1; steps 3
    /// to 14 follow the same pattern.
    /// </summary>
    protected virtual void TextAction2()
    {
        storyTextSystemValue.faceImageID = 1;
        storyTextSystemValue.nameID = 1;
        storyTextSystemValue.textID = 1;

        SetStoryTextSystemValue();
        Singleton<StoryTextSystem>.Instance.SetReadyText(this.TextAction3);
    }

    protected virtual void TextAction3()
    {
        storyTextSystemValue.faceImageID = 2;
        storyTextSystemValue.nameID = 2;
        storyTextSystemValue.textID = 2;


        SetStoryTextSystemValue();
        Singleton<StoryTextSystem>.Instance.SetReadyText(this.TextAction4);
    }

    protected virtual void TextAction4()
    {
        storyTextSystemValue.faceImageID = 3;
        storyTextSystemValue.nameID = 3;
        storyTextSystemValue.textID = 3;

        SetStoryTextSystemValue();
        Singleton<StoryTextSystem>.Instance.SetReadyText(this.TextAction5);
    }

    protected virtual void TextAction5()
    {
        storyTextSystemValue.faceImageID = 4;
        storyTextSystemValue.nameID = 4;
        storyTextSystemValue.textID = 4;

        SetStoryTextSystemValue();
        Singleton<StoryTextSystem>.Instance.SetReadyText(this.TextAction6);
    }

    protected virtual void TextAction6()
    {
        storyTextSystemValue.faceImageID = 5;
        storyTextSystemValue.nameID = 5;
        storyTextSystemValue.textID = 5;

        SetStoryTextSystemValue();
        Singleton<StoryTextSystem>.Instance.SetReadyText(this.TextAction7);
    }

    protected virtual void TextAction7()
    {
        storyTextSystemValue.faceImageID = 6;
        storyTextSystemValue.nameID = 6;
        storyTextSystemValue.textID = 6;

        SetStoryTextSystemValue();
        Singleton<StoryTextSystem>.Instance.SetReadyText(this.TextAction8);
    }

    protected virtual void TextAction8()
    {
        storyTextSystemValue.faceImageID = 7;
        storyTextSystemValue.nameID = 7;
        storyTextSystemValue.textID = 7;


        SetStoryTextSystemValue();
        Singleton<StoryTextSystem>.Instance.SetReadyText(this.TextAction9);
    }

    protected virtual void TextAction9()
    {
        storyTextSystemValue.faceImageID = 8;
        storyTextSystemValue.nameID = 8;
        storyTextSystemValue.textID = 8;

        SetStoryTextSystemValue();
        Singleton<StoryTextSystem>.Instance.SetReadyText(this.TextAction10);
    }

    protected virtual void TextAction10()
    {
        storyTextSystemValue.faceImageID = 9;
        storyTextSystemValue.nameID = 9;
        storyTextSystemValue.textID = 9;


        SetStoryTextSystemValue();
        Singleton<StoryTextSystem>.Instance.SetReadyText(this.TextAction11);
    }

    protected virtual void TextAction11()
    {
        storyTextSystemValue.faceImageID = 10;
        storyTextSystemValue.nameID = 10;
        storyTextSystemValue.textID = 10;

        SetStoryTextSystemValue();
        Singleton<StoryTextSystem>.Instance.SetReadyText(this.TextAction12);
    }

    protected virtual void TextAction12()
    {
        storyTextSystemValue.faceImageID = 11;
        storyTextSystemValue.nameID = 11;
        storyTextSystemValue.textID = 11;

        SetStoryTextSystemValue();
        Singleton<StoryTextSystem>.Instance.SetReadyText(this.TextAction13);
    }

    protected virtual void TextAction13()
    {
        storyTextSystemValue.faceImageID = 12;
        storyTextSystemValue.nameID = 12;
        storyTextSystemValue.textID = 12;


        SetStoryTextSystemValue();
        Singleton<StoryTextSystem>.Instance.SetReadyText(this.TextAction14);
    }

    protected virtual void TextAction14()
    {
        storyTextSystemValue.faceImageID = 13;
        storyTextSystemValue.nameID = 13;
        storyTextSystemValue.textID = 13;

        SetStoryTextSystemValue();
        Singleton<StoryTextSystem>.Instance.SetReadyText(this.TextAction15);
    }

    protected virtual void TextAction15()
    {
        storyTextSystemValue.faceImageID = 14;
        storyTextSystemValue.nameID = 14;
        storyTextSystemValue.textID = 14;

        SetStoryTextSystemValue();
        // Passing null ends the chain, so the base dialogue has fifteen lines, textID 0 to 14.
        Singleton<StoryTextSystem>.Instance.SetReadyText(null);
    }




    /// <summary>
    /// Sends the current value before TextShow so the line shown uses the IDs the step has just
    /// set; every step calls this before SetReadyText.
    /// </summary>
    protected void SetStoryTextSystemValue()
    {
        Singleton<StoryTextSystem>.Instance.SetStoryTextSystemValue(storyTextSystemValue);
        Singleton<StoryTextSystem>.Instance.TextShow();
    }

    /// <summary>
    /// Hides the window and sets the singleton's skipStory to null, which drops every handler on
    /// it, including handlers added by other triggers; OnCompleteFunction subscriptions stay in
    /// place.
    /// </summary>
    public virtual void SkipStory()
    {
        print("对话已经跳过");
        Singleton<StoryTextSystem>.Instance.WindowHide();
        Singleton<StoryTextSystem>.Instance.skipStory = null;
    }

    /// <summary>
    /// 专门写对话结束后，要做什么的区域
    /// </summary>
    public virtual void CompleteStory()
    {

    }



    #endregion


    #region Test Area

    #region Start Method

    void Start()
    {

    }

    #endregion

    #region Update Method

    void Update()
    {
        
    }

    #endregion

    #endregion
}
