/*
 * A Character subclass that carries a bucket and releases it once: the first Attack or Hurt sets
 * throw_, unparents the bucket and activates it. Jumping, wall jumping and scaling are overridden
 * as no-ops. Hurt also turns the owl toward the attacker and switches to the Defeat state when
 * health runs out.
 */
using SolratroAdventure;
using UnityEngine;

public class CleanerOwl : Character
{
    [SerializeField]
    private GameObject _bucketGameObject;
    public bool throw_ = false;

    [SerializeField]
    private GameObject[] _bucketHurtSound;
    // Start is called before the first frame update

    void Start()
    {
        UseSlopeGravity = false;
    }

    protected override void JumpingCheck()
    {

    }

    protected override void AirWallJump()
    {
        
    }
    protected override void Attack()
    {

        
        throw_ = true;
        _bucketGameObject.transform.parent = null;
        _bucketGameObject.SetActive(true);
        MovementState = CharacterStates.MovementStates.Running_Hurt;
    }

    public override void Scale(float speed)
    {

    }

    /// <summary>
    /// The owl faces the attacker: at x 2 against an attacker at x 5, it gets scale 1. At zero
    /// health, horizontal velocity is dropped and only the vertical part is kept. The flags after
    /// that block are set on every hit.
    /// </summary>
    public override void Hurt(int damagePoint,CharacterHurtVaule characterHurtVaule)
    {
        HealthPoint -= damagePoint;

        base.Hurt();

        Singleton<SoundEffectManager>.Instance.PlaySoundEffect(_hurtCharacterSound[0]);

        if (!throw_)
        {
            throw_ = true;
        // Unparenting detaches the bucket so it no longer follows the owl's transform.
        _bucketGameObject.transform.parent = null;

        _bucketGameObject.SetActive(true);
        }

        gameObject.transform.localScale = new Vector3(gameObject.transform.position.x < 
            characterHurtVaule.transformPosition.position.x ? 1 : -1, 1, 1);

        if (HealthPoint <= 0)
        {
            print("执行死亡了");
            CancelTrigger();
            Defeat();
            MovementState = CharacterStates.MovementStates.Defeat;

            rigidbody2D.gravityScale = 2.5f;
            rigidbody2D.velocity = new Vector2(0f, rigidbody2D.velocity.y);
        }
        _isHurt = true;
        _isAttack = false;
        MoveSpeed = 0;
        print("挨打了");
    }

    /// <summary>
    /// Picks Running_Hurt or Defeat from _isLife, then plays the first two bucket sounds, so
    /// _bucketHurtSound needs at least two entries.
    /// </summary>
    public virtual void BucketHurt()
    {
        if(_isLife)
        {
        throw_ = true;
        MovementState = CharacterStates.MovementStates.Running_Hurt;
         
        }
        else
		{
            throw_ = true;
            MovementState = CharacterStates.MovementStates.Defeat;
		}

        Singleton<SoundEffectManager>.Instance.PlaySoundEffect(_bucketHurtSound[0]);
        Singleton<SoundEffectManager>.Instance.PlaySoundEffect(_bucketHurtSound[1]);

    }
}
