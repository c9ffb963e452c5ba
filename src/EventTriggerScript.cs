/*
 * An ItemScript that works as a switch: GetItem optionally turns the touching character toward the
 * trigger, then invokes the AddFunction callback.
 */
using UnityEngine;

public class EventTriggerScript : ItemScript
{
    /// <summary>
    /// 是否需要根据当前的角色位置翻转触发器
    /// </summary>
    [SerializeField] protected bool isFaceToTrigger=true;

    public override void GetItem(GameObject Character)
    {
        print("激活开关");

        FaceToTrigger(Character);

        AddFunction?.Invoke();


    }
    /// <summary>
    /// 根据传入的角色变换触发器的位置
    /// <param name="Character"></param>
    /// </summary>
    protected void FaceToTrigger(GameObject Character)
    {
        if (isFaceToTrigger)
        {
            
            // Only the character's transform changes, never the trigger's. A character left of the
            // trigger gets a positive x scale and one to the right gets a negative x scale. An
            // equal x leaves the scale as it was.
            if (Character.transform.position.x < transform.position.x)
            {
                Character.transform.localScale = new Vector3(Mathf.Abs(Character.transform.localScale.x), Character.transform.localScale.y, Character.transform.localScale.z);
            }
            else if (Character.transform.position.x > transform.position.x)
            {
                Character.transform.localScale = new Vector3(-1 * Mathf.Abs(Character.transform.localScale.x), Character.transform.localScale.y, Character.transform.localScale.z);
            }
        }

    }
}
