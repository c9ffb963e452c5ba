// Issue 9: items and pickups (J24), interactables (J25), the D_1 restore (J26), level helpers (J27),
// music and sound (J28), through scene 2 as the player program builds it.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Com.LuisPedroFonseca.ProCamera2D;
using Player;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class ItemTests : GameTest
    {
        private static AudioSource Audio(string name) => GameObject.Find(name).GetComponent<AudioSource>();

        [Fact]
        public void ItemsSaveToTheChosenSlotAndANewBootReadsThem()
        {
            Start(2);
            Frames(1);
            Singleton<ItemActionGroupSystem>.Instance.ItemFunction("D_003", null);
            Singleton<SaveData>.Instance.GameLoadDate(1);
            Singleton<ItemActionGroupSystem>.Instance.ItemFunction("D_008", null);
            Frames(2);
            Assert.Equal("Item_D_008", Singleton<ItemSpriteScriptableObjectManager>.Instance.GetSprite("D_008", 0).name);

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
            Assert.Equal(0f, bounds.BottomBoundary);
            GameObject[] doors = Object.FindObjectOfType<InitializationScenes_D_1_LoadScript>().doors;
            Assert.Equal(Enumerable.Range(0, 3).Select(i => i == door), doors.Select(d => d.activeSelf));
            Assert.Equal(0f, bounds.GetComponent<ProCamera2D>().HorizontalFollowSmoothness);
            Frames(12);
            Assert.Equal(0.15f, bounds.GetComponent<ProCamera2D>().HorizontalFollowSmoothness);
        }

        [Fact]
        public void LevelHelpersDoWhatTheirCodeSays()
        {
            Start(2);
            GameObject dip = GameObject.Find("DipPlatform");
            GameObject panel = GameObject.Find("GroundPanel");
            GameObject crate = Crate("Crate", dip.transform.position + new Vector3(0f, 2f, 0f), 0);
            GameObject bull = Crate("Bull", panel.transform.position + new Vector3(0f, 2f, 0f), 6);
            float signY = GameObject.Find("FloatSign").transform.position.y;
            var lowest = float.MaxValue;
            for (int i = 0; i < 50; i++)
            {
                Frames(1);
                lowest = Mathf.Min(lowest, dip.transform.localPosition.y);
            }
            Assert.Same(dip.transform, crate.transform.parent);
            Assert.Equal(-0.5f, lowest, 2);
            Assert.Equal(0f, dip.transform.localPosition.y, 3);
            Assert.Same(panel.transform.parent, bull.transform.parent);
            Assert.NotEqual(signY, GameObject.Find("FloatSign").transform.position.y);
            Assert.Null(GameObject.Find("DelayedObject"));
            Frames(15);
            Assert.NotNull(GameObject.Find("DelayedObject"));

            GameObject searchlight = GameObject.Find("Searchlight");
            searchlight.SendMessage("InitializationLight");
            AnimatorStateInfo light = searchlight.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0);
            Assert.True(light.IsName("Searchlight_Z_Rotation_Animation") && light.normalizedTime >= 0f && light.normalizedTime <= 1f);

            string[] before = Directory.GetFiles(".", "screenshot- *.png");
            Input.SetKey(KeyCode.LeftShift, true);
            Press(KeyCode.G);
            Input.SetKey(KeyCode.LeftShift, false);
            string[] shots = Directory.GetFiles(".", "screenshot- *.png").Except(before).ToArray();
            Assert.Single(shots);
            File.Delete(shots[0]);

            GameObject ps2d = GameObject.Find("PS2DPlayer");
            Vector3 start = ps2d.transform.position;
            Commands.Hold(KeyCode.LeftArrow, 20);
            Assert.True(ps2d.transform.position.x < start.x - 1f);
            Assert.True(GameObject.Find("PS2DShadow").transform.localScale.x < 0f);
            Press(KeyCode.Space);
            Frames(10);
            Assert.True(ps2d.transform.position.y > start.y + 1f);
        }

        private static GameObject Crate(string name, Vector3 position, int layer)
        {
            var crate = new GameObject(name) { layer = layer };
            crate.transform.position = position;
            crate.AddComponent<Rigidbody2D>();
            crate.AddComponent<BoxCollider2D>();
            return crate;
        }

        [Fact]
        public void ConcavePolygonIsCutIntoTrianglesCoveringItsArea()
        {
            var lShape = new List<Vector3> { new Vector3(0, 0), new Vector3(2, 0), new Vector3(2, 1), new Vector3(1, 1), new Vector3(1, 2), new Vector3(0, 2) };
            foreach (List<Vector3> points in new[] { lShape, Enumerable.Reverse(lShape).ToList() })
            {
                int[] triangles = new PS2DTriangulator(points).Triangulate();

                Assert.Equal(12, triangles.Length);
                float area = 0f;
                for (int i = 0; i < triangles.Length; i += 3)
                {
                    Vector3 a = points[triangles[i]], b = points[triangles[i + 1]], c = points[triangles[i + 2]];
                    area += Mathf.Abs((b.x - a.x) * (c.y - a.y) - (b.y - a.y) * (c.x - a.x)) / 2f;
                    Vector3 centre = (a + b + c) / 3f;
                    Assert.False(centre.x > 1f && centre.y > 1f, "a triangle in the notch");
                }
                Assert.Equal(3f, area, 4);
            }
            Assert.Empty(new PS2DTriangulator(lShape.Take(2).ToList()).Triangulate());
        }

        [Fact]
        public void SavedTrackPlaysItsIntroThenLoopAndASwitchFadesToTheNext()
        {
            PlayerPrefs.SetInt("DefaultBackgroundMusic", 1);
            Start(2);
            Frames(1);
            Assert.True(Audio("BGM_Intro").isPlaying);
            Assert.False(Audio("BGM_Room").isPlaying);
            Frames(245);
            Assert.False(Audio("BGM_Intro").isPlaying);
            Assert.True(Audio("BGM_Loop").isPlaying);

            BackgroundMusicManager.Instance.SwitchBackgroundMusic(0);
            Frames(30);
            Assert.InRange(Audio("BGM_Loop").volume, 0.3f, 0.5f);
            Frames(35);
            Assert.False(Audio("BGM_Loop").isPlaying);
            Assert.Equal(0.8f, Audio("BGM_Loop").volume, 3);
            Assert.False(Audio("BGM_Room").isPlaying);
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
            AudioSource step = GameObject.Find("FootStep(Clone)").GetComponent<AudioSource>();
            Assert.True(step.isPlaying);
            Assert.InRange(step.pitch, 0.9f, 1.1f);
            Assert.InRange(step.volume, 0.4f, 0.8f);
            Frames(20);
            Assert.False(step.isPlaying);
            steps.SendMessage("PlayFootRunStepSound");
            Assert.True(step.isPlaying);
            Assert.Single(SoundEffectManager.Instance.transform.Cast<Transform>());

            Assert.Equal(0.8f, Audio("BGM_Room").volume, 3);
            Singleton<SoundVolumeManager>.Instance.BackGroundMusicVolume = 0.5f;
            Time.timeScale = 0f;
            Frames(1);
            Assert.Equal(0.5f, Audio("BGM_Room").volume, 3);
            Singleton<SoundVolumeManager>.Instance.MuteBackGroundMusicVolume = true;
            Frames(1);
            Assert.Equal(0f, Audio("BGM_Room").volume);
        }
    }
}
