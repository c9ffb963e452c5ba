/*
 * Senses walls and ceilings around a character with short raycasts every frame. It writes the
 * results to its own inspector fields and to the character's flags. Each side casts three
 * horizontal rays stacked up from the box collider's bottom. The top ray decides plain side
 * contact, and any of the three decides climbing, which being hurt can block. Optional head rays
 * set ceiling flags, and optional air rays report wall-jump contact only while off the ground.
 */
using UnityEngine;

public class WallColliderCheck : MonoBehaviour
{
    [SerializeField] BoxCollider2D boxCollider2D;
    [SerializeField] LayerMask colliderLayer;
    [SerializeField] float offsetY;
    [SerializeField] float hightY;
    /// <summary>
    /// Origin and hit buffers are reused each frame; the loops fill only indices 0 to 2.
    /// </summary>
    Vector2[] positionR = new Vector2[5];
    RaycastHit2D[] hitR = new RaycastHit2D[5];
    [SerializeField] bool rightCollider;
    [SerializeField] bool leftCollider;
    [SerializeField] bool _isCheckUpCollider;
    Vector2[] positionL = new Vector2[5];
    RaycastHit2D[] hitL = new RaycastHit2D[5];
    Vector2[] positionU = new Vector2[5];
    RaycastHit2D[] hitU = new RaycastHit2D[5];
    [SerializeField] EdgeCollider2D _edgeCollider2D;
    /// <summary>
    /// Scales the head ray height: at the default 5, a standing check sits offsetY + hightY × 1.25
    /// above the box bottom.
    /// </summary>
    [SerializeField] float rayHeadDistance = 5;
    [SerializeField] bool crouchUpCollider;
    [SerializeField] float rayDistance = 0.1f;


    [SerializeField] SolratroAdventure.Character character;
    public bool leftClimb;
    public bool rightClimb;
    public bool AirJumpCollider { get => _isAirJumpCollider; set => _isAirJumpCollider = value; }
    /// <summary>
    /// While false, the air checks do not run, and their fields and character flags keep the last
    /// values written.
    /// </summary>
    public bool AirWallJumpMode;
    public bool AirLeftJump { get => _airLeftJump; }
    public bool AirRightJump { get => _airRightJump; }

    /// <summary>
    /// Backing fields shown in the inspector; outside code can only read AirLeftJump and
    /// AirRightJump.
    /// </summary>
    [SerializeField] bool _isAirJumpCollider;
    [SerializeField] bool _airLeftJump;
    [SerializeField] bool _airRightJump;
    [SerializeField] float _addAirJumpHightY=0.3f;
    [SerializeField] float airWallJumpRayDistance=0.3f;
    Vector2[] _airPositionR = new Vector2[5];
    RaycastHit2D[] _airHitR = new RaycastHit2D[5];
    Vector2[] _airPositionL = new Vector2[5];
    RaycastHit2D[] _airHitL = new RaycastHit2D[5];
    private void Start()
    {
        // The character's EdgeCollider2D is fetched only when head checks are enabled.
        if (_isCheckUpCollider == true)
        {
            _edgeCollider2D = character.GetComponent<EdgeCollider2D>();
        }
    }
    // Update is called once per frame
    void Update()
    {
        ColliderCheck();
    }
    /// <summary>
    /// Side checks run every frame; head and air checks run only when their toggles are on.
    /// </summary>
    void ColliderCheck()
    {
        CheckLeft();
        CheckRight();
        if (_isCheckUpCollider == true)
        {
            HeadCheck();
        }
        if (AirWallJumpMode == true)
        {
            AirWallCheckLeft();
            AirWallCheckRight();
        }
    }
    //高度值
    float HightVaule()
    {
        // Row spacing factor. With hightY 1, standing rays sit at +0, +0.25 and +0.5, and
        // crouching rays at +0, +0.0825 and +0.165.
        if (character.CrouchCondition() == true)
        {
            return 0.0825f;
        }
        else
        {
            return 0.25f;
        }
    }
    void HeadCheck()
    {


        Vector2 distanceU = Vector2.up * rayDistance;
        float distanceU_ = 0.2f;
        // x goes from the box's left edge to its centre to its right edge in half-width steps, and
        // all three rays share one height.
        for (int i = 0; i < 3; i++)
        {
            positionU[i] = new Vector2(this.transform.position.x + boxCollider2D.offset.x * character.transform.localScale.x - boxCollider2D.size.x / 2 + boxCollider2D.size.x / 2 * i,
                                      this.transform.position.y - boxCollider2D.size.y / 2 + boxCollider2D.offset.y + offsetY + (hightY * rayHeadDistance * HightVaule()));
            Debug.DrawRay(positionU[i], distanceU, Color.blue);
            // Raycast uses distanceU only for direction, so the cast length is the fixed 0.2;
            // rayDistance only sets the drawn debug ray's length.
            hitU[i] = Physics2D.Raycast(positionU[i], distanceU, distanceU_, colliderLayer);
        }

        // A hit sets only the flag for the current stance, and flags are cleared only on no hit. A
        // crouch flag set earlier therefore stays set if the character stands while the ceiling is
        // still hit.
        if (CheckUpFunc() == true)
        {
            if (character.CrouchCondition() == true)
            {
                character.CrouchUpColliderCollider = true;
            }
            else
            {
                character.JumpUpColliderCollider = true;
            }
            crouchUpCollider = true;

        }
        else
        {
            // No hit clears both ceiling flags together.
            character.CrouchUpColliderCollider = false;
            character.JumpUpColliderCollider = false;
            crouchUpCollider = false;
        }

    }
    void CheckLeft()
    {
        // distanceL supplies only the direction; distanceL_ is the cast length.
        Vector2 distanceL = Vector2.left * rayDistance;
        float distanceL_ = rayDistance;
        for (int i = 0; i < 3; i++)
        {
            // offset.x follows the character's facing, as the collider's own offset does.
            positionL[i] = new Vector2(this.transform.position.x + boxCollider2D.offset.x * character.transform.localScale.x - boxCollider2D.size.x / 2,
                                      this.transform.position.y - boxCollider2D.size.y / 2 + boxCollider2D.offset.y + offsetY + (hightY * i * HightVaule()));
            Debug.DrawRay(positionL[i], distanceL, Color.blue);
            // With the default rayDistance of 0.1, only walls almost touching the box edge
            // register.
            hitL[i] = Physics2D.Raycast(positionL[i], distanceL, distanceL_, colliderLayer);
        }

        // Only the top ray (index 2) decides plain left contact, so an obstacle reaching only the
        // lower rays does not count.
        if (CheckLeftFunc() == true)
        {
            character.LeftCollider = true;
            leftCollider = true;
        }
        else
        {
            character.LeftCollider = false;
            leftCollider = false;
        }

        // Climbing needs a hit on any of the three rays and CharacterHurtCheck passing.
        if (CheckLeftFuncClimb() == true)
        {
            leftClimb = true;
            character.LeftClimb = true;
        }
        else
        {
            leftClimb = false;
            character.LeftClimb = false;
        }

    }
    void CheckRight()
    {
        Vector2 distanceR = Vector2.right * rayDistance;
        float distanceR_ = rayDistance;
        for (int i = 0; i < 3; i++)
        {
            // Same rows as CheckLeft, but starting at the right edge of the box.
            positionR[i] = new Vector2(this.transform.position.x + boxCollider2D.offset.x * character.transform.localScale.x + boxCollider2D.size.x / 2,
                                      this.transform.position.y - boxCollider2D.size.y / 2 + boxCollider2D.offset.y + offsetY + (hightY * i * HightVaule()));
            Debug.DrawRay(positionR[i], distanceR, Color.blue);
            hitR[i] = Physics2D.Raycast(positionR[i], distanceR, distanceR_, colliderLayer);
        }

        // As on the left, only the top ray decides plain right contact.
        if (CheckRightFunc() == true)
        {
            character.RightCollider = true;
            rightCollider = true;
        }
        else
        {
            character.RightCollider = false;
            rightCollider = false;
        }

        if (CheckRightFuncClimb() == true)
        {
            rightClimb = true;
            character.RightClimb = true;
        }
        else
        {
            rightClimb = false;
            character.RightClimb = false;
        }

    }

    bool CheckRightFunc()
    {
        if (hitR[2].collider != null)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    bool CheckRightFuncClimb()
    {
        if (CharacterHurtCheck() == true)
        {
            if (hitR[0].collider != null || hitR[1].collider != null || hitR[2].collider != null)
            {
                return true;
            }
            return false;
        }
        else
        {
            return false;
        }
    }

    bool CheckLeftFunc()
    {
        if (hitL[2].collider != null)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    bool CharacterHurtCheck()
    {
        // False only while hurting with HurtStillClimbMode off; equivalent to HurtStillClimbMode
        // || !Hurting.
        if (character.HurtStillClimbMode == true || (character.HurtStillClimbMode == false && character.Hurting == false))
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    bool CheckLeftFuncClimb()
    {
        if (CharacterHurtCheck() == true)
        {
            if (hitL[0].collider != null || hitL[1].collider != null || hitL[2].collider != null)
            {
                return true;
            }
            return false;
        }
        else
        {
            return false;
        }
    }

    bool CheckUpFunc()
    {
        // Any of the three head rays counts as a ceiling.
        if (hitU[0].collider != null || hitU[1].collider != null || hitU[2].collider != null)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    void AirWallCheckLeft()
    {
        Vector2 distanceAL = Vector2.left * airWallJumpRayDistance;
        float distanceAL_ = airWallJumpRayDistance;
        for (int i = 0; i < 3; i++)
        {
            // Same origins as CheckLeft, but rows are spaced by hightY + _addAirJumpHightY. With
            // hightY 1 and the defaults, standing rows are 1.3 × 0.25 = 0.325 apart, and each ray
            // reaches airWallJumpRayDistance.
            _airPositionL[i] = new Vector2(this.transform.position.x + boxCollider2D.offset.x * character.transform.localScale.x - boxCollider2D.size.x / 2,
                                      this.transform.position.y - boxCollider2D.size.y / 2 + boxCollider2D.offset.y + offsetY + ((hightY + _addAirJumpHightY) * i * HightVaule()));
            Debug.DrawRay(_airPositionL[i], distanceAL, Color.white);
            _airHitL[i] = Physics2D.Raycast(_airPositionL[i], distanceAL, distanceAL_, colliderLayer);
        }

        if (CheckAirLeftJump() == true)
        {
            _airLeftJump = true;
            character.LeftAirWallJump = true;
        }
        else
        {
            _airLeftJump = false;
            character.LeftAirWallJump = false;
        }
    }
    bool CheckAirLeftJump()
    {
        // Touching a wall while grounded never counts as an air wall jump.
        if (character.Ground == false)
        {
            if (_airHitL[0].collider != null || _airHitL[1].collider != null || _airHitL[2].collider != null)
            {
                return true;
            }
            return false;
        }
        else
        {
            return false;
        }
    }

    void AirWallCheckRight()
    {
        Vector2 distanceAR = Vector2.right * airWallJumpRayDistance;
        float distanceAR_ = airWallJumpRayDistance;
        for (int i = 0; i < 3; i++)
        {
            // Right-side counterpart of the air rays, cast from the right edge of the box.
            _airPositionR[i] = new Vector2(this.transform.position.x + boxCollider2D.offset.x * character.transform.localScale.x + boxCollider2D.size.x / 2,
                                      this.transform.position.y - boxCollider2D.size.y / 2 + boxCollider2D.offset.y + offsetY + ((hightY + _addAirJumpHightY) * i * HightVaule()));
            Debug.DrawRay(_airPositionR[i], distanceAR, Color.white);
            _airHitR[i] = Physics2D.Raycast(_airPositionR[i], distanceAR, distanceAR_, colliderLayer);
        }

        if (CheckAirRightJump() == true)
        {
            _airRightJump = true;
            character.RightAirWallJump = true;
        }
        else
        {
            _airRightJump = false;
            character.RightAirWallJump = false;
        }
    }
    bool CheckAirRightJump()
    {
        if (character.Ground == false)
        {
            if (_airHitR[0].collider != null || _airHitR[1].collider != null || _airHitR[2].collider != null)
            {
                return true;
            }
            return false;
        }
        else
        {
            return false;
        }
    }
}
