/*
 * Short-lived hair object that falls from the bull: it detaches from its parent when it starts and
 * is destroyed after 2.5 seconds or as soon as it reaches ground.
 */
using UnityEngine;

public class Bull_HairsScript : MonoBehaviour
{
    public LayerMask groundLayer;//检测地面的层级




    [SerializeField] Animator anim;
    [SerializeField] bool isFlash;




    private void Start()
    {
        // Detaching first lets the hair fall on its own instead of following the bull that spawned
        // it.
        transform.parent = null;
        Destroy(gameObject, 2.5f);
    }

    private void Update()
    {
        Vector2 position = new Vector2(transform.position.x, transform.position.y);   //获得射线出发点
        Vector2 direction = Vector2.down * 0.15f;  //获取射线方向
        // The ray is capped at 0.15 units, so the hair is removed only when ground lies within
        // 0.15 units below its pivot.
        float distance = 0.15f;  //设置射线长度
        RaycastHit2D hitd = Physics2D.Raycast(position, direction, distance, groundLayer);

        if (hitd.collider != null)
        {
            Destroy(gameObject);
        }
    }

    void SetAnimFlash()
    {
        anim.SetBool("isFlash", true);
    }

}
