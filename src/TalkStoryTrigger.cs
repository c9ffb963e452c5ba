/*
 * Starts a dialogue for a given player object by freezing its controller and showing the window.
 * The controller is restored on skip or on completion.
 */
using UnityEngine;
/// <summary>
/// 对话事件
/// </summary>
public class TalkStoryTrigger : BaseStoryTrigger
{

    protected SolratroAdventure.Controller.BaseController cl;

    /// <summary>
    /// StoryTrigger must run before SkipStory or CompleteStory, because both read the cached
    /// controller cl.
    /// </summary>
    public void StoryTrigger(GameObject baseController)
    {
        cl = baseController.gameObject.GetComponent<SolratroAdventure.Controller.BaseController>();
        cl.ControllerEnable = false;
        cl.PublicIdle();
        ShowWindow();
    }

    public override void SkipStory()
    {
        print("对话已经跳过");
        Singleton<StoryTextSystem>.Instance.WindowHide();
        // Clearing skipStory stops the still-held Escape gauge from calling skip again.
        Singleton<StoryTextSystem>.Instance.skipStory = null;
        cl.ControllerEnable = true;
    }

    public override void CompleteStory()
    {
        base.CompleteStory();
        cl.ControllerEnable = true;
    }
}
