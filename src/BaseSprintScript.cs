/*
 * Turns a parent Character's sprint and direction events into a dash. Start finds the Character on
 * the parent and subscribes six handlers, and RemoveFun detaches the same six. _isSprint records
 * that a sprint is under way, and the direction handlers and Idle call back into Sprint, which
 * acts only on the ground. Sprint sets a speed whose sign follows the character's facing, then
 * Dashing passes it through the Character's climb, animation state, scale and move calls.
 */
using SolratroAdventure;
using UnityEngine;
using UnityEngine.Serialization;

public class BaseSprintScript : MonoBehaviour
{
    // 基础角色
    [SerializeField] private Character character;
    [SerializeField] private float springMultiple = 2f; // 冲刺的倍数
    [SerializeField] private bool _isSprint;

    // Start is called before the first frame update
    void Start()
    {
        // 获得父类的 角色
        character = transform.parent.GetComponent<Character>();
        CreateFun();
    }

    // Update is called once per frame
    void Update()
    {
    }

    protected virtual void CreateFun()
    {
        character.eventSprint += Sprint;
        character.eventOnGround += OnGround;
        character.eventCancelSprint += CancelSprint;
        character.eventLeftMove += LeftDirection;
        character.eventRightMove += RightDirection;
        character.eventIdle += Idle;
    }

    /// <summary>
    /// 销毁方法
    /// </summary>
    public void RemoveFun()
    {
        character.eventSprint -= Sprint;
        character.eventOnGround -= OnGround;
        character.eventCancelSprint -= CancelSprint;
        character.eventLeftMove -= LeftDirection;
        character.eventRightMove -= RightDirection;
        character.eventIdle -= Idle;
    }


    /// <summary>
    /// 执行冲刺的时候 遇到反方向需要调用方法
    /// </summary>
    private void LeftDirection()
    {
        // 如果角色速度大于 0 且 处于冲刺状态
        if (character.MoveSpeed > 0 && _isSprint)
        {
            // Turns a rightward sprint to the left. Off the ground Sprint does nothing, so the
            // negated speed stays; on the ground Sprint recomputes the speed from localScale.x.
            character.MoveSpeed = -character.MoveSpeed;
            Sprint();
        }
    }

    private void RightDirection()
    {
        // 如果角色速度小于 0 且 处于冲刺状态
        if (character.MoveSpeed < 0 && _isSprint)
        {
            character.MoveSpeed = -character.MoveSpeed;
            Sprint();
        }
    }

    private void Idle()
    {
        // 如果角色不是在地面  且是冲刺状态
        if (!character.Ground && _isSprint)
        {
            character.MoveSpeed = 0;
            Sprint();
        }
    }


    /// <summary>
    /// 在地面时执行
    /// </summary>
    private void OnGround()
    {
        if (_isSprint == false)
        {
            character.Sprinting = false;
        }
    }


    /// <summary>
    /// 取消冲刺
    /// </summary>
    public void CancelSprint()
    {
        // In the air Sprinting stays true here. OnGround clears it later, once the character lands
        // with _isSprint now false.
        _isSprint = false;
        if (character.Ground)
        {
            character.Sprinting = false;
        }
    }


    /// <summary>
    /// 冲刺方法
    /// </summary>
    public void Sprint()
    {
        if (character.Ground)
        {
            _isSprint = true;
            // 角色朝向
            character.MoveSpeed = Mathf.Abs(character.BaseMoveSpeed * springMultiple) * character.transform.localScale.x;

            Dashing();
        }
    }

    private void Dashing()
    {
        character.Sprinting = true;
        character.ClimbCheck(character.MoveSpeed);
        if (character.Ground)
        {
            // 检查待机，如果角色没有攻击则使用冲刺
            if (character.AnimatorAttackCheck())
            {
                character.MovementState = CharacterStates.MovementStates.Dashing;
            }
        }
        else if (!character.Ground)
        {
            character.ClimbCheck();
        }

        character.Scale(character.MoveSpeed);
        character.MoveMethod();
    }
}
