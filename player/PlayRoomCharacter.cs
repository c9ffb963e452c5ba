// Scene 2: the room (floor, a wall to climb, a slope, a one-way platform, spikes), the
// player character wired as SolratroCharacter and its helpers read it, and the HUD. The character
// starts at x 0; the room's own things stand from x 26 to 58 (RoomLeft), between the weapon pickups and the story; the floor runs under the
// whole play room.
using Com.LuisPedroFonseca.ProCamera2D;
using SolratroAdventure;
using TMPro;
using UnityEngine;
using UnityEngine.Rendering.Universal;
using UnityEngine.UI;
using static Player.Scenes;
using CharacterController = SolratroAdventure.CharacterController;

namespace Player
{
    public static partial class PlayRoom
    {
        /// <summary>Layer of the level's solid ground and walls (ammo breaks on it; the ground checks and wall rays use it).</summary>
        public const int GroundLayer = 3;

        /// <summary>Layer of one-way platforms (Character.PlatformCheck).</summary>
        public const int PlatformLayer = 7;

        /// <summary>Layer of the player character and its children.</summary>
        public const int PlayerLayer = 12;

        /// <summary>Left end of the room's stretch (climbing wall, platform, slope, spikes).</summary>
        public const float RoomLeft = 26f;

        /// <summary>What the character stands on: ground, the bull's ground panels (layer 6) and platforms.</summary>
        public const int GroundMask = (1 << GroundLayer) | (1 << 6) | (1 << PlatformLayer);

        /// <summary>Inactive holder of the prefabs built in code (sounds); Instantiate copies them out.</summary>
        static GameObject roomPrefabs;

        static partial void BuildRoom()
        {
            roomPrefabs = new GameObject("Prefabs");
            roomPrefabs.SetActive(false);
            RoomSolid("Floor", new Vector2(90f, -0.5f), new Vector2(240f, 1f), GroundLayer);
            RoomSolid("ClimbWall", new Vector2(RoomLeft + 2f, 8f), new Vector2(1f, 10f), GroundLayer);
            GameObject platform = RoomSolid("OneWayPlatform", new Vector2(RoomLeft + 10f, 2.5f), new Vector2(4f, 0.2f), PlatformLayer);
            platform.GetComponent<BoxCollider2D>().usedByEffector = true;
            platform.AddComponent<PlatformEffector2D>();
            // A hill: a slope up, a flat top, a slope down.
            RoomSolid("HillTop", new Vector2(RoomLeft + 20f, 0.5f), new Vector2(2f, 1f), GroundLayer);
            foreach (float side in new[] { -1f, 1f })
            {
                GameObject slope = RoomThing(side < 0f ? "SlopeUp" : "SlopeDown", null, new Vector3(RoomLeft + 20f + 3f * side, 0.5f, 0f));
                slope.layer = GroundLayer;
                slope.AddComponent<EdgeCollider2D>().points = new[] { new Vector2(-2f * side, 0.5f), new Vector2(2f * side, -0.5f) };
            }

            // Spikes: a level hazard that hits the player for 1 with a strike effect and hit-stop.
            GameObject spikes = RoomThing("Spikes", null, new Vector3(RoomLeft + 28.5f, 0.25f, 0f));
            spikes.AddComponent<ElementsSpikes>();
            var spikeWeapon = spikes.AddComponent<NormalWeaponScript>();
            Set(spikeWeapon, "hitEffects", new[] { Resources.Load<GameObject>("StrikeFX/StrikeFX1") });
            Set(spikeWeapon, "hitSound", new[] { RoomSound("SpikeHit") });
            spikes.AddComponent<BoxCollider2D>().size = new Vector2(3f, 0.5f);
            spikes.GetComponent<BoxCollider2D>().isTrigger = true;
            var spikeHit = spikes.AddComponent<HitScript>();
            spikeHit.targetScript = spikes;
            spikeHit.AttackTarget = EnemyHits;
            spikeHit.hitPauseTime = 6f;

            GameObject camera = RoomThing("Main Camera", null, new Vector3(0f, 3f, -10f));
            camera.tag = "MainCamera";
            camera.AddComponent<Camera>();
            camera.AddComponent<ProCamera2D>();
        }

        static partial void BuildCharacter()
        {
            GameObject go = RoomThing("Character", null, new Vector3(0f, 1.2f, 0f));
            go.tag = "Player";
            go.layer = PlayerLayer;
            Rigidbody2D body = go.AddComponent<Rigidbody2D>();
            body.gravityScale = 3f;
            var box = go.AddComponent<BoxCollider2D>();
            box.size = new Vector2(1f, 2.4f);
            // The wall-kick edge: crouching moves it and lowers its third point; it is no body part.
            var edge = go.AddComponent<EdgeCollider2D>();
            edge.points = new[] { new Vector2(-0.5f, 1f), new Vector2(0.5f, 1f), new Vector2(0.5f, -1f) };
            edge.enabled = false;

            // The hurt and stomp boxes stand on the Default layer: the enemies' layer ignores the body's.
            GameObject hurtBox = RoomThing("HurtBox", go, go.transform.position);
            hurtBox.layer = 0;
            var hurtCollider = hurtBox.AddComponent<BoxCollider2D>();
            hurtCollider.isTrigger = true;
            hurtCollider.offset = new Vector2(0.05f, -0.3f);
            hurtCollider.size = new Vector2(1.3f, 1.8f);
            var hurt = hurtBox.AddComponent<CharacterHurtScript>();

            var character = go.AddComponent<SolratroCharacter>();
            Set(hurt, "targetCharater", character);
            hurt.attackTarget = EnemyHits;
            Set(character, "groundLayer", (LayerMask)GroundMask);
            Set(character, "isCanClimbing", true);
            Set(character, "isCanCrouchMove", true);
            Set(character, "_isOpenRunMode", true);
            Set(character, "_isDoubleJumpMode", true);
            Set(character, "_healthPoint", 6);
            Set(character, "_maxHealthPoint", 6);
            Set(character, "jumpForce", 16f);
            Set(character, "hurtCollider2Ds", new Collider2D[] { hurtCollider });

            Set(character, "attackCollider2Ds", new Collider2D[0]);
            Set(character, "_hurtCharacterSound", new[] { RoomSound("PlayerHurt") });
            Set(character, "dashSoundEffectGroup", new[] { RoomSound("PlayerDash") });
            Set(character, "jumpSound", RoomSound("PlayerJump"));
            Set(character, "_isPlayJumpSound", true);
            character.WeaponState = new CharacterStates.MovementStates[2];
            var weapons = ScriptableObject.CreateInstance<WeaponScriptableObject>();
            weapons.name = "WeaponSystem";
            weapons.weaponScriptableObject = new GameObject[0];
            weapons.subWeaponScriptableObject = new GameObject[0];
            Set(character, "weaponScriptableObject", new[] { weapons });
            character.characterItemManager = go.AddComponent<CharacterItemManager>();
            Set(character.characterItemManager, "itemComponent", new System.Collections.Generic.List<Component>());
            foreach (string list in new[] { "attackItem_state", "attackItem_type", "attackItem_multiplication", "attackItem_addition", "defendItem_state", "defendItem_type", "defendItem_multiplication", "defendItem_addition", "normalItem" })
            {
                Set(character.characterItemManager, list, new System.Collections.Generic.List<BaseItem>());
            }

            // The character's items register with the item manager on Awake: the test item (its asset
            // adds 2 to attack; `event Character TestAddItem` puts it on the list once more) and the tea.
            var testItem = go.AddComponent<Item_TestItem>();
            testItem.itemScriptableObject = Resources.Load<ItemScriptableObject>("Scriptable/Item/TestItem");
            Set(character.characterItemManager, "_TestBaseItem", testItem);
            go.AddComponent<Item_DemoHoneyPomeloIcedTea>();

            var controller = go.AddComponent<CharacterController>();
            Set(controller, "character", character);
            // CharacterType is internal to the game: its member by name.
            var typeField = typeof(CharacterController).GetField("characterType", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
            typeField.SetValue(controller, System.Enum.Parse(typeField.FieldType, "Solratro"));
            controller.isCanMove = true;
            controller.isCanJump = true;
            controller.isCanCrouch = true;
            Set(go.AddComponent<CharacterOnLoadUIMode>(), "whichPlayer", WhichPlayer._1P);
            Set(go.AddComponent<PlayerManagerRegisterScript>(), "playerSelect", PlayerSelect._1P);
            go.AddComponent<CharacterRelifePositionOnLoadScene>();
            Set(go.AddComponent<CharacterDefeatMode>(), "proCamera2d", Object.FindObjectOfType<ProCamera2D>());
            Object.FindObjectOfType<ProCamera2D>().AddCameraTarget(go.transform);

            GameObject wallCheck = RoomThing("WallColliderCheck", go, go.transform.position);
            var wall = wallCheck.AddComponent<WallColliderCheck>();
            Set(wall, "boxCollider2D", box);
            Set(wall, "colliderLayer", (LayerMask)(1 << GroundLayer));
            Set(wall, "offsetY", 0.1f);
            Set(wall, "hightY", 2f);
            Set(wall, "_isCheckUpCollider", true);
            Set(wall, "character", character);
            wall.AirWallJumpMode = true;

            // At the feet, inside the body's box: it looks for ground ahead and measures the slope under it.
            GameObject slopeCheck = RoomThing("SlopeCheck", go, go.transform.position + new Vector3(0.3f, -0.9f, 0f));
            slopeCheck.AddComponent<CapsuleCollider2D>().size = new Vector2(0.4f, 0.6f);
            var slope = slopeCheck.AddComponent<SlopeCheck>();
            Set(slope, "slopCheckDistance", 0.5f);
            Set(slope, "layerMask", (LayerMask)GroundMask);
            Set(slope, "character", character);
            Set(character, "collider2Ds", new Collider2D[] { box, edge, slopeCheck.GetComponent<CapsuleCollider2D>() });

            // The stomp box: on while falling; an enemy's hurt box under it takes 1 and bounces the player.
            GameObject tread = RoomThing("JumpTread", go, go.transform.position);
            tread.tag = "JumpTread";
            tread.layer = 0;
            var treadBox = tread.AddComponent<BoxCollider2D>();
            treadBox.isTrigger = true;
            treadBox.size = new Vector2(1f, 2.4f);
            var treadWeapon = tread.AddComponent<JumpTreadWeaponScript>();
            Set(treadWeapon, "rigidbody2D", body);
            Set(treadWeapon, "character", character);
            Set(treadWeapon, "boxCollider2D", new[] { treadBox });
            Set(treadWeapon, "hitSound", new[] { RoomSound("JumpTreadHit") });
            var treadHit = tread.AddComponent<HitScript>();
            treadHit.targetScript = tread;
            treadHit.AttackTarget = PlayerHits;
            treadHit.AttackMode_JumpTread = true;

            BuildCharacterAnim(go, character);
            Character = go;
        }

        /// <summary>The child "CharacterAnim": the body animator and the ten part animators, played in step.</summary>
        static void BuildCharacterAnim(GameObject go, SolratroCharacter character)
        {
            GameObject anim = RoomThing("CharacterAnim", go, go.transform.position);
            var controller = new RuntimeAnimatorController { name = "Solratro" };
            Set(controller, "states", new[] { "Idle", "ClimbPre", "StandGetItem", "CrouchGetItem" });
            Set(controller, "lengths", new[] { 1f, 0.3f, 0.5f, 0.5f });
            Animator baseAnimator = anim.AddComponent<Animator>();
            baseAnimator.runtimeAnimatorController = controller;
            var script = anim.AddComponent<SolratroCharacterAnimationScript>();
            Set(script, "baseAnimator", baseAnimator);
            Set(script, "character", character);
            GameObject parts = RoomThing("Parts", anim, anim.transform.position);
            foreach (string part in new[] { "head", "chest", "legs", "feet", "face", "neck", "backA", "backB", "emote", "tailAnimator" })
            {
                Set(script, part, RoomThing(part, parts, parts.transform.position).AddComponent<Animator>());
            }
            var fixer = anim.AddComponent<SolratroAnimatiorGetItemFixed>();
            Set(fixer, "character", character);
            Set(fixer, "animator", baseAnimator);
            Set(anim.AddComponent<CharacterAnimationRecover>(), "character", character);
        }

        static partial void BuildHud()
        {
            GameObject canvas = UI("Canvas", null, new Vector3(480f, 270f, 0f));
            GameObject info = UI("Information_UI_Canvas", canvas, canvas.transform.position);

            GameObject basic = UI("UIBasic", info, new Vector3(60f, 480f, 0f));
            var basicScript = basic.AddComponent<UIBasicScript>();
            GameObject head = UI("HeadImage", basic, basic.transform.position);
            head.AddComponent<Image>();
            head.AddComponent<Animator>();
            Set(basicScript, "image", head.GetComponent<Image>());
            Set(basicScript, "_information_Canvas", info);

            GameObject mode1 = UI("Mode1", info, new Vector3(260f, 500f, 0f));
            var hp = mode1.AddComponent<UI_Mode1Script>();
            Set(hp, "_healthImage", UI("HealthImage", mode1, new Vector3(120f, 500f, 0f)).AddComponent<Animator>());
            Set(hp, "_image_Background", UI("HP_Background", mode1, mode1.transform.position).AddComponent<Image>());
            Set(hp, "_image_HPBar", UI("HP_Bar", mode1, mode1.transform.position).AddComponent<Image>());
            Set(hp, "_image_Border", UI("HP_Border", mode1, mode1.transform.position).AddComponent<Image>());
            GameObject borderRight = UI("HP_BorderRight", mode1, mode1.transform.position);
            borderRight.AddComponent<Image>();
            Set(hp, "_image_BorderRight", borderRight.GetComponent<Image>());

            GameObject group = UI("WeaponGroup", info, new Vector3(80f, 80f, 0f));
            var weapons = group.AddComponent<UI_WeaponGroupScript>();
            weapons.mainWeaponName = weapons.subWeaponName = "";
            weapons.mainWeaponObject = HudWeaponSlot("MainWeapon", group, new Vector3(80f, 80f, 0f), 4, out weapons.mainWeaponImage, out weapons._mainWeaponBar, out weapons._mainWeaponNumber);
            weapons.subWeaponObject = HudWeaponSlot("SubWeapon", group, new Vector3(180f, 80f, 0f), 3, out weapons.subWeaponImage, out weapons._subWeaponBar, out weapons._subWeaponNumber);
            GameObject infinity = UI("PositiveInfinity", weapons.mainWeaponObject, new Vector3(80f, 50f, 0f));
            infinity.AddComponent<Image>().sprite = Blank("UI_PositiveInfinity");
            infinity.GetComponent<Image>().enabled = false;
            Set(weapons, "_positiveInfinity", infinity.GetComponent<Image>());
            Set(weapons, "NumberScriptableObject", new[]
            {
                Resources.Load<UI_WeaponNumberScriptableObject>("Scriptable/UI/WeaponNumber/WeaponNumberWhite"),
                Resources.Load<UI_WeaponNumberScriptableObject>("Scriptable/UI/WeaponNumber/WeaponNumberRed"),
            });

            GameObject keys = UI("TestDemo1", info, new Vector3(700f, 500f, 0f));
            var demo = keys.AddComponent<UI_TestDemo1Script>();
            for (int i = 1; i <= 6; i++)
            {
                GameObject key = UI("Key" + i, keys, keys.transform.position + new Vector3(30f * i, 0f, 0f));
                key.AddComponent<Image>().sprite = Blank("UI_Key" + i);
                key.SetActive(false);
                Set(demo, "_imageKey" + i, key.GetComponent<Image>());
            }

            // The counters read the item system, which takes its item data in its own Start: it starts first.
            _ = Singleton<ItemActionGroupSystem>.Instance;
            GameObject counters = UI("CoinAndTea", info, new Vector3(860f, 440f, 0f));
            var coinAndTea = counters.AddComponent<UI_TestDemoCoinAndTeaScript>();
            Set(coinAndTea, "teaUI", UI("Tea", counters, new Vector3(860f, 440f, 0f)).AddComponent<TextMeshProUGUI>());
            Set(coinAndTea, "coinUI", UI("Coin", counters, new Vector3(860f, 410f, 0f)).AddComponent<TextMeshProUGUI>());
        }

        /// <summary>A weapon slot of the HUD (hidden until a weapon shows its icon): icon, durability bar, digits.</summary>
        static GameObject HudWeaponSlot(string name, GameObject parent, Vector3 position, int digits, out Image icon, out Image bar, out Image[] numbers)
        {
            GameObject slot = UI(name, parent, position);
            icon = UI("Image", slot, position).AddComponent<Image>();
            bar = UI("Bar", slot, position + new Vector3(0f, -30f, 0f)).AddComponent<Image>();
            numbers = new Image[digits];
            for (int i = 0; i < digits; i++)
            {
                numbers[i] = UI("Number" + i, slot, position + new Vector3(-20f + 14f * i, -50f, 0f)).AddComponent<Image>();
            }
            slot.SetActive(false);
            return slot;
        }

        /// <summary>A solid box of the level on a layer.</summary>
        static GameObject RoomSolid(string name, Vector2 center, Vector2 size, int layer)
        {
            GameObject go = RoomThing(name, null, center);
            go.layer = layer;
            go.AddComponent<BoxCollider2D>().size = size;
            return go;
        }

        /// <summary>A sound effect prefab (an AudioSource with a placeholder clip) for SoundEffectManager.</summary>
        static GameObject RoomSound(string name)
        {
            GameObject go = RoomThing(name, roomPrefabs, Vector3.zero);
            AudioSource source = go.AddComponent<AudioSource>();
            source.clip = AudioClip.Create(name, 500, 1, 1000, false);
            source.playOnAwake = false;
            return go;
        }

        static GameObject RoomThing(string name, GameObject parent, Vector3 position)
        {
            var go = new GameObject(name);
            if (parent != null)
            {
                go.transform.SetParent(parent.transform);
                go.layer = parent.layer;
            }
            go.transform.position = position;
            return go;
        }
    }
}
