// Build index 2, the play room: the player character and the room, then
// the weapons, the enemies, the dialogue and the items and interactables, each in its own file.
using UnityEngine;

namespace Player
{
    public static partial class PlayRoom
    {
        /// <summary>The player character of the room being built (tag "Player", name "Character").</summary>
        public static GameObject Character { get; private set; }

        public static void Build()
        {
            new GameObject("InitializationScenes").AddComponent<InitializationScenesScript>();
            BuildRoom();
            BuildCharacter();
            BuildHud();
            BuildWeapons();
            BuildEnemies();
            BuildStory();
            BuildItems();
            BuildMenus();
        }

        static partial void BuildRoom();

        static partial void BuildCharacter();

        static partial void BuildHud();

        static partial void BuildWeapons();

        static partial void BuildEnemies();

        static partial void BuildStory();

        static partial void BuildItems();

        static partial void BuildMenus();
    }
}
