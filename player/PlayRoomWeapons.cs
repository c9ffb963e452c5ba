// Scene 2, the weapons (issue "Weapons"): the character's weapon lists, the Baguette in hand, the item
// manager that drops and picks up weapons, and a pickup of each other weapon on the floor beside the
// start, so that every weapon can be equipped with the Use key.
using UnityEngine;

namespace Player
{
    public static partial class PlayRoom
    {
        /// <summary>The layer of the thrown cup and the coffee splash: they fly through the player.</summary>
        public const int ThrownLayer = 11;

        /// <summary>The weapon pickups laid out in the room, by weapon name ("Keyboard", ... "Crowbar").</summary>
        public static readonly string[] WeaponPickups = { "Keyboard", "Unbrella", "Mop", "Pan", "Pencill", "Crowbar", "Cup", "CoffeeCup" };

        static partial void BuildWeapons()
        {
            if (Character == null)
            {
                return;
            }
            var character = Character.GetComponent<SolratroCharacter>();
            // The inspector of the character names the weapon lists (main 0 Baguette .. 6 Crowbar; sub 0 CoffeeCup, 1 Cup).
            Scenes.Set(character, "weaponScriptableObject", new[] { Resources.Load<WeaponScriptableObject>("Scriptable/Weapon/WeaponSystem") });
            new GameObject("ItemManager").AddComponent<ItemManager>();
            Singleton<StrikeFXPoolSpawner>.Instance.Initialization();
            Physics2D.IgnoreLayerCollision(Character.layer, ThrownLayer);
            character.AddMainAttackEvent(0);

            Vector3 start = Character.transform.position;
            for (int i = 0; i < WeaponPickups.Length; i++)
            {
                GameObject pickup = Object.Instantiate(Resources.Load<GameObject>("Scriptable/Item/Weapon/Chapter_1/" + WeaponPickups[i] + "Item"),
                    new Vector3(start.x + 3f * (i + 1), start.y, 0f), Quaternion.identity);
                pickup.name = WeaponPickups[i] + "Item";
                pickup.transform.Find("ItemTrigger").GetComponent<ItemScript>().TriggerEnableSet();
            }
        }
    }
}
