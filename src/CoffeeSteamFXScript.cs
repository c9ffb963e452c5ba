/*
 * Steam puff that remembers its spawning parent and detaches from it. It starts CoffeeSteam after
 * a random 0.1–0.3 s delay. On each LoopPosition call it jumps to a random offset around that
 * parent, and it destroys itself once the parent is gone.
 */
using UnityEngine;

public class CoffeeSteamFXScript : MonoBehaviour
{
    [SerializeField]
    GameObject targetObj;

    [SerializeField]
    Vector2 _offsetPosition;

    void Start()
    {
        targetObj = transform.parent.transform.gameObject;
        transform.parent = null;
        Invoke("_AnimPlay", Random.Range(0.1f, 0.3f));
    }

    void _AnimPlay() 
    {
        GetComponent<Animator>().Play("CoffeeSteam");
    }

    public void LoopPosition() 
    {
        if (targetObj != null)
        {
            transform.position = targetObj.transform.position + new Vector3(Random.Range(-_offsetPosition.x, _offsetPosition.x), Random.Range(-_offsetPosition.y, _offsetPosition.y),0);
        }
        else 
        {
            Destroy(gameObject);
        }
    }

}
