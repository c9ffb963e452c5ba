/*
 * Subscribes in Start, so the first closing of the dialogue window after this object starts will,
 * 0.2 seconds later, freeze the character's controller and enable the anim object.
 * RecoverController undoes both.
 */
using UnityEngine;
using SolratroAdventure;
using SolratroAdventure.Controller;

public class Demo0225Story_26_AddtionEvent : MonoBehaviour
{
    [SerializeField]
    private GameObject anim;

    [SerializeField]
    private Character character;

    private void Start()
    {
        Singleton<StoryTextSystem>.Instance.OnCompleteFunction += ActiveAnimEvent;
    }

    /// <summary>
    /// 激活动画Event
    /// </summary>
    private void ActiveAnimEvent()
    {
        print("播放了动画");
        // Unlike the story trigger variant, control stays on during the 0.2 second delay and is
        // only turned off in PlayAnim.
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
}
