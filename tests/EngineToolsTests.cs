// Issue 2: the project's own tools that the jobs rest on: SaveWithJson and the two waits.
using System.IO;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class EngineToolsTests : GameTest
    {
        [Fact]
        public void SettingsAssetIsWrittenAndReadBackAsNewInstance()
        {
            var resolution = Resources.Load<ResolutionScriptableObject>("Scriptable/ResolutionScriptableObject");
            resolution.resolutionX = 960;
            resolution.ScreenRefreshRate = 30f;
            string path = Path.Combine(DataPath, "Resolution.json");

            SaveWithJson.Instance.SaveToJson(resolution, path);
            var loaded = SaveWithJson.Instance.LoadFromJsonFile<ResolutionScriptableObject>(path);

            Assert.NotSame(resolution, loaded);
            Assert.Equal(960, loaded.resolutionX);
            Assert.Equal(1080, loaded.resolutionY);
            Assert.Equal(30f, loaded.ScreenRefreshRate);
        }

        [Fact]
        public void SaveSlotAssetKeepsItsArrays()
        {
            var items = Resources.Load<ItemActionScriptableObject>("Scriptable/Item/Item Action Scriptable Object");
            items.item_Vaule[0] = 4;
            items._isCollection[7] = true;
            items.item_Type[1] = ItemActionSOType.Hide;
            string path = Path.Combine(DataPath, "Data_Item.json");

            SaveWithJson.Instance.SaveToJson_Code(items, path);
            var loaded = SaveWithJson.Instance.LoadFromJsonFile_Code<ItemActionScriptableObject>(path);

            Assert.NotSame(items, loaded);
            Assert.Equal(items.item_ID, loaded.item_ID);
            Assert.Equal(items.item_Name, loaded.item_Name);
            Assert.Equal(4, loaded.item_Vaule[0]);
            Assert.True(loaded._isCollection[7]);
            Assert.Equal(ItemActionSOType.Hide, loaded.item_Type[1]);
            Assert.Equal("蜂蜜柚子茶", loaded.item_Name[0]);
        }

        [Fact]
        public void WaitsCallBackAfterTheirTimeOnTheFrameLoop()
        {
            int async = 0, await = 0;
            Singleton<SolratroToolsAsync>.Instance.SolratroWait(1f, () => async++);
            SolratroToolsAwait.Wait(0.5f, () => await++);

            Frames(29);
            Assert.Equal(0, await);
            Frames(2);
            Assert.Equal(1, await);
            Frames(27);
            Assert.Equal(0, async);
            Frames(4);
            Assert.Equal(1, async);
            Frames(60);
            Assert.Equal(1, async);
            Assert.Equal(1, await);
        }

        [Fact]
        public void AsyncWaitHoldsWhileTimeIsStopped()
        {
            int called = 0;
            Singleton<SolratroToolsAsync>.Instance.SolratroWait(0.1f, () => called++);
            Time.timeScale = 0f;
            Frames(30);
            Assert.Equal(0, called);
            Time.timeScale = 1f;
            Frames(7);
            Assert.Equal(1, called);
        }
    }
}
