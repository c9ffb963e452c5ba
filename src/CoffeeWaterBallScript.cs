/*
 * Coffee droplet launched once in Start. It aims along a randomly rotated reference under its
 * parent, detaches, jitters its position and sets its rigidbody velocity, then picks one of four
 * animation looks. Touching layer 3 or 8 frees its splash effect, particle and steam objects and
 * destroys the droplet.
 */
using UnityEngine;

public class CoffeeWaterBallScript : BaseAmmo
{
    [SerializeField][Range(0f,2f)]
    private float _force = 1;

    [SerializeField]
    [Range(0.1f, 1f)]
    private float _offsetForce = 1;

    [SerializeField]
    private GameObject _targetAngleObject;

    [SerializeField]
    private GameObject _characterObj;

    [SerializeField]
    private RuntimeAnimatorController[] runtimeAnimatorController_WaterBall;

    [SerializeField]
    private RuntimeAnimatorController[] runtimeAnimatorController_WaterBallFlash;


    [SerializeField]
    private RuntimeAnimatorController runtimeAnimatorController_WaterBallEffect;

    [SerializeField]
    private Animator anim_WaterBall;

    [SerializeField]
    private Animator anim_WaterBallFlash;

    [SerializeField]
    private Animator anim_WaterBallEffect;

    [Header("-----------手动修改参数---------------")]

    [SerializeField]
    private float _targetAngle;

    [SerializeField]
    private Vector3 targetNormalized;


    [SerializeField]
    private float _offsetAngle;

    [SerializeField]
    Vector2 _offsetPosition;

    [Header("-----------------两种特效粒子-----------------")]
    [SerializeField]
    private GameObject _coffeeWaterBall_FX;

    [SerializeField]
    private GameObject _coffeeSteam;

    void Start()
    {
        // Must run before unparenting, since the reference objects are found through the parent.
        GetTargetAngleObject();
        transform.parent = null;
        print(targetNormalized.x);
        transform.position = new Vector3(transform.position.x + Random.Range(-_offsetPosition.x, _offsetPosition.x), transform.position.y + Random.Range(-_offsetPosition.y, _offsetPosition.y), transform.position.z);
        float offsetForce = Random.Range(_offsetForce, 1f);
        // x is negated and scaled by 10, y by 15, and both by _force and a random factor in
        // [_offsetForce, 1]. For example, direction (0.6, 0.8) with _force 1 and factor 1 gives
        // velocity (-6, 12).
        rigidbody2D.velocity = new Vector2(-targetNormalized.x * 10 * _force*offsetForce, targetNormalized.y * 15 * _force * offsetForce);

        SelectWaterBallMode();
    }

    private void SelectWaterBallMode() 
    {
        // Integer Random.Range excludes 4, so index is 0–3 and both controller arrays need at
        // least four entries.
        int index = Random.Range(0,4);
        anim_WaterBall.runtimeAnimatorController = runtimeAnimatorController_WaterBall[index];
        anim_WaterBallFlash.runtimeAnimatorController = runtimeAnimatorController_WaterBallFlash[index];
        anim_WaterBallEffect.runtimeAnimatorController = runtimeAnimatorController_WaterBallEffect;
    }

    void GetTargetAngleObject() 
    {
        _targetAngleObject = transform.parent.Find("ReferenceAngle").gameObject;
        // Every droplet re-rotates the shared ReferenceAngle to _targetAngle ± _offsetAngle before
        // reading its child, so each droplet gets its own spread.
        _targetAngleObject.transform.localEulerAngles = new Vector3(0, 0, Random.Range(_targetAngle - _offsetAngle, _targetAngle + _offsetAngle));

        GameObject targetObject = _targetAngleObject.transform.Find("ReferenceTarget").gameObject;
        targetNormalized = targetObject.transform.position - _targetAngleObject.transform.position;
        targetNormalized.Normalize();
    }
    public override void HurtCollider()
    {
        // Effect objects are detached before Destroy so they keep playing after the droplet is
        // gone.
        anim_WaterBallEffect.transform.parent = null;
        anim_WaterBallEffect.gameObject.SetActive(true);

        _coffeeWaterBall_FX.transform.parent = null;

        _coffeeSteam.transform.parent = null;

        Destroy(gameObject);
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.layer == 3 || collision.gameObject.layer == 8)
        {
            HurtCollider();
        }
        WallAheadCheck();
    }

    private void Update()
    {
    }
}
