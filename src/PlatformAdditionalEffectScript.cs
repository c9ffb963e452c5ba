/*
 * Carries anything that touches this platform by parenting it here until contact ends, and dips
 * the platform briefly when something lands above its pivot. The lander must have a Rigidbody2D
 * and a BoxCollider2D.
 */
using UnityEngine;
using DG.Tweening;

public class PlatformAdditionalEffectScript : MonoBehaviour
{
    [SerializeField] private Transform panlePosition;//脚底高度
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        print(collision.gameObject.GetComponent<Rigidbody2D>().velocity.y);
        // Foot height is y plus collider offset minus half the collider height; y 2, offset 0 and
        // height 1 give 1.5. When that is more than 0.01 above the platform, the platform dips 0.5
        // and returns, 0.1 s each way.
        float _footY = collision.transform.position.y + collision.gameObject.GetComponent<BoxCollider2D>().offset.y - collision.gameObject.GetComponent<BoxCollider2D>().size.y / 2;
        
        print(_footY - transform.position.y);
        collision.transform.parent = transform;
        if (_footY - transform.position.y > 0.01f)
        {
            transform.DOLocalMoveY(-0.5f, 0.1f).OnComplete(() =>
            {
                transform.DOLocalMoveY(0, 0.1f);
            });
        }
    }

    private void OnCollisionExit2D(Collision2D collision)
    {
        collision.transform.parent = null;
    }
}
