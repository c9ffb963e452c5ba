// The boot scene and the main menu, through the scenes the player program builds.
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Each test starts a scene by build index through the inherited Start and advances it with
    /// Frames and Press. The first two tests also read or rewrite the JSON settings files under
    /// DataPath.
    /// </summary>
    public class StartTests : GameTest
    {
        [Fact]
        public void FirstBootWritesDefaultsAndOpensTheMenu()
        {
            Start(0);

            // A first boot must create each of these settings and save files. The file name is
            // passed as the assertion message, so a failure names the missing file.
            foreach (string file in new[] { "Set/Resolution.json", "Set/Input.json", "Set/Sound.json", "Set/GameSet.json", "PlayerData/DataX/Data_Item.json" })
            {
                Assert.True(File.Exists(Path.Combine(DataPath, file)), file);
            }
            // The DataZ folder is only checked for existence, not for contents.
            Assert.True(Directory.Exists(Path.Combine(DataPath, "PlayerData/DataZ")));
            // The substring match expects the file to be written with no space after the colon.
            // The screen width then follows the same default of 1920.
            Assert.Contains("\"resolutionX\":1920", File.ReadAllText(Path.Combine(DataPath, "Set/Resolution.json")));
            Assert.Equal(1920, Screen.width);

            // At 230 frames the boot scene is still active, and 20 frames later build index 1 is.
            // Moving either frame count past the switch point breaks one of the two scene checks.
            Frames(230);
            Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
            Frames(20);
            Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
            Assert.NotNull(Object.FindObjectOfType<MainMenuManager>());
        }

        [Fact]
        public void SecondBootReadsTheChangedFiles()
        {
            // The first start writes the default files, so they exist to be edited before the
            // second start reads them back.
            Start(0);
            string input = Path.Combine(DataPath, "Set/Input.json");
            // Only the first DownKey binding changes, from 115 (KeyCode.S) to 112 (KeyCode.P). If
            // the written text does not match the pattern, Replace changes nothing and the
            // KeyCode.P check below fails.
            File.WriteAllText(input, File.ReadAllText(input).Replace("\"DownKey\":[115,", "\"DownKey\":[112,"));
            string resolution = Path.Combine(DataPath, "Set/Resolution.json");
            // One pattern covers both fields in their written order, so width and height change
            // together.
            File.WriteAllText(resolution, File.ReadAllText(resolution).Replace("\"resolutionX\":1920,\"resolutionY\":1080", "\"resolutionX\":960,\"resolutionY\":540"));

            Start(0);

            // The edited key appears in the input asset held by the InitializationScenesScript
            // singleton, and the new size reaches Screen.
            Assert.Equal(KeyCode.P, Singleton<InitializationScenesScript>.Instance.InputScriptableObject.DownKey[0]);
            Assert.Equal(960, Screen.width);
            Assert.Equal(540, Screen.height);
        }

        [Fact]
        public void TitleIgnoresKeysForTwoSecondsThenOpensTheMenu()
        {
            Start(1);
            GameObject title = GameObject.Find("PressAnyKey");

            // A Return at 100 frames leaves the title up and no MainMenu, while one 30 frames
            // later hides the title and creates the menu. The key lockout therefore ends between
            // the two presses.
            Frames(100);
            Press(KeyCode.Return);
            Assert.True(title.activeSelf);
            Assert.Null(GameObject.Find("MainMenu"));

            Frames(30);
            Press(KeyCode.Return);
            Assert.False(title.activeSelf);
            Assert.NotNull(GameObject.Find("MainMenu"));
        }

        [Fact]
        public void TheTitlesStrokeCopiesFollowTheLabel()
        {
            Start(1);
            // Two frames let the title scene settle before the label's size and text are changed.
            Frames(2);
            Text title = GameObject.Find("PressAnyKey").GetComponent<Text>();
            title.fontSize = 40;
            title.text = "Press a key";
            // One frame is enough for the copy named PressAnyKey0 to take the label's text, size
            // and offset position.
            Frames(1);

            Text copy = GameObject.Find("PressAnyKey0").GetComponent<Text>();
            // Compared with the 14-point case below at (481, 99), the 40-point copy sits one unit
            // further right and one further down, so the offset grows with the font size.
            Assert.Equal(new Vector3(482f, 98f, 0f), copy.transform.position);
            Assert.Equal("Press a key", copy.text);
            Assert.Equal(40, copy.fontSize);
        }

        [Fact]
        public void ATitleUnderSixteenPointsStillGetsItsStrokeOneUnitOut()
        {
            Start(1);
            GameObject.Find("PressAnyKey").GetComponent<Text>().fontSize = 14;
            Frames(1);
            // Only one frame passes after the size change, and the copy still sits one unit out.
            Assert.Equal(new Vector3(481f, 99f, 0f), GameObject.Find("PressAnyKey0").transform.position);
        }

        [Fact]
        public void SelectionMovesWithTheBoundKeysAndClamps()
        {
            Start(1);
            // 130 frames outlast the title's key lockout, so this Return opens the main menu.
            Frames(130);
            Press(KeyCode.Return);
            var manager = Object.FindObjectOfType<MainMenuManager>();
            Button[] buttons = Field<Button[]>(manager, "buttons");
            GameObject[] flash = Field<GameObject[]>(manager, "flashPoint");

            // Up at index 0 keeps menuCount at 0, and four presses of S (the default down key)
            // stop at 2. The index is therefore clamped at both ends.
            Press(KeyCode.UpArrow);
            Assert.Equal(0, Field<int>(manager, "menuCount"));
            for (int i = 0; i < 4; i++)
            {
                Press(KeyCode.S);
            }
            Assert.Equal(2, Field<int>(manager, "menuCount"));
            // The selected button takes the selected sprite and its flashPoint object turns on,
            // while the first button reverts to normal.
            Assert.Equal("MenuButton_Selected", buttons[2].image.sprite.name);
            Assert.Equal("MenuButton_Normal", buttons[0].image.sprite.name);
            Assert.True(flash[2].activeSelf);
            Assert.False(flash[0].activeSelf);

            Press(KeyCode.W);
            Assert.Equal(1, Field<int>(manager, "menuCount"));
            Assert.True(flash[1].activeSelf);
        }
    }
}
