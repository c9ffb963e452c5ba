/*
 * Moves a 2D player sideways by the input axis and flips its X scale to face that way, jumps when
 * its collider finds ground below, and resets it after a fall.
 */
using UnityEngine;

public class PS2DPlayerScript : MonoBehaviour
{ 
    Rigidbody2D rb;
    Collider2D col;
    float speed = 0.15f;
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        col = GetComponent<Collider2D>();
    }

    void FixedUpdate()
    {
        Vector3 postion = Input.GetAxis("Horizontal") * Vector3.right;
        transform.position += postion * speed;

        if (postion.x < 0 && this.transform.localScale.x > 0 ||
            postion.x > 0 && this.transform.localScale.x < 0)
        {
            this.transform.localScale = new Vector3(-this.transform.localScale.x,
                this.transform.localScale.y, this.transform.localScale.z);
        }
    }


    private void Update()
    {
        if (Input.GetKeyDown("w") || Input.GetKeyDown("up")
            || Input.GetKeyDown("space"))
        {
           
            if(IsGrounded)
            {
                // Clearing velocity first gives every jump the same height.
                rb.velocity = Vector2.zero;
                rb.AddForce(Vector2.up * 450);
            }
        }

        if(transform.position.y < -80)
        {
            var tempVector = new Vector3(-6.8f, 70, this.transform.position.z);
            // Offset from the reset point, applied to the camera so its framing relative to the
            // player is kept.
            var resetVector = transform.position - tempVector;
            this.transform.position = tempVector;
            Camera.main.transform.position -= resetVector;
        }
    }

    bool IsGrounded
    {
        get
        {
            RaycastHit2D[] hit2D = new RaycastHit2D[5];
            // Grounded when the collider cast 1 unit down hits anything.
            if(col.Cast(Vector2.down, hit2D, 1f) <= 0) return false;
            return true;
        }
    }
}
