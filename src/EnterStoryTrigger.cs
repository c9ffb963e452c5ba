/*
 * Starts a dialogue when a Player-tagged collider enters. It freezes that player's controller and
 * disables its own box collider so the dialogue fires only once, then gives control back on skip
 * or completion.
 */
using UnityEngine;
using SolratroAdventure.Controller;

/// <summary>
/// 这个是通用的一行话的剧情对话脚本哦
/// </summary>
public class EnterStoryTrigger : BaseStoryTrigger
{
    protected BaseController cl;

    //启动
    private void Start()
    {

    }

    //循环
    private void Update()
    {

    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            print(collision.name);
            // The controller is cached in cl because SkipStory and CompleteStory need it. Calling
            // either of them before any player has entered leaves cl null.
            cl = collision.gameObject.GetComponent<BaseController>();
            cl.ControllerEnable = false;
            cl.PublicIdle();
            // Turning off the trigger collider keeps later overlaps from reopening the same
            // dialogue.
            GetComponent<BoxCollider2D>().enabled = false;
            ShowWindow();
        }
    }

    public override void SkipStory()
    {
        print("对话已经跳过");
        Singleton<StoryTextSystem>.Instance.WindowHide();
        Singleton<StoryTextSystem>.Instance.skipStory = null;
        cl.ControllerEnable = true;
    }

    public override void CompleteStory()
    {
        base.CompleteStory();
        cl.ControllerEnable = true;
    }
}
