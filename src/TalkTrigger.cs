/*
 * An ItemScript whose GetItem starts a conversation. When called with a character, it can disable
 * itself after the first use, mirrors the character and this object's parent by x scale, and hands
 * the character to the linked TalkStoryTrigger.
 */
using UnityEngine;

public class TalkTrigger : ItemScript
{
    [SerializeField]
    private TalkStoryTrigger _targetTalkStoryTrigger;

    [SerializeField]
    private bool _onlyOneTrigger = false;
    private bool isTriggered = false;

    public override void GetItem(GameObject Character)
    {
        // With _onlyOneTrigger set, the first call marks the trigger used and disables its
        // BoxCollider2D; later calls return at once. Without it, every call runs.
        if (_onlyOneTrigger == true && isTriggered == false)
        {
            isTriggered = true;
            gameObject.GetComponent<BoxCollider2D>().enabled = false;
        }
        else if (_onlyOneTrigger == true && isTriggered == true)
        {
            return;
        }
        print(Character.gameObject.name + "激活对话");
        CharacterDirectionChanged(Character);
        _targetTalkStoryTrigger.StoryTrigger(Character);
    }

    public virtual void Talk(GameObject gameObject)
    {

    }

    private void CharacterDirectionChanged(GameObject Character)
    {
        // A character left of this object gives both positive x scale; otherwise both get negative
        // x scale, and equal x falls to the negative branch. The key icon's x scale takes the same
        // sign as the parent's.
        if (Character.transform.position.x < transform.position.x)
        {
            Character.transform.localScale = new Vector3(Mathf.Abs(Character.transform.localScale.x), Character.transform.localScale.y, Character.transform.localScale.z);

            transform.parent.transform.localScale = new Vector3(Mathf.Abs(transform.parent.transform.localScale.x), transform.parent.transform.localScale.y, transform.parent.transform.localScale.z);

            _itemTakeKeyIcon.transform.localScale = new Vector3(1, 1, 1);
        }
        else
        {
            Character.transform.localScale = new Vector3(Mathf.Abs(Character.transform.localScale.x) * -1, Character.transform.localScale.y, Character.transform.localScale.z);

            transform.parent.transform.localScale = new Vector3(Mathf.Abs(transform.parent.transform.localScale.x) * -1, transform.parent.transform.localScale.y, transform.parent.transform.localScale.z);

            _itemTakeKeyIcon.transform.localScale = new Vector3(-1, 1, 1);
        }
    }
}
