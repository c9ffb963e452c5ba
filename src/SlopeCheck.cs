/*
 * Senses slopes and ground ahead for a character each frame. SlopeChecked casts down from the
 * capsule's bottom to set isOnSlope and the surface direction. PositionCheck then moves this
 * checker to the front or back of the character, and Update copies the slope results into the
 * character. Needs a CapsuleCollider2D on this object, whose size is read once in Start.
 */
using UnityEngine;
using DG.Tweening;



public class SlopeCheck : MonoBehaviour
{
    [SerializeField] Vector2 slopeNormalPerp;
    float slopeDownAngle;
    float slopeDownAngleOld;
    [SerializeField] bool isOnSlope;

    [SerializeField] float slopCheckDistance;

    [SerializeField] LayerMask layerMask;
    [SerializeField] bool isOnGround;

    Vector2 colliderSize;

    private CapsuleCollider2D bc;
    [SerializeField] SolratroAdventure.Character character;
    void Start()
    {
        bc = GetComponent<CapsuleCollider2D>();
        colliderSize = bc.size;
    }

    // Update is called once per frame
    void Update()
    {
        SlopeChecked();
        PositionCheck();
        character.Slope = isOnSlope;
        character.SlopeNormalPerp = slopeNormalPerp;
    }
    void PositionCheck()
    {
        // Casts 0.5 units diagonally down in the direction of the character's x scale, from a
        // point one collider width ahead. Ground there puts the checker at positive local x; no
        // ground puts it at negative local x.
        RaycastHit2D playerPositionChecked = Physics2D.Raycast(new Vector2(character.transform.position.x + (colliderSize.x * character.transform.localScale.x),
                                             transform.position.y), new Vector2(character.transform.localScale.x, -1),
                                              0.5f, layerMask);
        Debug.DrawRay(new Vector2(character.transform.position.x + (colliderSize.x * character.transform.localScale.x),
                                             transform.position.y), new Vector2(character.transform.localScale.x, -1), Color.cyan);
        if (playerPositionChecked.collider == null)
        {
            transform.localPosition = new Vector2(-Mathf.Abs(transform.localPosition.x), transform.localPosition.y);
        }
        else if (playerPositionChecked.collider != null)
        {
            transform.localPosition = new Vector2(Mathf.Abs(transform.localPosition.x), transform.localPosition.y);
        }
    }
    void SlopeChecked()
    {
        // Bottom of the capsule: half its height below this transform, ignoring the collider's
        // offset.
        Vector2 checkPos = transform.position - new Vector3(0.0f, colliderSize.y / 2);
        SlopCheckVertical(checkPos);
    }

    void SlopCheckVertical(Vector2 checkPos)
    {

        RaycastHit2D hit = Physics2D.Raycast(checkPos, Vector2.down, slopCheckDistance, layerMask);
        
        if (hit.collider != null)
        {
            // Perpendicular turns the normal 90° counterclockwise. Flat ground (0,1) gives (-1,0),
            // while a 45° slope with normal (0.707,0.707) gives (-0.707,0.707) and an angle of 45.
            slopeNormalPerp = Vector2.Perpendicular(hit.normal).normalized;


            slopeDownAngle = Vector2.Angle(hit.normal, Vector2.up);
            // A changed angle on non-flat ground sets the slope flag, and an unchanged angle keeps
            // the previous value. Flat ground clears the flag only while BanGround is false.
            if (slopeDownAngle != slopeDownAngleOld && Mathf.Abs(slopeNormalPerp.x) != 1)
            {
                isOnSlope = true;
            }
            else if (Mathf.Abs(slopeNormalPerp.x) == 1 && !character.BanGround)
            {
                isOnSlope = false;
            }

            slopeDownAngleOld = slopeDownAngle;


            Debug.DrawRay(hit.point, slopeNormalPerp, Color.red);
            Debug.DrawRay(hit.point, hit.normal, Color.green);
        }
        // Set to true whether or not the ray hit anything.
        isOnGround = true;
    }
}
