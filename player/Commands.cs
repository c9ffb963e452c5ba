// The player program's commands: key NAME [FRAMES], hold NAME, release NAME, pad BUTTON [FRAMES],
// pad plug xbox|ps|off, pad stick X Y, wait FRAMES, event OBJECT METHOD, screen, quit.
using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.InputSystem.DualShock;
using UnityEngine.InputSystem.LowLevel;
using UnityEngine.InputSystem.XInput;

namespace Player
{
    public static class Commands
    {
        /// <summary>Runs one command line; false on quit.</summary>
        public static bool Run(string line, TextWriter output)
        {
            string[] parts = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 0 || parts[0].StartsWith("#"))
            {
                return true;
            }
            switch (parts[0])
            {
                case "key" when parts.Length >= 2 && Enum.TryParse(parts[1], true, out KeyCode key):
                    Hold(key, parts.Length > 2 ? int.Parse(parts[2]) : 1);
                    break;
                case "hold" when parts.Length == 2 && Enum.TryParse(parts[1], true, out KeyCode held):
                    Input.SetKey(held, true);
                    break;
                case "release" when parts.Length == 2 && Enum.TryParse(parts[1], true, out KeyCode released):
                    Input.SetKey(released, false);
                    break;
                case "pad" when parts.Length == 3 && parts[1] == "plug":
                    Plug(parts[2], output);
                    break;
                case "pad" when parts.Length == 4 && parts[1] == "stick":
                    Stick(new Vector2(float.Parse(parts[2], CultureInfo.InvariantCulture), float.Parse(parts[3], CultureInfo.InvariantCulture)), output);
                    break;
                case "pad" when parts.Length >= 2 && Enum.TryParse(parts[1], true, out GamepadButton button):
                    Press(button, parts.Length > 2 ? int.Parse(parts[2]) : 1, output);
                    break;
                case "wait" when parts.Length == 2:
                    Frames(int.Parse(parts[1]));
                    break;
                case "event" when parts.Length == 3:
                    SendEvent(parts[1], parts[2], output);
                    break;
                case "screen":
                    ScreenPrinter.Print(output);
                    break;
                case "quit":
                    return false;
                default:
                    output.WriteLine($"unknown command: {line}");
                    break;
            }
            return true;
        }

        public static void Frames(int count)
        {
            for (int i = 0; i < count; i++)
            {
                Engine.Step();
            }
        }

        /// <summary>Holds a key for the given frames (1: a press), then lets it go.</summary>
        public static void Hold(KeyCode key, int frames)
        {
            Input.SetKey(key, true);
            Frames(Math.Max(1, frames));
            Input.SetKey(key, false);
        }

        /// <summary>Plugs in a pad of a kind (xbox, ps) or unplugs it (off).</summary>
        public static void Plug(string kind, TextWriter output)
        {
            switch (kind)
            {
                case "xbox":
                    Gamepad.Plug<XInputController>();
                    break;
                case "ps":
                    Gamepad.Plug<DualShockGamepad>();
                    break;
                case "off":
                    Gamepad.Unplug();
                    break;
                default:
                    output.WriteLine($"unknown pad kind: {kind} (xbox, ps, off)");
                    break;
            }
        }

        /// <summary>Holds a button of the plugged pad for the given frames (1: a press), then lets it go.</summary>
        public static void Press(GamepadButton button, int frames, TextWriter output)
        {
            if (Gamepad.current == null)
            {
                output.WriteLine("no pad plugged in: pad plug xbox|ps");
                return;
            }
            Gamepad.current.SetButton(button, true);
            Frames(Math.Max(1, frames));
            Gamepad.current?.SetButton(button, false);
        }

        /// <summary>Moves the plugged pad's left stick to (x, y) and leaves it there (`pad stick 0 0` lets it go).</summary>
        public static void Stick(Vector2 value, TextWriter output)
        {
            if (Gamepad.current == null)
            {
                output.WriteLine("no pad plugged in: pad plug xbox|ps");
                return;
            }
            Gamepad.current.SetLeftStick(value);
        }

        /// <summary>Sends an animation event: the named method to every script on the object, as Unity's animator would.</summary>
        public static void SendEvent(string objectName, string method, TextWriter output)
        {
            GameObject target = GameObject.Find(objectName);
            if (target == null)
            {
                output.WriteLine($"no active object named {objectName}");
                return;
            }
            target.SendMessage(method);
        }
    }
}
