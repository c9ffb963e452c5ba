/*
 * Turns keyboard and gamepad input into per-action queries that gameplay and menu code poll each
 * frame. Each action method checks three keyboard KeyCodes from the asset fetched in Awake through
 * the legacy Input class. It then checks a gamepad control through the Input System's
 * Gamepad.current and returns true on the first match. Gamepad reads sit in try blocks, so with no
 * gamepad connected the exception is swallowed and the method ends with false. Directional press
 * and release edges also come from the left stick, through two static latches that the Axes
 * helpers set and that Update clears once the stick is back near centre. Menu queries use fixed
 * keys and the d-pad only.
 */
using System;
using DG.Tweening.Plugins;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.InputSystem.LowLevel;

/// <summary>
/// Every action query reads _inputScriptableObject, so none of them may be called before Awake has
/// assigned it.
/// </summary>
public class SolratroInput : Singleton<SolratroInput>
{
    /// <summary>
    /// Awake overwrites this from InitializationScenesScript, so a value set in the inspector does
    /// not survive. Each key array must hold at least three KeyCodes, because every action method
    /// indexes 0, 1 and 2 outside any try block.
    /// </summary>
    public InputScriptableObject _inputScriptableObject;
    /// <summary>
    /// Stick latch for left and right, shared by both directions: either press edge sets it to 1,
    /// and only RecoverHorizontalKey clears it, when x is within ±0.1 or no gamepad can be read.
    /// After a right press, a swing straight to x = -0.5 with no frame inside ±0.1 therefore gives
    /// no left edge.
    /// </summary>
    public static int _horizontalKey;
    /// <summary>
    /// Stick latch for up and down, shared by both directions: 1 once the stick has crossed 0.3
    /// upwards, -1 once it has crossed -0.3 downwards, back to 0 only inside ±0.1, so each release
    /// edge answers only to its own direction.
    /// </summary>
    public static int _verticalKey;
    public static Gamepad gamepad;

    void Awake()
    {
        // Needs the InitializationScenesScript singleton to be available when this component
        // wakes; InputKeyGamePadCheck is initialized only after the asset has been fetched.
        _inputScriptableObject =
            Singleton<InitializationScenesScript>.Instance.InputScriptableObject;
        Singleton<InputKeyGamePadCheck>.Instance.Initialization();
    }

    public override void Initialization()
    {
    }

    #region KeyPressed

    /// <summary>
    /// Press edge for up. Keyboard and d-pad edges are read-only frame queries, but the stick path
    /// through AxesUpKeyDown sets the latch. Within one frame, only the first caller of UpKeyDown
    /// sees a stick press, and later calls get false from that path. An earlier keyboard or d-pad
    /// match returns first and leaves the latch untouched.
    /// </summary>
    public bool UpKeyDown()
    {
        if (Input.GetKeyDown(_inputScriptableObject.UpKey[0]))
            return true;
        if (Input.GetKeyDown(_inputScriptableObject.UpKey[1]))
            return true;
        if (Input.GetKeyDown(_inputScriptableObject.UpKey[2]))
            return true;
        // With no gamepad, Gamepad.current is null and the exception is caught here; the stick
        // helper below then returns false for the same reason.
        try
        {
            if (Gamepad.current.dpad.up.wasPressedThisFrame)
                return true;
        }
        catch
        {
        }

        if (AxesUpKeyDown())
            return true;
        return false;
    }

    /// <summary>
    /// Release edge for up. Keyboard and d-pad releases report for one frame, but the stick path
    /// can stay true across several frames, so a caller that acts on every true result may act more
    /// than once during a slow release.
    /// </summary>
    public bool UpKeyUp()
    {
        if (Input.GetKeyUp(_inputScriptableObject.UpKey[0]))
            return true;
        if (Input.GetKeyUp(_inputScriptableObject.UpKey[1]))
            return true;
        if (Input.GetKeyUp(_inputScriptableObject.UpKey[2]))
            return true;
        try
        {
            if (Gamepad.current.dpad.up.wasReleasedThisFrame)
                return true;
        }
        catch
        {
        }

        if (AxesUpKeyUp())
            return true;
        return false;
    }

    /// <summary>
    /// Any positive stick y counts as held. At y = 0.05 UpKey is true, even though that value sits
    /// inside the band where Update resets the latch and is well below the 0.3 press threshold.
    /// </summary>
    public bool UpKey()
    {
        if (Input.GetKey(_inputScriptableObject.UpKey[0]))
            return true;
        if (Input.GetKey(_inputScriptableObject.UpKey[1]))
            return true;
        if (Input.GetKey(_inputScriptableObject.UpKey[2]))
            return true;
        try
        {
            if (Gamepad.current.dpad.up.isPressed)
                return true;
        }
        catch
        {
        }

        try
        {
            if (Gamepad.current.leftStick.ReadValue().y > 0)
            {
                // The held state leaves the vertical latch to UpKeyDown, so that its stick press
                // edge is still reported after UpKey was polled.
                return true;
            }
        }
        catch
        {
        }

        return false;
    }

    /// <summary>
    /// Mirror of UpKeyDown. A stick y of -0.3 or lower sets the latch to -1, but only from 0, so
    /// pushing down while the up latch is still 1 gives no down edge until the stick has passed
    /// through ±0.1.
    /// </summary>
    public bool DownKeyDown()
    {
        if (Input.GetKeyDown(_inputScriptableObject.DownKey[0]))
            return true;
        if (Input.GetKeyDown(_inputScriptableObject.DownKey[1]))
            return true;
        if (Input.GetKeyDown(_inputScriptableObject.DownKey[2]))
            return true;
        try
        {
            if (Gamepad.current.dpad.down.wasPressedThisFrame)
                return true;
        }
        catch
        {
        }

        if (AxesDownKeyDown())
            return true;
        return false;
    }

    /// <summary>
    /// Keyboard and d-pad releases are checked first; the stick release comes from AxesDownKeyUp.
    /// </summary>
    public bool DownKeyUp()
    {
        if (Input.GetKeyUp(_inputScriptableObject.DownKey[0]))
            return true;
        if (Input.GetKeyUp(_inputScriptableObject.DownKey[1]))
            return true;
        if (Input.GetKeyUp(_inputScriptableObject.DownKey[2]))
            return true;
        try
        {
            if (Gamepad.current.dpad.down.wasReleasedThisFrame)
                return true;
        }
        catch
        {
        }

        if (AxesDownKeyUp())
            return true;
        return false;
    }

    /// <summary>
    /// Held state for down. Any negative stick y counts, and like UpKey this method never touches
    /// the latch.
    /// </summary>
    public bool DownKey()
    {
        if (Input.GetKey(_inputScriptableObject.DownKey[0]))
            return true;
        if (Input.GetKey(_inputScriptableObject.DownKey[1]))
            return true;
        if (Input.GetKey(_inputScriptableObject.DownKey[2]))
            return true;
        try
        {
            if (Gamepad.current.dpad.down.isPressed)
                return true;
        }
        catch
        {
        }

        try
        {
            if (Gamepad.current.leftStick.ReadValue().y < 0)
                return true;
        }
        catch
        {
        }

        return false;
    }

    /// <summary>
    /// The stick path shares the horizontal latch with RightKeyDown, so, as with up, only the first
    /// horizontal edge query in a frame sees the stick press.
    /// </summary>
    public bool LeftKeyDown()
    {
        if (Input.GetKeyDown(_inputScriptableObject.LeftKey[0]))
            return true;
        if (Input.GetKeyDown(_inputScriptableObject.LeftKey[1]))
            return true;
        if (Input.GetKeyDown(_inputScriptableObject.LeftKey[2]))
            return true;
        try
        {
            if (Gamepad.current.dpad.left.wasPressedThisFrame)
                return true;
        }
        catch
        {
        }

        if (AxesLeftKeyDown())
            return true;
        return false;
    }

    /// <summary>
    /// The held threshold is x below -0.1, the same band RecoverHorizontalKey treats as centred,
    /// unlike the vertical held checks, which count any nonzero y. At x = -0.2 LeftKey is true,
    /// while LeftKeyDown's stick path needs -0.3.
    /// </summary>
    public bool LeftKey()
    {
        if (Input.GetKey(_inputScriptableObject.LeftKey[0]))
            return true;
        if (Input.GetKey(_inputScriptableObject.LeftKey[1]))
            return true;
        if (Input.GetKey(_inputScriptableObject.LeftKey[2]))
            return true;
        try
        {
            if (Gamepad.current.dpad.left.isPressed)
                return true;
        }
        catch
        {
        }

        try
        {
            if (Gamepad.current.leftStick.ReadValue().x < -0.1f)
                return true;
        }
        catch
        {
        }

        return false;
    }

    /// <summary>
    /// Press edge for right, through AxesRightKeyDown and the shared horizontal latch.
    /// </summary>
    public bool RightKeyDown()
    {
        if (Input.GetKeyDown(_inputScriptableObject.RightKey[0]))
            return true;
        if (Input.GetKeyDown(_inputScriptableObject.RightKey[1]))
            return true;
        if (Input.GetKeyDown(_inputScriptableObject.RightKey[2]))
            return true;
        try
        {
            if (Gamepad.current.dpad.right.wasPressedThisFrame)
                return true;
        }
        catch
        {
        }

        if (AxesRightKeyDown())
            return true;
        return false;
    }

    /// <summary>
    /// Same 0.1 band as LeftKey, mirrored: x = 0.1 is not held, x = 0.11 is.
    /// </summary>
    public bool RightKey()
    {
        if (Input.GetKey(_inputScriptableObject.RightKey[0]))
            return true;
        if (Input.GetKey(_inputScriptableObject.RightKey[1]))
            return true;
        if (Input.GetKey(_inputScriptableObject.RightKey[2]))
            return true;
        try
        {
            if (Gamepad.current.dpad.right.isPressed)
                return true;
        }
        catch
        {
        }

        try
        {
            if (Gamepad.current.leftStick.ReadValue().x > 0.1f)
                return true;
        }
        catch
        {
        }

        return false;
    }

    /// <summary>
    /// Action buttons have no stick path: three keyboard codes, then the gamepad button the asset
    /// names, read through the Gamepad indexer. Down, Up and held variants differ only in the frame
    /// query, where wasPressedThisFrame, wasReleasedThisFrame and isPressed match GetKeyDown,
    /// GetKeyUp and GetKey.
    /// </summary>
    public bool AttackKeyDown()
    {
        if (Input.GetKeyDown(_inputScriptableObject.AttackKey[0]))
            return true;
        if (Input.GetKeyDown(_inputScriptableObject.AttackKey[1]))
            return true;
        if (Input.GetKeyDown(_inputScriptableObject.AttackKey[2]))
            return true;
        // Any exception from the indexer, whether from a missing gamepad or a button value it
        // cannot map, lands in this catch, and the result is false.
        try
        {
            if (Gamepad.current[_inputScriptableObject.Joystick_AttackKey].wasPressedThisFrame)
                return true;
        }
        catch
        {
        }

        return false;
    }

    /// <summary>
    /// True on the frame of a release from any source; with no gamepad, only the keyboard can
    /// report.
    /// </summary>
    public bool AttackKeyUp()
    {
        if (Input.GetKeyUp(_inputScriptableObject.AttackKey[0]))
            return true;
        if (Input.GetKeyUp(_inputScriptableObject.AttackKey[1]))
            return true;
        if (Input.GetKeyUp(_inputScriptableObject.AttackKey[2]))
            return true;
        try
        {
            if (Gamepad.current[_inputScriptableObject.Joystick_AttackKey].wasReleasedThisFrame)
                return true;
        }
        catch
        {
        }

        return false;
    }

    public bool AttackKey()
    {
        if (Input.GetKey(_inputScriptableObject.AttackKey[0]))
            return true;
        if (Input.GetKey(_inputScriptableObject.AttackKey[1]))
            return true;
        if (Input.GetKey(_inputScriptableObject.AttackKey[2]))
            return true;
        try
        {
            if (Gamepad.current[_inputScriptableObject.Joystick_AttackKey].isPressed)
                return true;
        }
        catch
        {
        }

        return false;
    }

    /// <summary>
    /// Same three-keyboard-then-button pattern as the attack queries, using the asset's jump
    /// entries.
    /// </summary>
    public bool JumpKeyDown()
    {
        if (Input.GetKeyDown(_inputScriptableObject.JumpKey[0]))
            return true;
        if (Input.GetKeyDown(_inputScriptableObject.JumpKey[1]))
            return true;
        if (Input.GetKeyDown(_inputScriptableObject.JumpKey[2]))
            return true;
        try
        {
            if (Gamepad.current[_inputScriptableObject.Joystick_JumpKey].wasPressedThisFrame)
                return true;
        }
        catch
        {
        }

        return false;
    }

    public bool JumpKeyUp()
    {
        if (Input.GetKeyUp(_inputScriptableObject.JumpKey[0]))
            return true;
        if (Input.GetKeyUp(_inputScriptableObject.JumpKey[1]))
            return true;
        if (Input.GetKeyUp(_inputScriptableObject.JumpKey[2]))
            return true;
        try
        {
            if (Gamepad.current[_inputScriptableObject.Joystick_JumpKey].wasReleasedThisFrame)
                return true;
        }
        catch
        {
        }

        return false;
    }

    public bool JumpKey()
    {
        if (Input.GetKey(_inputScriptableObject.JumpKey[0]))
            return true;
        if (Input.GetKey(_inputScriptableObject.JumpKey[1]))
            return true;
        if (Input.GetKey(_inputScriptableObject.JumpKey[2]))
            return true;
        try
        {
            if (Gamepad.current[_inputScriptableObject.Joystick_JumpKey].isPressed)
                return true;
        }
        catch
        {
            // Returning here gives the same false as falling through to the end.
            return false;
        }

        return false;
    }

    /// <summary>
    /// Press edge for the first skill; its catch returns false directly, with the same effect as
    /// the empty catches elsewhere.
    /// </summary>
    public bool Skill1KeyDown()
    {
        if (Input.GetKeyDown(_inputScriptableObject.Skill1Key[0]))
            return true;
        if (Input.GetKeyDown(_inputScriptableObject.Skill1Key[1]))
            return true;
        if (Input.GetKeyDown(_inputScriptableObject.Skill1Key[2]))
            return true;
        try
        {
            if (Gamepad.current[_inputScriptableObject.Joystick_Skill1Key].wasPressedThisFrame)
                return true;
        }
        catch
        {
            return false;
        }

        return false;
    }

    public bool Skill1Key()
    {
        if (Input.GetKey(_inputScriptableObject.Skill1Key[0]))
            return true;
        if (Input.GetKey(_inputScriptableObject.Skill1Key[1]))
            return true;
        if (Input.GetKey(_inputScriptableObject.Skill1Key[2]))
            return true;
        try
        {
            if (Gamepad.current[_inputScriptableObject.Joystick_Skill1Key].isPressed)
                return true;
        }
        catch
        {
        }

        return false;
    }

    public bool Skill2KeyDown()
    {
        if (Input.GetKeyDown(_inputScriptableObject.Skill2Key[0]))
            return true;
        if (Input.GetKeyDown(_inputScriptableObject.Skill2Key[1]))
            return true;
        if (Input.GetKeyDown(_inputScriptableObject.Skill2Key[2]))
            return true;
        try
        {
            if (Gamepad.current[_inputScriptableObject.Joystick_Skill2Key].wasPressedThisFrame)
                return true;
        }
        catch
        {
        }

        return false;
    }

    public bool Skill2Key()
    {
        if (Input.GetKey(_inputScriptableObject.Skill2Key[0]))
            return true;
        if (Input.GetKey(_inputScriptableObject.Skill2Key[1]))
            return true;
        if (Input.GetKey(_inputScriptableObject.Skill2Key[2]))
            return true;
        try
        {
            if (Gamepad.current[_inputScriptableObject.Joystick_Skill2Key].isPressed)
                return true;
        }
        catch
        {
        }

        return false;
    }

    /// <summary>
    /// Dash queries follow the attack pattern with the asset's dash entries; the held, press and
    /// release variants all read the same button.
    /// </summary>
    public bool DashKeyDown()
    {
        if (Input.GetKeyDown(_inputScriptableObject.DashKey[0]))
            return true;
        if (Input.GetKeyDown(_inputScriptableObject.DashKey[1]))
            return true;
        if (Input.GetKeyDown(_inputScriptableObject.DashKey[2]))
            return true;
        try
        {
            if (Gamepad.current[_inputScriptableObject.Joystick_DashKey].wasPressedThisFrame)
                return true;
        }
        catch
        {
        }

        return false;
    }

    public bool DashKey()
    {
        if (Input.GetKey(_inputScriptableObject.DashKey[0]))
            return true;
        if (Input.GetKey(_inputScriptableObject.DashKey[1]))
            return true;
        if (Input.GetKey(_inputScriptableObject.DashKey[2]))
            return true;
        try
        {
            if (Gamepad.current[_inputScriptableObject.Joystick_DashKey].isPressed)
                return true;
        }
        catch
        {
        }

        return false;
    }

    public bool DashKeyUp()
    {
        if (Input.GetKeyUp(_inputScriptableObject.DashKey[0]))
            return true;
        if (Input.GetKeyUp(_inputScriptableObject.DashKey[1]))
            return true;
        if (Input.GetKeyUp(_inputScriptableObject.DashKey[2]))
            return true;
        try
        {
            if (Gamepad.current[_inputScriptableObject.Joystick_DashKey].wasReleasedThisFrame)
                return true;
        }
        catch
        {
        }

        return false;
    }

    /// <summary>
    /// Secondary attack follows the same pattern, with its own keyboard codes and gamepad button.
    /// </summary>
    public bool SubAttackKeyDown()
    {
        if (Input.GetKeyDown(_inputScriptableObject.SubAttackKey[0]))
            return true;
        if (Input.GetKeyDown(_inputScriptableObject.SubAttackKey[1]))
            return true;
        if (Input.GetKeyDown(_inputScriptableObject.SubAttackKey[2]))
            return true;
        try
        {
            if (Gamepad.current[_inputScriptableObject.Joystick_SubAttackKey].wasPressedThisFrame)
                return true;
        }
        catch
        {
        }

        return false;
    }

    public bool SubAttackKeyUp()
    {
        if (Input.GetKeyUp(_inputScriptableObject.SubAttackKey[0]))
            return true;
        if (Input.GetKeyUp(_inputScriptableObject.SubAttackKey[1]))
            return true;
        if (Input.GetKeyUp(_inputScriptableObject.SubAttackKey[2]))
            return true;
        try
        {
            if (Gamepad.current[_inputScriptableObject.Joystick_SubAttackKey].wasReleasedThisFrame)
                return true;
        }
        catch
        {
        }

        return false;
    }

    public bool SubAttackKey()
    {
        if (Input.GetKey(_inputScriptableObject.SubAttackKey[0]))
            return true;
        if (Input.GetKey(_inputScriptableObject.SubAttackKey[1]))
            return true;
        if (Input.GetKey(_inputScriptableObject.SubAttackKey[2]))
            return true;
        try
        {
            if (Gamepad.current[_inputScriptableObject.Joystick_SubAttackKey].isPressed)
                return true;
        }
        catch
        {
        }

        return false;
    }

    /// <summary>
    /// Runs once per frame for this component and only ever clears latches, because press edges are
    /// set by whichever edge query runs first. Unity does not fix the order between this Update and
    /// other scripts' Updates, so a caller in the same frame may see a latch before or after it is
    /// cleared.
    /// </summary>
    private void Update()
    {
        RecoverHorizontalKey();
        RecoverVerticalKey();
    }

    /// <summary>
    /// Editor context-menu entry that prints every KeyCode whose GetKeyDown is true when it runs;
    /// the anyKeyDown check skips the full enumeration when nothing was pressed.
    /// </summary>
    [ContextMenu("InputTest")]
    void InputTest()
    {
        if (Input.anyKeyDown)
        {
            foreach (KeyCode vKey in System.Enum.GetValues(typeof(KeyCode)))
            {
                if (Input.GetKeyDown(vKey))
                    print(vKey);
            }
        }
    }

    /// <summary>
    /// Clears the latch only when x is within [-0.1, 0.1], with both ends inclusive. Between 0.1
    /// and 0.3 in either direction the latch is kept, so x = 0.2 after a press gives no new edge.
    /// The catch clears it whenever no gamepad is current, so a latch cannot outlast the gamepad.
    /// </summary>
    void RecoverHorizontalKey()
    {
        try
        {
            if (Gamepad.current.leftStick.ReadValue().x <= .1f &&
                Gamepad.current.leftStick.ReadValue().x >= -.1f)
            {
                _horizontalKey = 0;
            }
        }
        catch
        {
            _horizontalKey = 0;
        }
    }

    /// <summary>
    /// Same band for y; it resets either latch value, 1 or -1.
    /// </summary>
    void RecoverVerticalKey()
    {
        try
        {
            if (Gamepad.current.leftStick.ReadValue().y <= .1f &&
                Gamepad.current.leftStick.ReadValue().y >= -.1f)
            {
                _verticalKey = 0;
            }
        }
        catch
        {
            _verticalKey = 0;
        }
    }

    /// <summary>
    /// At x = 0.35 with the latch at 0, it sets 1 and returns true; later calls, in this frame or
    /// after, return false until x is back inside ±0.1. Testing != 1 acts like == 0 here, since
    /// this file sets the horizontal latch only to 0 or 1. This helper is static, unlike its
    /// siblings, and touches only static state.
    /// </summary>
    static bool AxesRightKeyDown()
    {
        try
        {
            if (Gamepad.current.leftStick.ReadValue().x >= .3f && _horizontalKey != 1)
            {
                _horizontalKey = 1;
                return true;
            }

            return false;
        }
        catch
        {
            return false;
        }
    }

    /// <summary>
    /// Sets the same value 1 as the right edge, so the latch records that some horizontal edge
    /// fired, not which direction. The threshold is inclusive: x = -0.3 qualifies, x = -0.29 does
    /// not.
    /// </summary>
    bool AxesLeftKeyDown()
    {
        try
        {
            if (Gamepad.current.leftStick.ReadValue().x <= -.3f && _horizontalKey != 1)
            {
                _horizontalKey = 1;
                return true;
            }

            return false;
        }
        catch
        {
            return false;
        }
    }

    /// <summary>
    /// Requires the latch to be exactly 0, so after a down press (-1) an up push must first pass
    /// through ±0.1. Example: y = 0.3 qualifies because of &gt;=, while y = 0.29 does not.
    /// </summary>
    bool AxesUpKeyDown()
    {
        try
        {
            if (Gamepad.current.leftStick.ReadValue().y >= .3f && _verticalKey == 0)
            {
                _verticalKey = 1;
                return true;
            }

            return false;
        }
        catch
        {
            return false;
        }
    }

    /// <summary>
    /// Release edge for up, reported while up set the latch and y is below 0.3. It does not clear
    /// the latch itself, so it keeps returning true every frame the stick sits between the dead
    /// zone and 0.3, until Update clears the latch.
    /// </summary>
    bool AxesUpKeyUp()
    {
        try
        {
            if (Gamepad.current.leftStick.ReadValue().y < .3f && _verticalKey == 1)
            {
                return true;
            }

            return false;
        }
        catch
        {
            return false;
        }
    }

    /// <summary>
    /// The threshold is inclusive at -0.3. It sets -1, so the later release is answered by
    /// AxesDownKeyUp and not by AxesUpKeyUp.
    /// </summary>
    bool AxesDownKeyDown()
    {
        try
        {
            if (Gamepad.current.leftStick.ReadValue().y <= -.3f && _verticalKey == 0)
            {
                _verticalKey = -1;
                return true;
            }

            return false;
        }
        catch
        {
            return false;
        }
    }

    /// <summary>
    /// Leaves the latch alone, so it stays true from y = -0.29 through any positive y until Update
    /// sees ±0.1. A flick from a down press straight to y = 0.5 keeps this true every frame. It
    /// also keeps the up press edge blocked, because AxesUpKeyDown needs the latch at 0.
    /// </summary>
    bool AxesDownKeyUp()
    {
        try
        {
            if (Gamepad.current.leftStick.ReadValue().y > -.3f && _verticalKey == -1)
            {
                return true;
            }

            return false;
        }
        catch
        {
            return false;
        }
    }

    #endregion

    #region KeyPress

    /// <summary>
    /// Use queries follow the action-button pattern with the asset's use entries and no stick path.
    /// </summary>
    public bool UseKey()
    {
        if (Input.GetKey(_inputScriptableObject.UseKey[0]))
            return true;
        if (Input.GetKey(_inputScriptableObject.UseKey[1]))
            return true;
        if (Input.GetKey(_inputScriptableObject.UseKey[2]))
            return true;
        try
        {
            if (Gamepad.current[_inputScriptableObject.Joystick_UseKey].isPressed)
                return true;
        }
        catch
        {
        }

        return false;
    }

    public bool UseKeyDown()
    {
        if (Input.GetKeyDown(_inputScriptableObject.UseKey[0]))
            return true;
        if (Input.GetKeyDown(_inputScriptableObject.UseKey[1]))
            return true;
        if (Input.GetKeyDown(_inputScriptableObject.UseKey[2]))
            return true;
        try
        {
            if (Gamepad.current[_inputScriptableObject.Joystick_UseKey].wasPressedThisFrame)
                return true;
        }
        catch
        {
        }

        return false;
    }

    public bool UseKeyUp()
    {
        if (Input.GetKeyUp(_inputScriptableObject.UseKey[0]))
            return true;
        if (Input.GetKeyUp(_inputScriptableObject.UseKey[1]))
            return true;
        if (Input.GetKeyUp(_inputScriptableObject.UseKey[2]))
            return true;
        try
        {
            if (Gamepad.current[_inputScriptableObject.Joystick_UseKey].wasReleasedThisFrame)
                return true;
        }
        catch
        {
        }

        return false;
    }

    #endregion

    #region MenuKey

    /// <summary>
    /// Menu queries ignore the asset and use fixed keys, here Q or the L1 shoulder button. Each
    /// reports only a press edge.
    /// </summary>
    public bool LastPageButton()
    {
        if (Input.GetKeyDown(KeyCode.Q))
            return true;
        try
        {
            if (Gamepad.current[GamepadButton.L1].wasPressedThisFrame)
                return true;
        }
        catch
        {
            return false;
        }

        return false;
    }

    /// <summary>
    /// E or the R1 shoulder button; otherwise the same as LastPageButton.
    /// </summary>
    public bool NextPageButton()
    {
        if (Input.GetKeyDown(KeyCode.E))
            return true;
        try
        {
            if (Gamepad.current[GamepadButton.R1].wasPressedThisFrame)
                return true;
        }
        catch
        {
            return false;
        }

        return false;
    }

    /// <summary>
    /// Cursor moves accept W or the up arrow and the d-pad only. The left stick and the latches are
    /// not consulted, so menu navigation never changes the gameplay edge state.
    /// </summary>
    public bool UpCursor()
    {
        if (Input.GetKeyDown(KeyCode.W) || Input.GetKeyDown(KeyCode.UpArrow))
            return true;
        try
        {
            if (Gamepad.current.dpad.up.wasPressedThisFrame)
                return true;
        }
        catch
        {
            return false;
        }

        return false;
    }

    /// <summary>
    /// A or the left arrow, or d-pad left, as a single press edge.
    /// </summary>
    public bool LeftCursor()
    {
        if (Input.GetKeyDown(KeyCode.A) || Input.GetKeyDown(KeyCode.LeftArrow))
            return true;
        try
        {
            if (Gamepad.current.dpad.left.wasPressedThisFrame)
                return true;
        }
        catch
        {
            return false;
        }

        return false;
    }

    /// <summary>
    /// S or the down arrow, or d-pad down.
    /// </summary>
    public bool DownCursor()
    {
        if (Input.GetKeyDown(KeyCode.S) || Input.GetKeyDown(KeyCode.DownArrow))
            return true;
        try
        {
            if (Gamepad.current.dpad.down.wasPressedThisFrame)
                return true;
        }
        catch
        {
            return false;
        }

        return false;
    }

    /// <summary>
    /// D or the right arrow, or d-pad right.
    /// </summary>
    public bool RightCursor()
    {
        if (Input.GetKeyDown(KeyCode.D) || Input.GetKeyDown(KeyCode.RightArrow))
            return true;
        try
        {
            if (Gamepad.current.dpad.right.wasPressedThisFrame)
                return true;
        }
        catch
        {
            return false;
        }

        return false;
    }
    
    /// <summary>
    /// The Return key or the gamepad's south face button, which the Input System exposes as
    /// aButton.
    /// </summary>
    public bool ConfirmButton()
    {
        if (Input.GetKeyDown(KeyCode.Return))
            return true;
        try
        {
            if (Gamepad.current.aButton.wasPressedThisFrame)
                return true;
        }
        catch
        {
            return false;
        }

        return false;
    }
    
    /// <summary>
    /// Escape or the east face button, exposed as bButton.
    /// </summary>
    public bool ReturnButton()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
            return true;
        try
        {
            if (Gamepad.current.bButton.wasPressedThisFrame)
                return true;
        }
        catch
        {
            return false;
        }

        return false;
    }
    
    #endregion
}
