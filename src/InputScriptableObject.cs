/*
 * Holds input bindings: one GamepadButton for each gamepad action and an array of KeyCodes for
 * each keyboard action.
 */
using UnityEngine;
using UnityEngine.InputSystem.LowLevel;

[CreateAssetMenu(menuName = "SolratroTools/Set/InputKey")]
public class InputScriptableObject : ScriptableObject
{
    public GamepadButton Joystick_AttackKey;
    public GamepadButton Joystick_JumpKey;
    public GamepadButton Joystick_Skill1Key;
    public GamepadButton Joystick_Skill2Key;
    public GamepadButton Joystick_DashKey;
    public GamepadButton Joystick_SubAttackKey;
    public GamepadButton Joystick_UseKey;

    /// <summary>
    /// Every keyboard action starts with three slots; values serialized in the asset replace these
    /// defaults.
    /// </summary>
    public KeyCode[] UpKey = new KeyCode[3];
    public KeyCode[] DownKey = new KeyCode[3];
    public KeyCode[] LeftKey = new KeyCode[3];
    public KeyCode[] RightKey = new KeyCode[3];
    public KeyCode[] AttackKey = new KeyCode[3];
    public KeyCode[] JumpKey = new KeyCode[3];
    public KeyCode[] Skill1Key = new KeyCode[3];
    public KeyCode[] Skill2Key = new KeyCode[3];
    public KeyCode[] DashKey = new KeyCode[3];
    public KeyCode[] SubAttackKey = new KeyCode[3];
    public KeyCode[] UseKey = new KeyCode[3];
    public KeyCode[] SettingKey = new KeyCode[3];
    public KeyCode[] MenuKey = new KeyCode[3];
}
