/*
 * Moves objects on layer 6 along with this panel by parenting them to the panel's parent while
 * they touch it, and unparents them when they leave.
 */
using UnityEngine;

public class BullGroundPanleScript : MonoBehaviour
{
    private void OnCollisionEnter2D(Collision2D collision)
    {
        if(collision.gameObject.layer == 6)
        {
            collision.transform.parent = transform.parent;
        }
    }

    private void OnCollisionExit2D(Collision2D collision)
    {
        if (collision.gameObject.layer == 6)
        {
            collision.transform.parent = null;
        }
    }
}
