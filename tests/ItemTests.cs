// Items and pickups, interactables, the D_1 restore, level helpers,
// music and sound, through scene 2 as the player program builds it.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Com.LuisPedroFonseca.ProCamera2D;
using Player;
using SolratroAdventure;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Each test calls Start(2) itself, some after setting PlayerPrefs so that the load reads them.
    /// </summary>
    public class ItemTests : GameTest
    {
        private static AudioSource Audio(string name) => GameObject.Find(name).GetComponent<AudioSource>();

        private static Character Me => PlayRoom.Character.GetComponent<Character>();

        private static ItemActionGroupSystem Items => Singleton<ItemActionGroupSystem>.Instance;

        [Fact]
        public void PickedUpItemsCountAndStayTakenAfterAReload()
        {
            Start(2);
            Frames(30);
            int maxHp = Me.MaxHealthPoint;
            // Standing at a pickup shows its key icon.
            GameObject key = StandAt("Tea1").transform.Find("KeyIcon").gameObject;
            Assert.True(key.activeSelf);
            foreach (string pickup in new[] { "Tea1", "Tea2", "Tea3", "KeyCard1", "Coin0" })
            {
                Use(pickup);
                Assert.Null(GameObject.Find(pickup));
            }

            // Three teas give D_001 a count of 3, and D_003 stays at 0.
            Assert.Equal(new[] { 3, 1, 0, 1 }, new[] { "D_001", "D_002", "D_003", "D_008" }.Select(Items.SelectDataForIDGetValue));
            // The third tea raised max HP by 1.
            Assert.Equal(maxHp + 1, Me.MaxHealthPoint);
            // Each taken pickup's own PlayerPrefs key holds its item ID. On reload these keep
            // taken pickups out of the scene.
            Assert.Equal("D_001", PlayerPrefs.GetString("蜂蜜柚子茶3号"));
            Assert.Equal("D_002", PlayerPrefs.GetString("测试红色门禁卡1号"));

            // A fresh load keeps the counts, the raised max HP and the taken pickups.
            Start(2);
            Frames(30);
            Assert.Null(GameObject.Find("Tea2"));
            Assert.NotNull(GameObject.Find("KeyCard2"));
            Assert.Equal(maxHp + 1, Me.MaxHealthPoint);
            Assert.True(GameObject.Find("Key1").activeSelf);
            Assert.Null(GameObject.Find("Key2"));
        }

        [Fact]
        public void EveryThirdTeaAddsMaxHpAndHpUpToTen()
        {
            Start(2);
            Frames(30);
            Items.SelectDataForIDSetValue("D_001", -1);
            Me.HealthPoint = 3;
            int maxHp = Me.MaxHealthPoint;

            Items.ItemFunction("D_001", Me);
            // One tea only counts; max HP and HP stay.
            Assert.Equal((1, maxHp, 3), (Items.SelectDataForIDGetValue("D_001"), Me.MaxHealthPoint, Me.HealthPoint));
            Items.ItemFunction("D_001", Me);
            Items.ItemFunction("D_001", Me);
            // The third tea adds 1 to max HP and 1 to HP, so 3 becomes 4.
            Assert.Equal((3, maxHp + 1, 4), (Items.SelectDataForIDGetValue("D_001"), Me.MaxHealthPoint, Me.HealthPoint));

            // At 10 max HP, a tea that makes the count a multiple of 3 (5 to 6) adds nothing, and
            // both stay at 10.
            Me.MaxHealthPoint = 10;
            Me.HealthPoint = 10;
            Items.SelectDataForIDSetValue("D_001", 5);
            Items.ItemFunction("D_001", Me);
            Assert.Equal((6, 10, 10), (Items.SelectDataForIDGetValue("D_001"), Me.MaxHealthPoint, Me.HealthPoint));
        }

        [Fact]
        public void KeyCardTakenAfterANewGameResetCountsAsHeld()
        {
            Start(2);
            Frames(30);
            // After the reset to defaults, picking up the key card still counts 1.
            Items.AllItemVauleDefault();
            Use("KeyCard1");
            Assert.Equal(1, Items.SelectDataForIDGetValue("D_002"));
        }

        [Fact]
        public void InteractablesShowTheirKeyIconAndActOnUse()
        {
            Start(2);
            Frames(30);
            GameObject lever = StandAt("Switch");
            Assert.True(lever.transform.Find("KeyIcon").gameObject.activeSelf);
            // F on the lever lights the lamp and turns its icon to On.
            Press(KeyCode.F);
            Assert.NotNull(GameObject.Find("SwitchLamp"));
            Assert.True(lever.transform.Find("IconGroup").GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("On"));
            // The get-item animation's end event is sent directly to finish the use.
            PlayRoom.Character.transform.Find("CharacterAnim").SendMessage("RecoverGetItem");

            Animator laser = GameObject.Find("DoorLazer").GetComponent<Animator>();
            // Without the key card, the door's laser shows and no transfer point appears.
            Use("TestDemo1Door");
            Assert.True(laser.GetCurrentAnimatorStateInfo(0).IsName("DoorLazerShow"));
            Assert.Null(GameObject.Find("TransferPoint"));
            // With it, the laser hides and the transfer point appears.
            Use("KeyCard1");
            Use("TestDemo1Door");
            Assert.True(laser.GetCurrentAnimatorStateInfo(0).IsName("DoorLazerHide"));
            Assert.NotNull(GameObject.Find("TransferPoint"));

            // A checkpoint name is saved first, so the reset can be seen clearing it.
            PlayerPrefs.SetString("ScenecheckPointName", "D_1_CheckPoint");
            Use("ResetSwitch");
            Assert.Equal("", PlayerPrefs.GetString("测试红色门禁卡1号"));
            Assert.Equal("", PlayerPrefs.GetString("ScenecheckPointName"));
            Assert.Equal(0, Items.SelectDataForIDGetValue("D_002"));
            // The quit comes only after a delay: not yet here, then within 31 frames.
            Assert.False(Application.isQuitRequested);
            Frames(31);
            Assert.True(Application.isQuitRequested);
        }

        [Fact]
        public void CheckpointSavesItsKeysAndHealsAndTheNextLoadRestoresIt()
        {
            // Set to 1 beforehand, so the checkpoint can be seen saving 0.
            PlayerPrefs.SetInt("DefaultBackgroundMusic", 1);
            Start(2);
            Frames(30);
            Me.HealthPoint = 2;
            Vector3 point = StandAt("CheckPoint").transform.position;
            Press(KeyCode.F);

            // Using the checkpoint heals fully, plays an eating state and takes control away.
            Assert.Equal(Me.MaxHealthPoint, Me.HealthPoint);
            Assert.Contains(Me.MovementState, new[] { CharacterStates.MovementStates.Eat_A1, CharacterStates.MovementStates.Eat_B1 });
            Assert.False(PlayRoom.Character.GetComponent<SolratroAdventure.CharacterController>().ControllerEnable);
            // It saves its position, its name and music 0.
            Assert.Equal((point.x, point.y, "D_1_CheckPoint", 0), (PlayerPrefs.GetFloat("SceneRelifePositionX"), PlayerPrefs.GetFloat("SceneRelifePositionY"), PlayerPrefs.GetString("ScenecheckPointName"), PlayerPrefs.GetInt("DefaultBackgroundMusic")));
            // The Vector4 order here is top, bottom, left, right.
            Vector4 area = new Vector4(PlayerPrefs.GetFloat("SceneRelifeCameraAreaTop"), PlayerPrefs.GetFloat("SceneRelifeCameraAreaBottom"), PlayerPrefs.GetFloat("SceneRelifeCameraAreaLeft"), PlayerPrefs.GetFloat("SceneRelifeCameraAreaRight"));
            Assert.Equal(Object.FindObjectOfType<CheckPointEventTriggerScript>().targetCameraArea, area);

            Start(2);
            Frames(10);
            // The reload puts the player at the saved x and the saved left bound on the camera,
            // plays the room music and shows only RoomDoor1.
            Assert.Equal(point.x, PlayRoom.Character.transform.position.x);
            Assert.Equal(area.z, Object.FindObjectOfType<ProCamera2DNumericBoundaries>().LeftBoundary);
            Assert.True(Audio("BGM_Room").isPlaying);
            Assert.Equal(new[] { "RoomDoor1" }, Object.FindObjectOfType<InitializationScenes_D_1_LoadScript>().doors.Where(d => d.activeSelf).Select(d => d.name));
        }

        [Fact]
        public void TransferPointFadesMovesThePlayerThenTheCameraThenGivesControlBack()
        {
            Start(2);
            Frames(30);
            // Gives the key card directly, so the door opens.
            Items.ItemFunction("D_002", Me);
            Use("TestDemo1Door");
            GameObject transfer = StandAt("TransferPoint");
            Assert.True(transfer.transform.Find("KeyIcon").gameObject.activeSelf);
            Vector2 target = Field<Vector2>(transfer.GetComponentInChildren<TransferPoint>(), "targetPosition");
            GameObject area = Field<GameObject>(transfer.GetComponentInChildren<TransferPoint>(), "_cameraMoveObj");
            var controller = PlayRoom.Character.GetComponent<SolratroAdventure.CharacterController>();
            var camera = Object.FindObjectOfType<ProCamera2D>();
            Press(KeyCode.W);

            Assert.False(controller.ControllerEnable);
            // Taking the transfer saves its name, the target x, music 1 and the camera area's
            // bounds before anything moves.
            Assert.Equal(("D_2_TransferPoint", target.x, 1), (PlayerPrefs.GetString("ScenecheckPointName"), PlayerPrefs.GetFloat("SceneRelifePositionX"), PlayerPrefs.GetInt("DefaultBackgroundMusic")));
            Assert.Equal(area.GetComponent<ProCamera2DTriggerBoundaries>().LeftBoundary, PlayerPrefs.GetFloat("SceneRelifeCameraAreaLeft"));
            // By 70 frames the screen is black and the room music stopped. At 118 the player is
            // still at the point, and by 121 it is at the target with the intro music and RoomB.
            // The camera area is placed by 153, and by 185 control is back, the fade cleared and
            // smoothness 0.15.
            Frames(70);
            Assert.Equal(1f, GameObject.Find("Fade").GetComponent<UnityEngine.UI.Image>().color.a);
            Assert.False(Audio("BGM_Room").isPlaying);
            Frames(48);
            Assert.Equal(transfer.transform.position.x, PlayRoom.Character.transform.position.x);
            Frames(3);
            Assert.Equal(target.x, PlayRoom.Character.transform.position.x);
            Assert.True(Audio("BGM_Intro").isPlaying);
            Assert.NotNull(GameObject.Find("RoomB"));
            // A smoothness of 0 lets the camera jump to the player until it is set back.
            Assert.Equal(0f, camera.HorizontalFollowSmoothness);
            Assert.Null(GameObject.Find("TransferCameraArea"));
            Frames(32);
            Assert.Equal(target, (Vector2)GameObject.Find("TransferCameraArea").transform.position);
            Assert.False(controller.ControllerEnable);
            Frames(32);
            Assert.True(controller.ControllerEnable);
            Assert.Equal(0f, GameObject.Find("Fade").GetComponent<UnityEngine.UI.Image>().color.a);
            Assert.Equal(0.15f, camera.HorizontalFollowSmoothness);
            Assert.Equal(area.GetComponent<ProCamera2DTriggerBoundaries>().RightBoundary, camera.GetComponent<ProCamera2DNumericBoundaries>().RightBoundary);
        }

        [Fact]
        public void TransferPointLetsGoInTheAirAndKeepsTheSavedMusicAndCameraAreaWhenItHasNone()
        {
            Start(2);
            Frames(30);
            Items.ItemFunction("D_002", Me);
            Use("TestDemo1Door");
            GameObject transfer = StandAt("TransferPoint");
            // With -1 and no camera object, the transfer changes neither the saved music nor the
            // saved camera area.
            Scenes.Set(transfer.GetComponentInChildren<TransferPoint>(), "_switchDefaultBackgroundMusicIndex", -1);
            Scenes.Set(transfer.GetComponentInChildren<TransferPoint>(), "_cameraMoveObj", null);
            Assert.NotNull(Me.eventEnter);
            // A jump leaves the point's reach: its event goes and its key icon hides until the
            // player lands within 60 frames.
            Press(KeyCode.K);
            Frames(6);
            Assert.False(Me.Ground);
            Assert.Null(Me.eventEnter);
            Assert.False(transfer.transform.Find("KeyIcon").gameObject.activeSelf);
            Frames(60);
            Assert.NotNull(Me.eventEnter);

            PlayerPrefs.SetInt("DefaultBackgroundMusic", 1);
            PlayerPrefs.SetFloat("SceneRelifeCameraAreaLeft", 7f);
            Press(KeyCode.W);
            Assert.Equal("D_2_TransferPoint", PlayerPrefs.GetString("ScenecheckPointName"));
            // The values set just above are kept.
            Assert.Equal((1, 7f), (PlayerPrefs.GetInt("DefaultBackgroundMusic"), PlayerPrefs.GetFloat("SceneRelifeCameraAreaLeft")));
            Frames(130);
            // With no switch, the room music goes on.
            Assert.True(Audio("BGM_Room").isPlaying);
        }

        [Fact]
        public void ItemsSaveToTheChosenSlotAndANewBootReadsThem()
        {
            Start(2);
            Frames(1);
            Singleton<ItemActionGroupSystem>.Instance.ItemFunction("D_003", null);
            // Switches the save slot between the two item uses.
            Singleton<SaveData>.Instance.GameLoadDate(1);
            Singleton<ItemActionGroupSystem>.Instance.ItemFunction("D_008", null);
            Frames(2);
            Assert.Equal("Item_D_008", Singleton<ItemSpriteScriptableObjectManager>.Instance.GetSprite("D_008", 0).name);

            // A fresh boot reads the saved items. D_00n sits at index n - 1, so D_003 is [2] and
            // D_008 is [7].
            Start(0);
            ItemActionScriptableObject items = Singleton<InitializationScenesScript>.Instance.PlayerData_Item_ScriptableObject;
            Assert.Equal(1, items.item_Vaule[2]);
            Assert.Equal(1, items.item_Vaule[7]);
            Assert.True(items._isCollection[7]);
            Assert.Contains("\"D_003\"", File.ReadAllText(Path.Combine(DataPath, "PlayerData/DataY/Data_Item.json")));
            Assert.Equal(0, SaveWithJson.Instance.LoadFromJsonFile_Code<ItemActionScriptableObject>(Path.Combine(DataPath, "PlayerData/DataX/Data_Item.json")).item_Vaule[7]);
        }

        [Theory]
        [InlineData("D_3_Room", 2)]
        [InlineData("D", -1)]
        public void CheckpointRestoreSetsTheCameraAndShowsOnlyItsRoomDoor(string checkPoint, int door)
        {
            PlayerPrefs.SetString("ScenecheckPointName", checkPoint);
            PlayerPrefs.SetFloat("SceneRelifeCameraAreaTop", 7f);
            PlayerPrefs.SetFloat("SceneRelifeCameraAreaRight", 99f);

            Start(2);
            Frames(10);

            var bounds = Object.FindObjectOfType<ProCamera2DNumericBoundaries>();
            Assert.Equal(7f, bounds.TopBoundary);
            Assert.Equal(99f, bounds.RightBoundary);
            // Bottom was never set and reads as 0.
            Assert.Equal(0f, bounds.BottomBoundary);
            GameObject[] doors = Object.FindObjectOfType<InitializationScenes_D_1_LoadScript>().doors;
            // D_3_Room shows door 2 only; D matches none, so all three are hidden.
            Assert.Equal(Enumerable.Range(0, 3).Select(i => i == door), doors.Select(d => d.activeSelf));
            // Smoothness is 0 at first so the camera lands on the restore point, and it is 0.15
            // again by 22 frames.
            Assert.Equal(0f, bounds.GetComponent<ProCamera2D>().HorizontalFollowSmoothness);
            Frames(12);
            Assert.Equal(0.15f, bounds.GetComponent<ProCamera2D>().HorizontalFollowSmoothness);
        }

        [Fact]
        public void LevelHelpersDoWhatTheirCodeSays()
        {
            Start(2);
            Assert.InRange(GameObject.Find("FlickerLamp").GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).normalizedTime, 0f, 1f);
            GameObject dip = GameObject.Find("DipPlatform");
            GameObject panel = GameObject.Find("GroundPanel");
            GameObject crate = GameObject.Find("Crate");
            GameObject bull = GameObject.Find("BullCrate");
            float signY = GameObject.Find("FloatSign").transform.position.y;
            float coinX = GameObject.Find("Coin1").transform.position.x;
            Frames(20);
            Assert.Null(GameObject.Find("CheckPointCameraArea"));
            // The platform dips to -0.5 under the crate it carries and is back at 0 by the end.
            var lowest = float.MaxValue;
            for (int i = 0; i < 30; i++)
            {
                Frames(1);
                lowest = Mathf.Min(lowest, dip.transform.localPosition.y);
            }
            Assert.Same(dip.transform, crate.transform.parent);
            Assert.Equal(-0.5f, lowest, 2);
            Assert.Equal(0f, dip.transform.localPosition.y, 3);
            // BullCrate ends up under the same parent as GroundPanel.
            Assert.Same(panel.transform.parent, bull.transform.parent);
            Assert.NotEqual(signY, GameObject.Find("FloatSign").transform.position.y);
            // Coin1 drifts left by between 0.1 and 1.
            Assert.InRange(GameObject.Find("Coin1").transform.position.x, coinX - 1f, coinX - 0.1f);
            Assert.NotNull(GameObject.Find("CheckPointCameraArea"));
            Assert.Null(GameObject.Find("DelayedObject"));
            // DelayedObject is absent 50 frames in and present by 65.
            Frames(15);
            Assert.NotNull(GameObject.Find("DelayedObject"));

            GameObject searchlight = GameObject.Find("Searchlight");
            searchlight.SendMessage("InitializationLight");
            AnimatorStateInfo light = searchlight.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0);
            Assert.True(light.IsName("Searchlight_Z_Rotation_Animation") && light.normalizedTime >= 0f && light.normalizedTime <= 1f);

            string[] before = Directory.GetFiles(".", "screenshot- *.png");
            // Shift+G writes one screenshot to the working folder. It is deleted so that later
            // runs count from none.
            Input.SetKey(KeyCode.LeftShift, true);
            Press(KeyCode.G);
            Input.SetKey(KeyCode.LeftShift, false);
            string[] shots = Directory.GetFiles(".", "screenshot- *.png").Except(before).ToArray();
            Assert.Single(shots);
            File.Delete(shots[0]);

            GameObject ps2d = GameObject.Find("PS2DPlayer");
            Vector3 start = ps2d.transform.position;
            // Left held for 20 frames moves the PS2D player over 1 to the left and flips its
            // shadow; Space then lifts it over 1.
            Commands.Hold(KeyCode.LeftArrow, 20);
            Assert.True(ps2d.transform.position.x < start.x - 1f);
            Assert.True(GameObject.Find("PS2DShadow").transform.localScale.x < 0f);
            Press(KeyCode.Space);
            Frames(10);
            Assert.True(ps2d.transform.position.y > start.y + 1f);
        }

        [Fact]
        public void ConcavePolygonIsCutIntoTrianglesCoveringItsArea()
        {
            // An L of 2 × 1 plus 1 × 1, area 3, with its notch at x > 1, y > 1. Both windings are
            // tried.
            var lShape = new List<Vector3> { new Vector3(0, 0), new Vector3(2, 0), new Vector3(2, 1), new Vector3(1, 1), new Vector3(1, 2), new Vector3(0, 2) };
            foreach (List<Vector3> points in new[] { lShape, Enumerable.Reverse(lShape).ToList() })
            {
                int[] triangles = new PS2DTriangulator(points).Triangulate();

                // Six corners give 6 - 2 = 4 triangles, so 12 indices.
                Assert.Equal(12, triangles.Length);
                float area = 0f;
                for (int i = 0; i < triangles.Length; i += 3)
                {
                    Vector3 a = points[triangles[i]], b = points[triangles[i + 1]], c = points[triangles[i + 2]];
                    // Half the cross product's size is a triangle's area, and the areas must add
                    // up to the L's 3.
                    area += Mathf.Abs((b.x - a.x) * (c.y - a.y) - (b.y - a.y) * (c.x - a.x)) / 2f;
                    Vector3 centre = (a + b + c) / 3f;
                    Assert.False(centre.x > 1f && centre.y > 1f, "a triangle in the notch");
                }
                Assert.Equal(3f, area, 4);
            }
            // Two points make no triangle.
            Assert.Empty(new PS2DTriangulator(lShape.Take(2).ToList()).Triangulate());
        }

        [Fact]
        public void SavedTrackPlaysItsIntroThenLoopAndASwitchFadesToTheNext()
        {
            PlayerPrefs.SetInt("DefaultBackgroundMusic", 1);
            Start(2);
            Frames(1);
            // Saved track 1 starts with its intro and hands over to its loop within 62 frames.
            Assert.True(Audio("BGM_Intro").isPlaying);
            Assert.False(Audio("BGM_Room").isPlaying);
            Frames(62);
            Assert.False(Audio("BGM_Intro").isPlaying);
            Assert.True(Audio("BGM_Loop").isPlaying);

            // The loop's own level is half, so it fades from 0.4 (0.5 of the BGM volume) and returns to it.
            Scenes.Set(Audio("BGM_Loop").GetComponent<SolratroSoundVolumeSystem>(), "_originalVolume", 0.5f);
            BackgroundMusicManager.Instance.SwitchBackgroundMusic(0);
            Frames(30);
            // Thirty frames into the fade, the volume is near half of 0.4.
            Assert.InRange(Audio("BGM_Loop").volume, 0.15f, 0.25f);
            Frames(35);
            Assert.False(Audio("BGM_Loop").isPlaying);
            // Once stopped, the loop's volume is back at 0.4 = 0.5 × the BGM volume of 0.8.
            Assert.Equal(0.4f, Audio("BGM_Loop").volume, 3);
            Assert.False(Audio("BGM_Room").isPlaying);
            // Track 0 starts only after another 60 frames.
            Frames(60);
            Assert.True(Audio("BGM_Room").isPlaying);
        }

        [Fact]
        public void SoundEffectsPlayOncePerPrefabAtTheirCategoryVolume()
        {
            Start(2);
            GameObject steps = GameObject.Find("FootStepSound");
            steps.SendMessage("PlayFootStepSound");
            Frames(1);
            // The step plays from a clone of its prefab, with pitch 0.9 to 1.1 and volume 0.4 to
            // 0.8.
            AudioSource step = GameObject.Find("FootStep(Clone)").GetComponent<AudioSource>();
            Assert.True(step.isPlaying);
            Assert.InRange(step.pitch, 0.9f, 1.1f);
            Assert.InRange(step.volume, 0.4f, 0.8f);
            Frames(20);
            Assert.False(step.isPlaying);
            // The run step reuses the same clone, so the manager holds one child.
            steps.SendMessage("PlayFootRunStepSound");
            Assert.True(step.isPlaying);
            Assert.Single(SoundEffectManager.Instance.transform.Cast<Transform>());

            Assert.Equal(0.8f, Audio("BGM_Room").volume, 3);
            Singleton<SoundVolumeManager>.Instance.BackGroundMusicVolume = 0.5f;
            // With time stopped, the new BGM volume still applies by the next frame: 0.8 to 0.5,
            // then 0 when muted.
            Time.timeScale = 0f;
            Frames(1);
            Assert.Equal(0.5f, Audio("BGM_Room").volume, 3);
            Singleton<SoundVolumeManager>.Instance.MuteBackGroundMusicVolume = true;
            Frames(1);
            Assert.Equal(0f, Audio("BGM_Room").volume);
        }
    }
}
