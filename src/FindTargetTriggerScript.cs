/*
 * Detection zone for an enemy: while the player stays inside, it reports the player as the target
 * and widens itself so the player is kept longer, and it shrinks back and reports the loss when
 * the player leaves.
 */
using UnityEngine;

public class FindTargetTriggerScript : MonoBehaviour
{
    [SerializeField] GameObject findTarget;

    [SerializeField] Vector2 _size;
    

    private void Start()
    {
        // Keeps the collider's starting size so the exit handler can restore it after widening.
        _size = GetComponent<BoxCollider2D>().size;
    }

    private void OnTriggerStay2D(Collider2D collision)
    {
        //显示踪迹设置
        if(collision.tag == "Player")
        {
            findTarget.GetComponent<IFindTarget>().GetTarget(collision.gameObject);
            // Example: a starting size of (10, 4) becomes (60, 4); only the width changes.
            GetComponent<BoxCollider2D>().size = new Vector2(60, _size.y);
        }
    }

    /// <summary>
    /// 收缩
    /// </summary>
    /// <param name="collision"></param>
    private void OnTriggerExit2D(Collider2D collision)
    {
        // An enemy whose GetAlertMode returns true keeps its target and the widened zone after the
        // player leaves.
        if(collision.tag == "Player" && findTarget.GetComponent<IFindTarget>().GetAlertMode() == false)
        {
            GetComponent<BoxCollider2D>().size = new Vector2(_size.x, _size.y);
            findTarget.GetComponent<IFindTarget>().LostTarget(collision.gameObject);
        }
    }
}
