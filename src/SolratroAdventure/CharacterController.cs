/*
 * Turns per-frame input read from the SolratroInput singleton into DelegateEvent signals and
 * invokes the actions that the attached Character exposes for them. GetCharacter finds the
 * character (SolratroCharacter for the Solratro type) and AddEvent fills actionDictionary, which
 * EventTrigger consults whenever a check method sees its key state. Update gates the checks on the
 * pause flag, the character's Hurting flag and the controller-enable flag, then handles Escape for
 * the options and state windows by changing Time.timeScale and the CharacterControllerManager
 * flags. The manager switches the enable and pause flags through the callbacks registered in
 * Awake.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.Events;

namespace SolratroAdventure
{
    public class CharacterController : SolratroAdventure.Controller.BaseController
    {
        // 只跟Character有掛鉤的Controller

        /// <summary>
        /// 当前角色
        /// </summary>
        [SerializeField] private Character character;

        /// <summary>
        /// 角色类型
        /// </summary>
        [SerializeField] CharacterType characterType;

        // UI显示
        [SerializeField] private TextMeshProUGUI textMeshProUI;


        /// <summary>
        /// 暂停选项
        /// </summary>
        [SerializeField] private bool _isPause = false;

        /// <summary>
        /// 跳跃辅助
        /// </summary>
        [SerializeField] public bool _jumpAssistMode = false;

        /// <summary>
        /// Counts down from _jumpAssistSetTime after a jump press in the air; while it stays above
        /// zero, landing with the jump key still held fires another Jump.
        /// </summary>
        [SerializeField] private float _jumpAssistTime;

        /// <summary>
        /// 跳跃辅助的持续时间
        /// </summary>
        [SerializeField] private float _jumpAssistSetTime = 0.1f;

        /// <summary>
        /// Set while the use key is held, so CancelDropWeapon fires exactly once when the key is
        /// let go.
        /// </summary>
        private bool isUseKeyPress;

        #region System

        private void Awake()
        {
            // Hands the shared manager four callbacks: the first two set _isControllerEnable true
            // and false, PauseOpen clears _isPause and PauseClose sets it.
            Singleton<CharacterControllerManager>.Instance.AddController(OpenController, CloseController, PauseOpen, PauseClose);
            // Schedules a second reset 0.1 s after Awake, on top of the immediate one OnEnable
            // performs.
            Invoke("ResetCharacter", 0.1f);
        }

        // 重置角色
        private void OnEnable()
        {
            ResetCharacter();
        }

        /// <summary>
        /// 重置角色
        /// </summary>
        private void ResetCharacter()
        {
            // With no character assigned, the reset looks it up, which also registers every event
            // handler.
            if (character == null)
            {
                GetCharacter();
            }

            // Setting enabled false and then true 0.05 s later makes Unity run the character's
            // OnDisable and OnEnable callbacks, restarting that component.
            character.enabled = false;

            Invoke("SetCharacterTrue", 0.05f);
        }

        private void SetCharacterTrue()
        {
            character.enabled = true;
        }

        #endregion

        #region ControllerTrigger

        private void OpenController()
        {
            _isControllerEnable = true;
        }

        private void CloseController()
        {
            _isControllerEnable = false;
        }

        private void PauseOpen()
        {
            _isPause = false;
        }

        private void PauseClose()
        {
            _isPause = true;
        }

        #endregion

        #region Event

        /// <summary>
        /// The Solratro type looks up SolratroCharacter and every other type uses Character. Each call also
        /// runs AddEvent.
        /// </summary>
        public virtual void GetCharacter()
        {
            // SolratroCharacter is stored in the Character field, so it has to derive from
            // Character; the component must be on the same GameObject, because AddEvent reads its
            // members right after this lookup.
            if (characterType == CharacterType.Solratro)
            {
                character = GetComponent<SolratroCharacter>();
            }
            else
            {
                character = GetComponent<Character>();
            }

            AddEvent();
        }

        /// <summary>
        /// The dictionary is emptied first, so each call registers every handler once for the
        /// current character, however often it is called.
        /// </summary>
        public virtual void AddEvent()
        {
            actionDictionary.Clear();
            AddEventListener(DelegateEvent.Idle, character.idle);
            AddEventListener(DelegateEvent.LeftMove, character.leftMove);
            AddEventListener(DelegateEvent.RightMove, character.rightMove);
            AddEventListener(DelegateEvent.Jump, character.jump);
            AddEventListener(DelegateEvent.CancelJump, character.cancelJump);
            AddEventListener(DelegateEvent.Crouch, character.crouch);
            AddEventListener(DelegateEvent.CancelCrouch, character.cancelCrouch);
            AddEventListener(DelegateEvent.Attack, character.mainAttack);
            AddEventListener(DelegateEvent.AttackPress, character.mainAttackPress);
            AddEventListener(DelegateEvent.AttackReleased, character.mainAttackReleased);
            AddEventListener(DelegateEvent.Float,character._float);
            AddEventListener(DelegateEvent.CancelFloat,character.cancelFloat);
            AddEventListener(DelegateEvent.Sprint,character.sprint);
            AddEventListener(DelegateEvent.CancelSprint,character.cancelSprint);
            AddEventListener(DelegateEvent.SubAttack,character.subAttack);
            AddEventListener(DelegateEvent.SubAttackPress,character.subAttackPress);
            AddEventListener(DelegateEvent.SubAttackReleased,character.subAttackReleased);
            AddEventListener(DelegateEvent.GetItem,character.getItem);
            AddEventListener(DelegateEvent.DropWeapon,character.dropWeapon);
            AddEventListener(DelegateEvent.CancelDropWeapon,character.cancelDropWeapon);
            AddEventListener(DelegateEvent.Enter,character.enter);
        }

        private void Start()
        {
            // Looks the character up again and rebuilds actionDictionary, replacing what OnEnable
            // registered.
            GetCharacter();
        }

        private void Update()
        {
            // While paused, no input or hurt checks run at all; the Y and Escape handling below
            // still works, so Escape can close a window while time is stopped.
            if (!_isPause)
            {
                // 受伤
                if (!character.Hurting)
                {
                    // 行动
                    if (_isControllerEnable)
                    {
                        // Runs only when unpaused, not hurting and enabled. GetItem comes before
                        // DropWeapon, so on the frame the use key goes down both can fire, in that
                        // order; GetItemCheck runs later, so GetItem reads the isGetItem value
                        // from the previous frame.
                        Move();
                        Jump();
                        Crouch();
                        Attack();
                        Float();
                        Sprint();
                        GetItem();
                        DropWeapon();
                        CancelDropWeapon();
                        Enter();
                        
                    }

                    // These two run even with the controller disabled, so a disabled controller
                    // still sends Idle every frame and still cancels floating on key release,
                    // though not while hurt.
                    CancelFloat();
                    Idle();
                }

                // Runs even while hurting, so letting go of dash during a hurt still sends
                // CancelSprint; isGetItem is refreshed here for the next frame.
                CancelSprint();
                GetItemCheck();
            }

            // Y rebuilds every handler from the current character at any time, even while paused.
            if (Input.GetKeyDown(KeyCode.Y))
            {
                AddEvent();
            }


            // Escape does nothing while the story system is active; otherwise one of three
            // branches applies: open options, close options, or close the state window.
            if (Input.GetKeyDown(KeyCode.Escape) && Singleton<StoryTextSystem>.Instance.storySystemActive == false)
            {
                // Opening requires time running at exactly 1 and no state window; it pauses the
                // controllers through the manager, marks options open, stops time and calls
                // SettingManager.Active.
                if (Time.timeScale == 1 && !Singleton<CharacterControllerManager>.Instance.stateWindowOpen)
                {
                    Singleton<CharacterControllerManager>.Instance.PauseCloseController();
                    Singleton<CharacterControllerManager>.Instance.optionsWindowOpen = true;
                    Time.timeScale = 0;
                    Singleton<SettingManager>.Instance.Active();
                }
                else
                {
                    // Closing options needs options open, no state window and
                    // SettingManager.ClosedConditionsCheck to pass; it reverses the opening steps
                    // and calls Active again.
                    if (Singleton<CharacterControllerManager>.Instance.optionsWindowOpen &&
                        !Singleton<CharacterControllerManager>.Instance.stateWindowOpen &&
                        Singleton<SettingManager>.Instance.ClosedConditionsCheck())
                    {
                        Singleton<CharacterControllerManager>.Instance.PauseOpenController();
                        Time.timeScale = 1;
                        Singleton<CharacterControllerManager>.Instance.optionsWindowOpen = false;
                        Singleton<SettingManager>.Instance.Active();
                    }
                    else
                    {
                        // With the state window open and options closed, the same check lets
                        // Escape close the state window through ActiveMenuWindows and set time
                        // back to 1.
                        if (!Singleton<CharacterControllerManager>.Instance.optionsWindowOpen &&
                            Singleton<CharacterControllerManager>.Instance.stateWindowOpen &&
                            Singleton<SettingManager>.Instance.ClosedConditionsCheck())
                        {
                            Singleton<CharacterControllerManager>.Instance.PauseOpenController();
                            Time.timeScale = 1;
                            Singleton<CharacterControllerManager>.Instance.stateWindowOpen = false;
                            Singleton<SettingManager>.Instance.ActiveMenuWindows();
                        }
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// 跑动检测 
        /// 翻滚
        /// </summary>
        private void Sprint()
        {
            if (Singleton<SolratroInput>.Instance.DashKeyDown())
            {
                EventTrigger(DelegateEvent.Sprint);
            }
        }

        /// <summary>
        /// 取消跑动
        /// </summary>
        private void CancelSprint()
        {
            if (Singleton<SolratroInput>.Instance.DashKeyUp())
            {
                EventTrigger(DelegateEvent.CancelSprint);
            }
        }

        /// <summary>
        /// 获得物品
        /// </summary>
        private void GetItem()
        {
            // Picking up needs the isGetItem value set by the last GetItemCheck and a grounded
            // character, and it fires only on the use key's down frame.
            if (!isGetItem || !character.Ground) return;

            if (Singleton<SolratroInput>.Instance.UseKeyDown())
            {
                EventTrigger(DelegateEvent.GetItem);
            }
        }

        private void DropWeapon()
        {
            // DropWeapon fires on every frame the use key is held, including the down frame.
            if (Singleton<SolratroInput>.Instance.UseKey())
            {
                if (isUseKeyPress == false)
                {
                    isUseKeyPress = true;
                }


                EventTrigger(DelegateEvent.DropWeapon);
            }
        }

        private void CancelDropWeapon()
        {
            // The flag is cleared at the same step, so this fires once per release; because it
            // runs only while enabled, a release that happens while disabled is reported on the
            // next enabled frame.
            if (!Singleton<SolratroInput>.Instance.UseKey() && isUseKeyPress == true)
            {
                isUseKeyPress = false;
                EventTrigger(DelegateEvent.CancelDropWeapon);
            }
        }

        /// <summary>
        /// 攻击
        /// </summary>
        private void Attack()
        {
            // For each attack button, Press fires on every held frame, the plain event only on the
            // down frame and Released on the up frame; on the down frame Press fires before the
            // plain event.
            if (Singleton<SolratroInput>.Instance.AttackKey())
            {
                EventTrigger(DelegateEvent.AttackPress);
            }

            if (Singleton<SolratroInput>.Instance.AttackKeyDown())
            {
                EventTrigger(DelegateEvent.Attack);
            }

            if (Singleton<SolratroInput>.Instance.AttackKeyUp())
            {
                EventTrigger(DelegateEvent.AttackReleased);
            }

            if (Singleton<SolratroInput>.Instance.SubAttackKey())
            {
                EventTrigger(DelegateEvent.SubAttackPress);
            }

            if (Singleton<SolratroInput>.Instance.SubAttackKeyDown())
            {
                EventTrigger(DelegateEvent.SubAttack);
            }

            if (Singleton<SolratroInput>.Instance.SubAttackKeyUp())
            {
                EventTrigger(DelegateEvent.SubAttackReleased);
            }
        }

        /// <summary>
        /// 移动检测
        /// </summary>
        public override void Move()
        {
            // Left wins when both directions are held: RightMove fires only while left is up.
            if (isCanMove)
            {
                if (Singleton<SolratroInput>.Instance.LeftKey())
                {
                    EventTrigger(DelegateEvent.LeftMove);
                }
                else if (Singleton<SolratroInput>.Instance.RightKey())
                {
                    EventTrigger(DelegateEvent.RightMove);
                }
            }
        }

        /// <summary>
        /// 待机动作
        /// </summary>
        private void Idle()
        {
            // Fires on every checked frame with neither direction held, or with the controller
            // disabled; with both held Move sends LeftMove and Idle stays silent.
            if ((!Singleton<SolratroInput>.Instance.LeftKey() && !Singleton<SolratroInput>.Instance.RightKey()) ||
                !_isControllerEnable)
            {
                EventTrigger(DelegateEvent.Idle);
            }
        }


        /// <summary>
        /// Sends Idle without reading any input, for callers outside the Update loop.
        /// </summary>
        public override void PublicIdle()
        {
            EventTrigger(DelegateEvent.Idle);
        }

        public override void Float()
        {
            // Fires Float on every frame that either jump or up is held.
            if (Singleton<SolratroInput>.Instance.JumpKey() || Singleton<SolratroInput>.Instance.UpKey())
            {
                EventTrigger(DelegateEvent.Float);
            }
        }

        public override void CancelFloat()
        {
            // Cancels only when the key being released leaves the other one up: holding both and
            // letting go of jump does not cancel, and releasing up afterwards does.
            if (Singleton<SolratroInput>.Instance.JumpKeyUp() && !Singleton<SolratroInput>.Instance.UpKey() ||
                Singleton<SolratroInput>.Instance.UpKeyUp() && !Singleton<SolratroInput>.Instance.JumpKey())
            {
                EventTrigger(DelegateEvent.CancelFloat);
            }
        }

        public override void Enter()
        {
            if (Singleton<SolratroInput>.Instance.UpKeyDown())
            {
                EventTrigger(DelegateEvent.Enter);
            }
        }

        /// <summary>
        /// 奔跑
        /// </summary>
        public override void Run()
        {
            if (isCanRun)
            {
            }
        }

        /// <summary>
        /// 跳入
        /// </summary>
        public override void Jump()
        {
            if (isCanJump)
            {
                if (Singleton<SolratroInput>.Instance.JumpKeyDown())
                {
                    // Only an airborne press starts the assist window; a grounded press leaves the
                    // timer as it is.
                    if (!character.Ground)
                    {
                        _jumpAssistTime = _jumpAssistSetTime;
                    }

                    // Jump is sent on every press, grounded or not.
                    EventTrigger(DelegateEvent.Jump);
                }

                if (Singleton<SolratroInput>.Instance.JumpKeyUp())
                {
                    EventTrigger(DelegateEvent.CancelJump);

                    // Releasing jump closes the assist window, so a later landing does not jump
                    // again.
                    _jumpAssistTime = 0;
                }

                // 跳跃辅助
                if (Singleton<SolratroInput>.Instance.JumpKey() && character.Ground && _jumpAssistTime > 0)
                {
                    // Example with the default 0.1: a press in the air at t=0 sets the timer to
                    // 0.1; landing at t=0.06 with jump held leaves about 0.04, so Jump fires again
                    // and the timer clears. Landing at t=0.12 finds it at or below zero and
                    // nothing fires.
                    EventTrigger(DelegateEvent.Jump);
                    _jumpAssistTime = 0;
                }
            }

            // The countdown runs even when isCanJump is false, but only on frames where Jump is
            // called, so it stands still while paused, hurt or disabled.
            if (_jumpAssistTime > 0)
            {
                _jumpAssistTime -= 1 * Time.deltaTime;
            }
        }

        /// <summary>
        /// 蹲伏
        /// </summary>
        public override void Crouch()
        {
            if (isCanCrouch)
            {
                // Crouch fires on every frame down is held and CancelCrouch on every frame it is
                // not, so one of the two fires whenever crouching is allowed.
                if (Singleton<SolratroInput>.Instance.DownKey())
                {
                    EventTrigger(DelegateEvent.Crouch);
                }

                if (!Singleton<SolratroInput>.Instance.DownKey())
                {
                    EventTrigger(DelegateEvent.CancelCrouch);
                }
            }
        }

        #region 委托

        /// <summary>
        /// 方法字典,包含委托与使用方法
        /// </summary>
        private Dictionary<DelegateEvent, UnityAction> actionDictionary = new();

        /// <summary>
        /// 添加事件监听
        /// </summary>
        private void AddEventListener(DelegateEvent type, UnityAction action)
        {
            if (actionDictionary.ContainsKey(type))
            {
                // Adding to an existing key combines the actions into one multicast delegate; all
                // of them run on trigger, in the order they were added.
                actionDictionary[type] += action;
            }
            else
            {
                actionDictionary.Add(type, action);
            }
        }

        /// <summary>
        /// 移除事件监听
        /// </summary>
        private void RemoveEventListener(DelegateEvent type, UnityAction action)
        {
            if (actionDictionary.ContainsKey(type))
            {
                // Removing the last action leaves the key mapped to null rather than deleting it;
                // EventTrigger's null-conditional call covers that case.
                actionDictionary[type] -= action;
            }
        }

        /// <summary>
        /// 事件触发
        /// </summary>
        private void EventTrigger(DelegateEvent type)
        {
            // An event with no entry, or with a null entry, does nothing.
            if (actionDictionary.ContainsKey(type))
            {
                actionDictionary[type]?.Invoke();
            }
        }

        #endregion

        public override void GetItemCheck()
        {
            // Picking up is allowed only while the character has an itemScript and is not
            // attacking.
            if (character.itemScript != null && !character.Attacking)
            {
                isGetItem = true;
            }
            else
            {
                isGetItem = false;
            }
        }
    }
}
