// The stand-in of Unity's player: registers the scenes by build index, starts at build index 0 (or
// --scene N), runs the frame loop at 60 frames a second of game time and reads commands from
// standard input, one a line.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Player
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            int scene = 0;
            float seconds = 5f;
            string data = Path.Combine(Directory.GetCurrentDirectory(), "SaveData");
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                switch (args[i])
                {
                    case "--scene":
                        scene = int.Parse(args[i + 1]);
                        break;
                    case "--data":
                        data = Path.GetFullPath(args[i + 1]);
                        break;
                    case "--seconds":
                        seconds = float.Parse(args[i + 1], System.Globalization.CultureInfo.InvariantCulture);
                        break;
                    default:
                        Console.Error.WriteLine($"unknown option {args[i]}");
                        return 2;
                }
            }
            Console.OutputEncoding = System.Text.Encoding.UTF8;
            Game.Start(data, scene);
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                if (!Commands.Run(line.Trim(), Console.Out))
                {
                    return 0;
                }
            }
            Engine.Run(seconds);
            return 0;
        }
    }

    /// <summary>Starts the game as the player does: a fresh engine, the scenes by build index, persistentDataPath.</summary>
    public static class Game
    {
        public static void Start(string dataPath, int scene)
        {
            Engine.Reset();
            Directory.CreateDirectory(dataPath);
            Application.persistentDataPath = dataPath;
            Scenes.Register();
            SceneManager.LoadNow(scene);
        }
    }
}
