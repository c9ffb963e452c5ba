/*
 * Tracks whether the player last used keyboard or gamepad, and which gamepad family is connected.
 * Each frame, Update classifies joystick names by length and, on any key press, finds the pressed
 * KeyCode. Moving between keyboard codes and joystick-button codes flips the two flags and invokes
 * UsePadIcon or UseKeyIcon once per switch. Start keeps the object across scene loads and
 * subscribes handlers that copy each switch into lastInputModeKeyOrPad.
 */
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.Events;
using Gamepad = UnityEngine.InputSystem.Gamepad;


public class InputKeyGamePadCheck : Singleton<InputKeyGamePadCheck>
{
    [SerializeField] private bool _isUseKey = true;
    [SerializeField] private bool _isUseGamePad = false;
    public UnityAction UseKeyIcon;
    public UnityAction UsePadIcon;
    public LastInputModeKeyOrPad lastInputModeKeyOrPad;
    public GamePadMode gamePadMode;

    public bool UseKey
    {
        get => _isUseKey;
    }

    public bool UseGamePad
    {
        get => _isUseGamePad;
    }

    private int keycode_;

    void Start()
    {
        DontDestroyOnLoad(gameObject);

        UseKeyIcon += ChangedLastInputMode_Key;
        UsePadIcon += ChangedLastInputMode_Pad;
    }

    void ChangedLastInputMode_Key()
    {
        lastInputModeKeyOrPad = LastInputModeKeyOrPad.Key;
    }

    void ChangedLastInputMode_Pad()
    {
        lastInputModeKeyOrPad = LastInputModeKeyOrPad.Pad;
    }

    /// <summary>
    /// A name 29 characters long selects PS and one of 33 selects Xbox; other lengths leave the
    /// mode unchanged, and with several joysticks the last match wins.
    /// </summary>
    void GamePadModeCheck()
    {
        var joystickNames = UnityEngine.Input.GetJoystickNames();

        for (int i = 0; i < joystickNames.Length; i++)
        {
            if (joystickNames[i].Length == 29)
            {
                gamePadMode = GamePadMode.PS;
            }

            if (joystickNames[i].Length == 33)
            {
                gamePadMode = GamePadMode.Xbox;
            }
        }
    }

    private void Update()
    {
        GamePadModeCheck();

        if (UnityEngine.Input.anyKeyDown)
        {
            if (UnityEngine.Input.anyKeyDown)
            {
                // Scans every KeyCode; when several are down, the last in enum order is kept, and
                // if none matches, keycode_ keeps its previous value.
                foreach (KeyCode keyCode in System.Enum.GetValues(typeof(KeyCode)))
                {
                    if (UnityEngine.Input.GetKeyDown(keyCode))
                    {
                        keycode_ = (int)keyCode;
                    }
                }
            }

            // Codes from JoystickButton0 upward count as pad input, and the events fire only when
            // the mode actually changes, not on every press.
            if (keycode_ >= (int)KeyCode.JoystickButton0)
            {
                if (_isUseKey)
                {
                    _isUseKey = false;
                    _isUseGamePad = true;
                    UsePadIcon?.Invoke();
                }
            }
            else
            {
                if (!_isUseKey)
                {
                    _isUseKey = true;
                    _isUseGamePad = false;
                    UseKeyIcon?.Invoke();
                }
            }
        }
    }

    /// <summary>
    /// True when any of the six action buttons mapped in SolratroInput is held on the current
    /// gamepad.
    /// </summary>
    private bool PadKeyCheck()
    {
        if (Gamepad.current[Singleton<SolratroInput>.Instance._inputScriptableObject.Joystick_DashKey].isPressed
            || Gamepad.current[Singleton<SolratroInput>.Instance._inputScriptableObject.Joystick_AttackKey].isPressed
            || Gamepad.current[Singleton<SolratroInput>.Instance._inputScriptableObject.Joystick_JumpKey].isPressed
            || Gamepad.current[Singleton<SolratroInput>.Instance._inputScriptableObject.Joystick_Skill1Key].isPressed
            || Gamepad.current[Singleton<SolratroInput>.Instance._inputScriptableObject.Joystick_Skill2Key].isPressed
            || Gamepad.current[Singleton<SolratroInput>.Instance._inputScriptableObject.Joystick_SubAttackKey].isPressed)
        {
            return true;
        }

        return false;
    }
}
