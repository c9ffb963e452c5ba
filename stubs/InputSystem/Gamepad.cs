// Stand-in for Unity's Input System package (com.unity.inputsystem): Gamepad with its buttons, d-pad
// and sticks, GamepadButton, the pad kinds XInputController, DualShockGamepad and
// SwitchProControllerHID, and ReadOnlyArray. Gamepad.current is null until the player program or a
// test plugs a pad in (Gamepad.Plug<T>()); SetButton / SetLeftStick drive it, with press and release
// edges during the next frame only, as the legacy keyboard. A pressed button also shows in the legacy
// Input as the JoystickButtonN key of that pad kind, and the pad's name in Input.GetJoystickNames().
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.InputSystem.Controls;
using UnityEngine.InputSystem.LowLevel;
using UnityEngine.InputSystem.Utilities;

namespace UnityEngine.InputSystem.LowLevel
{
    public enum GamepadButton
    {
        DpadUp = 0,
        DpadDown = 1,
        DpadLeft = 2,
        DpadRight = 3,
        North = 4,
        East = 5,
        South = 6,
        West = 7,
        LeftStick = 8,
        RightStick = 9,
        LeftShoulder = 10,
        RightShoulder = 11,
        Start = 12,
        Select = 13,
        LeftTrigger = 32,
        RightTrigger = 33,
        X = West,
        Y = North,
        A = South,
        B = East,
        Cross = South,
        Square = West,
        Triangle = North,
        Circle = East,
        L1 = LeftShoulder,
        R1 = RightShoulder,
        L2 = LeftTrigger,
        R2 = RightTrigger,
    }
}

namespace UnityEngine.InputSystem.Utilities
{
    public readonly struct ReadOnlyArray<TValue> : IReadOnlyList<TValue>
    {
        private readonly TValue[] array;

        public ReadOnlyArray(TValue[] array)
        {
            this.array = array ?? new TValue[0];
        }

        /// <summary>
        /// A default ReadOnlyArray, made without this constructor, holds no array, so Count and
        /// enumeration throw a NullReferenceException, where the Input System's default is empty
        /// with Count 0.
        /// </summary>
        public int Count => array.Length;

        public TValue this[int index] => array[index];

        public IEnumerator<TValue> GetEnumerator() => ((IEnumerable<TValue>)array).GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}

namespace UnityEngine.InputSystem.Controls
{
    public class ButtonControl
    {
        private bool pressed;
        private bool pressedEdge;
        private bool releasedEdge;

        public bool isPressed => pressed;

        public bool wasPressedThisFrame => pressedEdge;

        public bool wasReleasedThisFrame => releasedEdge;

        /// <summary>
        /// Gives only 0 or 1, so a trigger here is either fully pulled or released, where the Input
        /// System's ButtonControl reads the analog level in between.
        /// </summary>
        public float ReadValue() => pressed ? 1f : 0f;

        internal bool Set(bool down)
        {
            if (down == pressed)
            {
                return false;
            }
            pressed = down;
            pressedEdge |= down;
            releasedEdge |= !down;
            return true;
        }

        internal void ClearEdges()
        {
            pressedEdge = false;
            releasedEdge = false;
        }
    }

    /// <summary>
    /// Holds only the four buttons; the Input System's DpadControl is also a Vector2 control with
    /// its own ReadValue and x and y axes.
    /// </summary>
    public class DpadControl
    {
        public ButtonControl up { get; } = new ButtonControl();

        public ButtonControl down { get; } = new ButtonControl();

        public ButtonControl left { get; } = new ButtonControl();

        public ButtonControl right { get; } = new ButtonControl();
    }

    public class StickControl
    {
        internal Vector2 value;

        /// <summary>
        /// Returns the value exactly as set, with no deadzone applied, unlike the Input System's
        /// gamepad sticks, which run through a stick deadzone processor.
        /// </summary>
        public Vector2 ReadValue() => value;
    }
}

namespace UnityEngine.InputSystem
{
    public class InputDevice
    {
        /// <summary>
        /// Always the runtime class name here, whereas the Input System gives each added device a
        /// name of its own that need not match its class.
        /// </summary>
        public string name => GetType().Name;
    }

    public class Gamepad : InputDevice
    {
        private static readonly GamepadButton[] legacyOrder =
        {
            GamepadButton.North, GamepadButton.East, GamepadButton.South, GamepadButton.West, GamepadButton.LeftStick,
            GamepadButton.RightStick, GamepadButton.LeftShoulder, GamepadButton.RightShoulder, GamepadButton.Start,
            GamepadButton.Select, GamepadButton.LeftTrigger, GamepadButton.RightTrigger,
        };

        public static Gamepad current { get; private set; }

        /// <summary>
        /// Lists at most the one plugged pad, where the Input System lists every connected gamepad.
        /// </summary>
        public static ReadOnlyArray<Gamepad> all => new ReadOnlyArray<Gamepad>(current == null ? null : new[] { current });

        public ButtonControl buttonNorth { get; } = new ButtonControl();

        public ButtonControl buttonEast { get; } = new ButtonControl();

        public ButtonControl buttonSouth { get; } = new ButtonControl();

        public ButtonControl buttonWest { get; } = new ButtonControl();

        public ButtonControl leftStickButton { get; } = new ButtonControl();

        public ButtonControl rightStickButton { get; } = new ButtonControl();

        public ButtonControl leftShoulder { get; } = new ButtonControl();

        public ButtonControl rightShoulder { get; } = new ButtonControl();

        public ButtonControl startButton { get; } = new ButtonControl();

        public ButtonControl selectButton { get; } = new ButtonControl();

        public ButtonControl leftTrigger { get; } = new ButtonControl();

        public ButtonControl rightTrigger { get; } = new ButtonControl();

        public DpadControl dpad { get; } = new DpadControl();

        public StickControl leftStick { get; } = new StickControl();

        public StickControl rightStick { get; } = new StickControl();

        public ButtonControl aButton => buttonSouth;

        public ButtonControl bButton => buttonEast;

        public ButtonControl xButton => buttonWest;

        public ButtonControl yButton => buttonNorth;

        public ButtonControl this[GamepadButton button]
        {
            get
            {
                switch (button)
                {
                    case GamepadButton.DpadUp: return dpad.up;
                    case GamepadButton.DpadDown: return dpad.down;
                    case GamepadButton.DpadLeft: return dpad.left;
                    case GamepadButton.DpadRight: return dpad.right;
                    case GamepadButton.North: return buttonNorth;
                    case GamepadButton.East: return buttonEast;
                    case GamepadButton.South: return buttonSouth;
                    case GamepadButton.West: return buttonWest;
                    case GamepadButton.LeftStick: return leftStickButton;
                    case GamepadButton.RightStick: return rightStickButton;
                    case GamepadButton.LeftShoulder: return leftShoulder;
                    case GamepadButton.RightShoulder: return rightShoulder;
                    case GamepadButton.Start: return startButton;
                    case GamepadButton.Select: return selectButton;
                    case GamepadButton.LeftTrigger: return leftTrigger;
                    case GamepadButton.RightTrigger: return rightTrigger;
                    default: throw new System.ComponentModel.InvalidEnumArgumentException(nameof(button), (int)button, typeof(GamepadButton));
                }
            }
        }

        /// <summary>The name the legacy Input.GetJoystickNames() reports for this kind of pad.</summary>
        internal virtual string JoystickName => "Gamepad";

        /// <summary>Legacy JoystickButton numbers for North, East, South, West, stick presses, shoulders, Start, Select, triggers (-1: an axis).</summary>
        internal virtual int[] LegacyButtons => new[] { 3, 1, 0, 2, 8, 9, 4, 5, 7, 6, -1, -1 };

        static Gamepad()
        {
            Input.JoystickNames = () => current == null ? new string[0] : new[] { current.JoystickName };
            Engine.FrameEnd += () =>
            {
                if (current == null)
                {
                    return;
                }
                foreach (GamepadButton button in Buttons)
                {
                    current[button].ClearEdges();
                }
            };
            Engine.Resetting += () => current = null;
        }

        private static IEnumerable<GamepadButton> Buttons
        {
            get
            {
                foreach (GamepadButton button in Enum.GetValues(typeof(GamepadButton)))
                {
                    yield return button;
                }
            }
        }

        /// <summary>Stand-in API: plugs in a pad of the given kind (it becomes Gamepad.current).</summary>
        public static T Plug<T>() where T : Gamepad, new()
        {
            Unplug();
            var pad = new T();
            current = pad;
            return pad;
        }

        /// <summary>Stand-in API: unplugs the current pad (its held buttons are let go in the legacy Input).</summary>
        public static void Unplug()
        {
            if (current == null)
            {
                return;
            }
            foreach (GamepadButton button in Buttons)
            {
                current.SetButton(button, false);
            }
            current = null;
        }

        /// <summary>Stand-in API: presses or releases a button; the edge shows during the next frame.</summary>
        public void SetButton(GamepadButton button, bool down)
        {
            if (!this[button].Set(down))
            {
                return;
            }
            int index = Array.IndexOf(legacyOrder, button);
            int legacy = index < 0 ? -1 : LegacyButtons[index];
            if (legacy >= 0)
            {
                Input.SetKey(KeyCode.JoystickButton0 + legacy, down);
                Input.SetKey(KeyCode.Joystick1Button0 + legacy, down);
            }
        }

        /// <summary>Stand-in API: moves the left stick (x, y in -1..1).</summary>
        public void SetLeftStick(Vector2 value) => leftStick.value = value;
    }
}

namespace UnityEngine.InputSystem.XInput
{
    public class XInputController : Gamepad
    {
        internal override string JoystickName => "Controller (XBOX 360 For Windows)";
    }
}

namespace UnityEngine.InputSystem.DualShock
{
    public class DualShockGamepad : Gamepad
    {
        // 29 characters, the length InputKeyGamePadCheck takes for a PlayStation pad.
        internal override string JoystickName => "Wireless Controller (PS4 Pad)";

        internal override int[] LegacyButtons => new[] { 3, 2, 1, 0, 10, 11, 4, 5, 9, 8, 6, 7 };
    }
}

namespace UnityEngine.InputSystem.Switch
{
    public class SwitchProControllerHID : Gamepad
    {
        internal override string JoystickName => "Pro Controller";

        internal override int[] LegacyButtons => new[] { 3, 1, 0, 2, 10, 11, 4, 5, 9, 8, 6, 7 };
    }
}
