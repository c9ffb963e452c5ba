// Scene 2: the item system with its pickups (honey pomelo tea, key cards, coins), the
// interactables (switch, TestDemo1 door and transfer point, reset, checkpoint), the D_1 restore,
// music and sound, and one of each level helper. They stand in their own stretch left of the room,
// each interactable with its key icon and action icon group.
using System.Collections.Generic;
using Com.LuisPedroFonseca.ProCamera2D;
using UnityEngine;

namespace Player
{
    public static partial class PlayRoom
    {
        /// <summary>Right end of the items' stretch, left of the room, on the floor at y 0 (leftwards: pickups, interactables, helpers).</summary>
        public const float ItemsRight = -3f;

        static partial void BuildItems()
        {
            Singleton<ItemActionGroupSystem>.Instance.TestMode = true;
            var sprites = Resources.Load<ItemSpriteScriptableObject>("Scriptable/Item/ItemSpriteScriptableObject/ItemSprite");
            new GameObject("ItemSpriteScriptableObjectManager").AddComponent<ItemSpriteScriptableObjectManager>().ItemSpriteScriptable = sprites;
            _ = Singleton<ItemFloatIcon>.Instance;
            _ = Singleton<SoundEffectManager>.Instance;
            GameObject camera = ItemsCamera();
            GameObject fade = Scenes.UI("Fade", Scenes.UI("FadeCanvas", null, new Vector3(480f, 270f, 0f)), new Vector3(480f, 270f, 0f));
            var fadeImage = fade.AddComponent<UnityEngine.UI.Image>();
            fadeImage.sprite = Scenes.Blank("Fade");
            fadeImage.color = new Color(0f, 0f, 0f, 0f);
            Scenes.Set(fade.AddComponent<SolratroToolsFade>(), "_fadeImage", fadeImage);

            GameObject floor = Thing("ItemsFloor", null, new Vector3(ItemsRight - 60f, -0.5f, 0f));
            floor.layer = GroundLayer;
            floor.AddComponent<BoxCollider2D>().size = new Vector2(100f, 1f);

            // Pickups: three teas, the six key cards, coins (the second swings left and right).
            for (int i = 1; i <= 3; i++)
            {
                Pickup("Tea" + i, "D_001", "蜂蜜柚子茶" + i + "号", ItemsRight - 2f * i, sprites);
            }
            string[] cards = { "红", "橙", "黄", "绿", "青", "蓝" };
            for (int i = 0; i < cards.Length; i++)
            {
                Pickup("KeyCard" + (i + 1), "D_00" + (i + 2), "测试" + cards[i] + "色门禁卡" + (i + 1) + "号", ItemsRight - 9f - 2f * i, sprites);
            }
            for (int i = 0; i < 2; i++)
            {
                Pickup("Coin" + i, "D_008", "测试场地金币" + i + "号", ItemsRight - 22f - 2f * i, sprites);
            }
            GameObject swingCoin = GameObject.Find("Coin1");
            Rigidbody2D coinBody = swingCoin.AddComponent<Rigidbody2D>();
            coinBody.gravityScale = 0f;
            BoxCollider2D coinBox = swingCoin.AddComponent<BoxCollider2D>();
            coinBox.size = new Vector2(0.5f, 0.5f);
            foreach (Collider2D part in Character.GetComponentsInChildren<Collider2D>())
            {
                Physics2D.IgnoreCollision(coinBox, part);
            }
            swingCoin.transform.position += new Vector3(0f, 0.2f, 0f);
            swingCoin.transform.Find("Sprite").gameObject.AddComponent<Animator>();
            swingCoin.transform.Find("Sprite").gameObject.AddComponent<ItemFloatLeftRightScript>();

            // The switch: Use turns its lamp on and off; its key icon bobs with ItemFloatIcon.
            GameObject lamp = Thing("SwitchLamp", null, new Vector3(ItemsRight - 28f, 3f, 0f));
            lamp.AddComponent<SpriteRenderer>().sprite = Scenes.Blank("Lamp");
            lamp.SetActive(false);
            EventTriggerScript lever = Interactable<EventTriggerScript>("Switch", ItemsRight - 28f, IconcType.Off);
            ActionIconcTypeScript leverIcons = lever.transform.parent.Find("IconGroup").GetComponent<ActionIconcTypeScript>();
            lever.AddFunction = () =>
            {
                lamp.SetActive(!lamp.activeSelf);
                leverIcons.IconType = lamp.activeSelf ? IconcType.On : IconcType.Off;
                leverIcons.SwitchIcon();
            };
            GameObject leverKey = lever.transform.parent.Find("KeyIcon").gameObject;
            IconFloatScript bob = leverKey.AddComponent<IconFloatScript>();
            Scenes.Set(bob, "selfPosition", lever.transform.parent);
            Scenes.Set(bob, "offsetY", 1.5f);

            // The TestDemo1 door: the red card opens its laser and shows the transfer point beyond,
            // which fades, moves the player to the second room, switches the music and auto-saves.
            GameObject laser = Thing("DoorLazer", null, new Vector3(ItemsRight - 33f, 1f, 0f));
            laser.AddComponent<Animator>().Play("DoorLazerShow");
            var door = Interactable<TestDemo1_1EventTriggerScript>("TestDemo1Door", ItemsRight - 32f, IconcType.Enter);
            Scenes.Set(door, "targetlazer", laser.GetComponent<Animator>());
            Scenes.Set(door, "_index", 1);

            GameObject roomB = Thing("RoomB", null, new Vector3(ItemsRight - 85f, 0f, 0f));
            roomB.SetActive(false);
            GameObject cameraArea = Thing("TransferCameraArea", null, new Vector3(ItemsRight - 85f, 4f, 0f));
            cameraArea.transform.localScale = new Vector3(20f, 12f, 1f);
            ProCamera2DTriggerBoundaries areaB = cameraArea.AddComponent<ProCamera2DTriggerBoundaries>();
            areaB.ProCamera2D = camera.GetComponent<ProCamera2D>();
            areaB.TopBoundary = 10f;
            areaB.BottomBoundary = -2f;
            areaB.LeftBoundary = ItemsRight - 95f;
            areaB.RightBoundary = ItemsRight - 75f;
            cameraArea.SetActive(false);
            TransferPoint transfer = Interactable<TransferPoint>("TransferPoint", ItemsRight - 36f, IconcType.Enter);
            Scenes.Set(transfer, "targetPosition", new Vector2(ItemsRight - 85f, 1f));
            Scenes.Set(transfer, "_cameraMoveObj", cameraArea);
            Scenes.Set(transfer, "_needOpenPrefab", new[] { roomB });
            Scenes.Set(transfer, "_needClosePrefab", new GameObject[0]);
            Scenes.Set(transfer, "_enterSound", Resources.Load<GameObject>("Sound/TransferEnter"));
            Scenes.Set(transfer, "_AutoSaveMode", true);
            Scenes.Set(transfer, "_autoSaveName", "D_2_TransferPoint");
            Scenes.Set(transfer, "_switchDefaultBackgroundMusicIndex", 1);
            transfer.transform.parent.gameObject.SetActive(false);
            Scenes.Set(door, "transPoint", transfer.transform.parent.gameObject);

            // The checkpoint with its camera area (shown by TriggerBoundariesManager after 0.75 s).
            CheckPointEventTriggerScript checkPoint = Interactable<CheckPointEventTriggerScript>("CheckPoint", ItemsRight - 40f, IconcType.Save);
            checkPoint.checkPointID = "D_1_CheckPoint";
            checkPoint.setCameraArea = true;
            checkPoint.targetCameraArea = new Vector4(12f, -2f, ItemsRight - 60f, ItemsRight);
            GameObject boundaries = Thing("TriggerBoundaries", null, Vector3.zero);
            GameObject triggerArea = Thing("TriggerArea", boundaries, Vector3.zero);
            triggerArea.SetActive(false);
            GameObject areaA = Thing("CheckPointCameraArea", triggerArea, new Vector3(ItemsRight - 30f, 5f, 0f));
            areaA.transform.localScale = new Vector3(60f, 14f, 1f);
            ProCamera2DTriggerBoundaries area = areaA.AddComponent<ProCamera2DTriggerBoundaries>();
            area.ProCamera2D = camera.GetComponent<ProCamera2D>();
            area.TopBoundary = checkPoint.targetCameraArea.x;
            area.BottomBoundary = checkPoint.targetCameraArea.y;
            area.LeftBoundary = checkPoint.targetCameraArea.z;
            area.RightBoundary = checkPoint.targetCameraArea.w;
            boundaries.AddComponent<TriggerBoundariesManager>();

            // The reset of the test ground.
            Interactable<TestDemo1_RecoverAllTarEventTriggerScript>("ResetSwitch", ItemsRight - 44f, IconcType.On);

            // The D_1 restore: the three room doors and the camera.
            var doors = new GameObject[3];
            for (int i = 0; i < doors.Length; i++)
            {
                doors[i] = Thing("RoomDoor" + (i + 1), null, new Vector3(ItemsRight - 48f - 2f * i, 1f, 0f));
                doors[i].AddComponent<SpriteRenderer>().sprite = Scenes.Blank("RoomDoor");
            }
            var restore = new GameObject("InitializationScenes_D_1").AddComponent<InitializationScenes_D_1_LoadScript>();
            restore.doors = doors;
            restore.targetCamera = camera;

            BuildMusic();
            BuildLevelHelpers();
        }

        /// <summary>The ProCamera2D camera of the room (made here if the room has none) with numeric boundaries.</summary>
        static GameObject ItemsCamera()
        {
            ProCamera2D proCamera = Object.FindObjectOfType<ProCamera2D>();
            if (proCamera == null)
            {
                GameObject made = new GameObject("Main Camera");
                made.tag = "MainCamera";
                made.AddComponent<Camera>();
                proCamera = made.AddComponent<ProCamera2D>();
            }
            if (proCamera.GetComponent<ProCamera2DNumericBoundaries>() == null)
            {
                proCamera.gameObject.AddComponent<ProCamera2DNumericBoundaries>();
            }
            return proCamera.gameObject;
        }

        /// <summary>Background music: track 0 loops, track 1 is an intro that hands over to its loop; beside them
        /// a background sound and a music effect.</summary>
        static void BuildMusic()
        {
            GameObject music = Thing("BackgroundMusicManager", null, Vector3.zero);
            AudioSource room = Source("BGM_Room", music, 60f, true, SoundMode.BGM);
            AudioSource intro = Source("BGM_Intro", music, 1f, false, SoundMode.BGM);
            AudioSource loop = Source("BGM_Loop", music, 30f, true, SoundMode.BGM);
            Source("BGS_Room", music, 60f, true, SoundMode.BG);
            Source("ME_Room", music, 3f, false, SoundMode.ME);
            Scenes.Set(intro.GetComponent<SolratroSoundVolumeSystem>(), "_isPreMode", true);
            Scenes.Set(intro.GetComponent<SolratroSoundVolumeSystem>(), "_nextAudioSource", loop);
            BackgroundMusicManager manager = music.AddComponent<BackgroundMusicManager>();
            Scenes.Set(manager, "defaultBGM", new[] { room.gameObject, intro.gameObject });
        }

        /// <summary>One of each level helper, in the items' stretch of the room.</summary>
        static void BuildLevelHelpers()
        {
            float x = ItemsRight - 97f;

            // At the left end, past the second room: a platform that dips under a lander and carries
            // it, and a panel that carries layer 6, with a crate falling on each (a step up for the player).
            GameObject dipRoot = Thing("DipPlatformRoot", null, new Vector3(x, 2f, 0f));
            GameObject dip = Thing("DipPlatform", dipRoot, new Vector3(x, 2f, 0f));
            dip.layer = GroundLayer;
            dip.AddComponent<BoxCollider2D>().size = new Vector2(3f, 0.5f);
            Scenes.Set(dip.AddComponent<PlatformAdditionalEffectScript>(), "panlePosition", dip.transform);
            GameObject panelRoot = Thing("BullPlatform", null, new Vector3(x + 5f, 2f, 0f));
            GameObject panel = Thing("GroundPanel", panelRoot, new Vector3(x + 5f, 2f, 0f));
            panel.layer = GroundLayer;
            panel.AddComponent<BoxCollider2D>().size = new Vector2(3f, 0.5f);
            panel.AddComponent<BullGroundPanleScript>();
            Crate("Crate", dip.transform.position + new Vector3(0f, 2f, 0f), 0);
            Crate("BullCrate", panel.transform.position + new Vector3(0f, 2f, 0f), 6);

            // An object that appears after a second.
            GameObject delayed = Thing("DelayedObject", null, new Vector3(x, 5f, 0f));
            delayed.AddComponent<SpriteRenderer>().sprite = Scenes.Blank("DelayedObject");
            delayed.SetActive(false);
            var delay = new GameObject("DelayActive").AddComponent<DelayActiveObject>();
            delay.targetGameObject = delayed;
            delay.delayTime = 1f;

            // A sign that bobs, the searchlight, a lamp that starts at a random frame.
            GameObject sign = Thing("FloatSign", null, new Vector3(x + 2f, 4f, 0f));
            ObjectFloatMoveScript floatSign = sign.AddComponent<ObjectFloatMoveScript>();
            Scenes.Set(floatSign, "stopTime", 0.25f);
            GameObject searchlight = Thing("Searchlight", null, new Vector3(x + 4f, 6f, 0f));
            searchlight.AddComponent<Animator>();
            Scenes.Set(searchlight.AddComponent<Prologue_BGSpot_Light_Script>(), "randomRange", new Vector2(0f, 1f));
            GameObject flicker = Thing("FlickerLamp", null, new Vector3(x + 6f, 6f, 0f));
            var controller = new RuntimeAnimatorController { name = "FlickerLamp" };
            Scenes.Set(controller, "states", new[] { "Flicker" });
            Scenes.Set(controller, "lengths", new[] { 2f });
            flicker.AddComponent<Animator>().runtimeAnimatorController = controller;
            flicker.AddComponent<AnimatorRandomFramesPlay>();

            // Footstep and eating sounds, sent as animation events; the screenshot on LeftShift+G.
            GameObject steps = Thing("FootStepSound", null, new Vector3(x, 0f, 0f));
            var walk = ScriptableObject.CreateInstance<FootStepSoundScriptableObject>();
            walk.stepSoundGround = new[] { Resources.Load<GameObject>("Sound/FootStep") };
            steps.AddComponent<SpriteRenderer>();
            Scenes.Set(steps.AddComponent<FootStepSoundScript>(), "stepSoundGround", new List<FootStepSoundScriptableObject> { walk, walk });
            GameObject eating = Thing("EatingSound", null, new Vector3(x, 0f, 0f));
            SolratroAnimatiorEatingSoundScript eat = eating.AddComponent<SolratroAnimatiorEatingSoundScript>();
            Scenes.Set(eat, "soundObject", Resources.Load<GameObject>("Sound/Eating"));
            Scenes.Set(eat, "eatFinishSoundObject", Resources.Load<GameObject>("Sound/EatFinish"));
            new GameObject("ScreenShot").AddComponent<ScreenShotScript>();

            // The ProtoShape 2D demo controller on its own long ground under the room (it walks with
            // the player's keys, and only a fall below y -80 moves the camera), and a shadow that keeps
            // its facing.
            GameObject ps2dGround = Thing("PS2DGround", null, new Vector3(x, -40.5f, 0f));
            ps2dGround.layer = GroundLayer;
            ps2dGround.AddComponent<BoxCollider2D>().size = new Vector2(1000f, 1f);
            GameObject ps2d = Thing("PS2DPlayer", null, new Vector3(x, -39.5f, 0f));
            ps2d.AddComponent<Rigidbody2D>();
            ps2d.AddComponent<BoxCollider2D>();
            ps2d.AddComponent<PS2DPlayerScript>();
            GameObject shadow = Thing("PS2DShadow", null, new Vector3(x, -40f, 0f));
            Scenes.Set(shadow.AddComponent<KeepSameScaleScript>(), "targetObject", ps2d);
        }

        /// <summary>A box that falls (a Rigidbody2D with a BoxCollider2D) on a layer.</summary>
        static void Crate(string name, Vector3 position, int layer)
        {
            GameObject crate = Thing(name, null, position);
            crate.layer = layer;
            crate.AddComponent<Rigidbody2D>();
            crate.AddComponent<BoxCollider2D>();
            crate.AddComponent<SpriteRenderer>().sprite = Scenes.Blank(name);
        }

        /// <summary>
        /// An item pickup: the root, the bobbing "Sprite" (its item sprite) with its "FloatAnchor",
        /// the "ItemTrigger" (ItemScript), the "KeyIcon" and the "IconGroup".
        /// </summary>
        static void Pickup(string name, string itemID, string saveKey, float x, ItemSpriteScriptableObject sprites)
        {
            GameObject root = Thing(name, null, new Vector3(x, 0.5f, 0f));
            GameObject sprite = Thing("Sprite", root, root.transform.position);
            sprite.AddComponent<SpriteRenderer>().sprite = sprites.item_Sprite[sprites.item_ID.IndexOf(itemID)];
            GameObject anchor = Thing("FloatAnchor", root, root.transform.position);
            ObjectFloatMoveScript bob = sprite.AddComponent<ObjectFloatMoveScript>();
            Scenes.Set(bob, "isItem", true);
            Scenes.Set(bob, "targetFloatObject", anchor);
            ItemScript item = Interactable<ItemScript>(root, IconcType.GetItem);
            Scenes.Set(item, "_itemID", itemID);
            Scenes.Set(item, "_itemSaveKey", saveKey);
        }

        /// <summary>An interactable at x on the floor: a root with the trigger, key icon and icon group.</summary>
        static T Interactable<T>(string name, float x, IconcType icon) where T : ItemScript
            => Interactable<T>(Thing(name, null, new Vector3(x, 1f, 0f)), icon);

        static T Interactable<T>(GameObject root, IconcType icon) where T : ItemScript
        {
            GameObject trigger = Thing(typeof(T) == typeof(ItemScript) ? "ItemTrigger" : "Trigger", root, root.transform.position);
            BoxCollider2D box = trigger.AddComponent<BoxCollider2D>();
            box.isTrigger = true;
            box.size = new Vector2(1.5f, 2f);
            GameObject key = Thing("KeyIcon", root, root.transform.position + new Vector3(0f, 1.5f, 0f));
            key.AddComponent<SpriteRenderer>().sprite = Scenes.Blank("Key_Use");
            // The bound Use key's art (from the key icon table) after a key, the pad's after a pad button.
            var keyIcon = key.AddComponent<SolratroKeyCodeIconForScenes>();
            keyIcon.iconMode = IconMode.Sprite;
            Scenes.Set(keyIcon, "_iconSO", Resources.Load<InputIconSO>("NewSettingWin/KeyIcon"));
            Scenes.Set(keyIcon, "_solratroIconMode", SolratroIconMode.UseKey);
            Scenes.Set(keyIcon, "sprite", new[] { Scenes.Blank("Key_Use"), Scenes.Blank("Pad_Use") });
            key.SetActive(false);
            GameObject group = Thing("IconGroup", root, root.transform.position + new Vector3(0f, 2.5f, 0f));
            ActionIconcTypeScript icons = group.AddComponent<ActionIconcTypeScript>();
            Scenes.Set(icons, "_iconAnimator", group.AddComponent<Animator>());
            icons.IconType = icon;
            T item = trigger.AddComponent<T>();
            Scenes.Set(item, "_itemTakeKeyIcon", key);
            Scenes.Set(item, "actionIconcTypeScript", icons);
            return item;
        }

        /// <summary>An audio source with its volume system.</summary>
        static AudioSource Source(string name, GameObject parent, float length, bool loop, SoundMode mode)
        {
            GameObject go = Thing(name, parent, parent.transform.position);
            AudioSource source = go.AddComponent<AudioSource>();
            source.clip = AudioClip.Create(name, (int)(length * 1000), 1, 1000, false);
            source.loop = loop;
            source.playOnAwake = false;
            Scenes.Set(go.AddComponent<SolratroSoundVolumeSystem>(), "soundMode", mode);
            return source;
        }

        static GameObject Thing(string name, GameObject parent, Vector3 position)
        {
            var go = new GameObject(name);
            if (parent != null)
            {
                go.transform.SetParent(parent.transform);
            }
            go.transform.position = position;
            return go;
        }
    }
}
