// The player program's commands: key NAME [FRAMES], hold NAME, release NAME, wait FRAMES, event OBJECT
// METHOD, screen, quit.
using System;
using System.IO;
using UnityEngine;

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
