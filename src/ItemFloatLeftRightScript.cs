/*
 * Start makes the parent fall at 1 unit/s and loops it endlessly to this object's starting x minus
 * 1 and back, each leg taking doTime. SequenceK stops that loop, and AnimSetFlash turns on the
 * Animator's flash flag.
 */
using UnityEngine;
using DG.Tweening;

public class ItemFloatLeftRightScript : MonoBehaviour
{
    float positionx;
    GameObject transObj;
    
    [SerializeField] Rigidbody2D rigidbody2D_;
    [SerializeField] float doTime=0.625f;
    Sequence sequence;
    void Start()
    {
            positionx= transform.position.x;
      rigidbody2D_= transform.parent.GetComponent<Rigidbody2D>();
        transObj = transform.parent.gameObject;
        rigidbody2D_.velocity = new Vector2(rigidbody2D_.velocity.x, -1);
        sequence = DOTween.Sequence();
        sequence.Append(transObj.transform.DOMoveX(positionx-1, doTime)).Append(transObj.transform.DOMoveX(positionx,doTime)).SetLoops(-1);
    }
    public void SequenceK()
    {
        sequence.Kill();
    }
    public void AnimSetFlash()
    {
        GetComponent<Animator>().SetBool("isFlash", true);
    }
}
