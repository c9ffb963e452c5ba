// Scene 2, the weapons: the character's weapon lists, the Baguette in hand, the item
// manager that drops and picks up weapons, a pickup of each other weapon on the floor right of the
// start, so that every weapon can be equipped with the Use key, a training dummy to hit, and between the
// story triggers and the enemies a wall that stands while no main weapon is held (WeaponCheckCollider).
using SolratroAdventure;
using UnityEngine;
using static Player.Scenes;

namespace Player
{
    public static partial class PlayRoom
    {
        /// <summary>The layer of the thrown cup and the coffee drops: they fly through the player's body and hurt box.</summary>
        public const int ThrownLayer = 11;

        /// <summary>A pig's body without its brain, 2 units right of the start: what the weapons hit (its HP shows on screen).</summary>
        public static GameObject Dummy { get; private set; }

        /// <summary>The weapon pickups laid out in the room, by weapon name ("Keyboard", ... "Crowbar").</summary>
        public static readonly string[] WeaponPickups = { "Keyboard", "Unbrella", "Mop", "Pan", "Pencill", "Crowbar", "Cup", "CoffeeCup" };

        /// <summary>Where the weapon wall stands; its trigger reaches 3.5 units left of it.</summary>
        public const float WeaponWallX = 91f;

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
            Physics2D.IgnoreLayerCollision(character.hurtCollider2Ds[0].gameObject.layer, ThrownLayer);
            character.AddMainAttackEvent(0);

            Vector3 start = Character.transform.position;
            for (int i = 0; i < WeaponPickups.Length; i++)
            {
                GameObject pickup = Object.Instantiate(Resources.Load<GameObject>("Scriptable/Item/Weapon/Chapter_1/" + WeaponPickups[i] + "Item"),
                    new Vector3(start.x + 3f * (i + 1), start.y, 0f), Quaternion.identity);
                pickup.name = WeaponPickups[i] + "Item";
                pickup.transform.Find("ItemTrigger").GetComponent<ItemScript>().TriggerEnableSet();
            }
            Dummy = BuildDummy(new Vector3(start.x + 2f, start.y, 0f));

            GameObject wall = RoomSolid("WeaponWall", new Vector2(WeaponWallX, 6f), new Vector2(1f, 12f), GroundLayer);
            GameObject check = RoomThing("WeaponCheck", null, new Vector3(WeaponWallX - 1.5f, 2f, 0f));
            var trigger = check.AddComponent<BoxCollider2D>();
            trigger.isTrigger = true;
            trigger.size = new Vector2(4f, 4f);
            Set(check.AddComponent<WeaponCheckCollider>(), "_wall", wall);
        }

        private static GameObject BuildDummy(Vector3 position)
        {
            var go = new GameObject("TrainingDummy") { layer = EnemyLayer };
            go.transform.position = position;
            Physics2D.IgnoreLayerCollision(EnemyLayer, Character.layer);
            go.AddComponent<Rigidbody2D>().gravityScale = 3f;
            var box = go.AddComponent<BoxCollider2D>();
            box.size = new Vector2(1f, 2.4f);
            var hurtBox = new GameObject("HurtBox") { layer = EnemyHurtLayer };
            hurtBox.transform.SetParent(go.transform, false);
            var hurtCollider = hurtBox.AddComponent<BoxCollider2D>();
            hurtCollider.isTrigger = true;
            hurtCollider.size = new Vector2(1.2f, 2.4f);
            var hurt = hurtBox.AddComponent<CharacterHurtScript>();
            var dummy = go.AddComponent<ZombieCoworkerPig>();
            Set(hurt, "targetCharater", dummy);
            hurt.attackTarget = PlayerHits;
            Set(dummy, "groundLayer", (LayerMask)(1 << GroundLayer));
            Set(dummy, "_healthPoint", 200);
            Set(dummy, "_maxHealthPoint", 200);
            dummy.damageCountMode = DamageCountMode.Precision;
            dummy.hurtCollider2Ds = new Collider2D[] { hurtCollider };
            Set(dummy, "collider2Ds", new Collider2D[] { box });
            Set(dummy, "attackCollider2Ds", new Collider2D[0]);
            return go;
        }
    }
}
