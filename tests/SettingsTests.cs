// The settings window opened from the main menu of scene 1, and the state menu in
// scene 2, through the prefabs as Resources loads them.
using System.IO;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class SettingsTests : GameTest
    {
        /// <summary>
        /// Set by OpenSettings and by the state-menu tests. Get, Text and the window checks
        /// dereference it, so they need one of those to have run first.
        /// </summary>
        private Transform window;

        /// <summary>Scene 1: the menu shown, entry 1 chosen, Return opens the settings window.</summary>
        private void OpenSettings()
        {
            Start(1);
            // 130 frames pass before the first key, so the main menu is showing when Return is
            // pressed.
            Frames(130);
            Press(KeyCode.Return);
            Press(KeyCode.S);
            Press(KeyCode.Return);
            // FindObjectOfType only returns active objects, so the lookup has to come after the
            // window is opened.
            window = Object.FindObjectOfType<SettingScript>().transform;
        }

        /// <summary>The saved screen size set to WIDTH*HEIGHT in place of 1920*1080, then the settings window on its View tab.</summary>
        private void OpenViewWithSavedSize(string width, string height)
        {
            Start(1);
            string file = Path.Combine(DataPath, "Set", "Resolution.json");
            // The file is edited between two starts of scene 1. Replace swaps every occurrence of
            // 1920 and 1080 in the JSON, and the second start reads the new size.
            File.WriteAllText(file, File.ReadAllText(file).Replace("1920", width).Replace("1080", height));
            OpenSettings();
            // E twice moves from tab 0 (Sound) past Game to View.
            Press(KeyCode.E, KeyCode.E);
        }

        private T Get<T>(string path) where T : Component => window.Find(path).GetComponent<T>();

        private string Text(string path) => Get<TextMeshProUGUI>(path).text;

        private string Saved(string file) => File.ReadAllText(Path.Combine(DataPath, "Set", file));

        private static void Press(params KeyCode[] keys)
        {
            foreach (KeyCode key in keys)
            {
                // Qualified with GameTest. An applicable method in this class hides the inherited
                // one, so an unqualified Press(key) would pick this params overload and call
                // itself without end.
                GameTest.Press(key);
            }
        }

        [Fact]
        public void QAndECycleTheTabsAndWrapWithTheirTexts()
        {
            OpenSettings();
            GameObject[] tabs = window.GetComponent<SettingScript>().SettingsLaber;

            // From the first tab, Q wraps to the last (KeyBoard). E from the last wraps back to
            // the first.
            Press(KeyCode.Q);
            Assert.True(tabs[3].activeSelf);
            Assert.False(tabs[0].activeSelf);
            Assert.Equal("键盘", Text("KeyBoard/Title"));
            Press(KeyCode.E);
            Assert.True(tabs[0].activeSelf);
            Press(KeyCode.E);
            Assert.True(tabs[1].activeSelf);
            Assert.False(tabs[0].activeSelf);
            // Sixty frames let the typed help text finish before it is read.
            Frames(60);
            Assert.Equal("游戏", Text("Game/Title"));
            Assert.Equal("设置游戏语言", Text("Game/Help"));
            // Three E presses from tab 1 go to 2, then 3, then wrap to 0.
            Press(KeyCode.E, KeyCode.E, KeyCode.E);
            Assert.True(tabs[0].activeSelf);
            Assert.False(tabs[3].activeSelf);
        }

        [Fact]
        public void VolumesAndMutesAreSavedAndReachAPlayingSource()
        {
            OpenSettings();
            AudioSource music = GameObject.Find("MenuMusic").GetComponent<AudioSource>();
            // The menu music starts at 0.8.
            Assert.Equal(0.8f, music.volume, 3);

            // Return enters the Sound tab and Return enters the BGM row. Each D adds 0.01, so two
            // give 0.82 on the slider, the playing source and Sound.json. Time keeps running in
            // scene 1.
            Press(KeyCode.Return, KeyCode.Return, KeyCode.D, KeyCode.D);
            Frames(1);
            Assert.Equal(0.82f, Get<Slider>("Sound/BGM/Slider").value, 3);
            Assert.Equal(1f, Time.timeScale);
            Assert.Equal(0.82f, music.volume, 3);
            Assert.Contains("\"backGroundMusicVolume\":0.82", Saved("Sound.json"));

            // Escape closes the window; Return opens it again with its first row entered.
            Press(KeyCode.Escape, KeyCode.Return, KeyCode.D, KeyCode.Return);
            Frames(1);
            Assert.True(Get<Toggle>("Sound/BGM/Mute").isOn);
            // Muting sets the playing source to 0 and saves the mute flag as true.
            Assert.Equal(0f, music.volume);
            Assert.Contains("\"muteBackGroundMusicVolume\":true", Saved("Sound.json"));
        }

        [Fact]
        public void TypedHelpTextKeepsItsEarlierTextWhenMoreIsAppended()
        {
            OpenSettings();
            Frames(60);
            var help = Get<SolratroToolsTextType>("Sound/Help");
            string first = Text("Sound/Help");
            // Appends one character with a 0.02 step. After 10 frames the text is the earlier text
            // plus the new character and typing is finished.
            help.TextType("！", 0.02f, false);
            Frames(10);
            Assert.Equal(first + "！", Text("Sound/Help"));
            Assert.False(Field<bool>(help, "isType"));
        }

        [Fact]
        public void MouseClicksAfterKeyboardMovesShowTheirRowsHelpAndPickTheSliderColumn()
        {
            OpenSettings();
            // A slider pressed with the mouse: confirm then adjusts the volume and leaves the mute alone.
            Get<SoundSettingMenuScript>("Sound").MouseClickFirstMenu(0);
            Press(KeyCode.Return, KeyCode.D);
            Assert.False(Get<Toggle>("Sound/BGM/Mute").isOn);
            Assert.Equal(0.81f, Get<Slider>("Sound/BGM/Slider").value, 3);

            // Game tab: row 1 clicked, row 2 reached with the keyboard, row 1 clicked again.
            Press(KeyCode.E);
            var game = Get<GameSettingMenuScript>("Game");
            // The help line checked after the second click belongs to the clicked row, even though
            // keyboard moves came in between.
            game.MouseClickMenu(1);
            Press(KeyCode.D);
            Frames(60);
            game.MouseClickMenu(1);
            Frames(60);
            Assert.Equal("是否启用屏幕震动（未实装）。", Text("Game/Help"));
        }

        [Fact]
        public void LanguageAndTogglesAreSavedAndTheLabelsReload()
        {
            OpenSettings();
            // E opens the Game tab, D moves to the screen-shake row, and two Returns switch it
            // off.
            Press(KeyCode.E, KeyCode.D, KeyCode.Return, KeyCode.Return);
            Assert.False(Get<Toggle>("Game/ScreenShake/Toggle").isOn);
            // Reopened with its first row entered, D steps the language to index 1. The labels on
            // every tab reload after 60 frames.
            Press(KeyCode.Escape, KeyCode.Return, KeyCode.D);
            Frames(60);

            Assert.Equal("English", Text("Game/Language/Value"));
            Assert.Contains("\"Language\":1,\"ScreenShake\":false", Saved("GameSet.json"));
            Assert.Equal("Game", Text("Game/Title"));
            Assert.Equal("BGM", Text("Sound/BGM/Label"));
            Assert.Equal("Jump", Text("KeyBoard/ViewPoint/Jump/Label"));
            Assert.Equal("Change the language of the text in the game.", Text("Game/Help"));
        }

        [Fact]
        public void LanguageWrapsBothWays()
        {
            OpenSettings();
            // A from language 0 wraps to 1 (English), and D from 1 wraps back to 0.
            Press(KeyCode.E, KeyCode.Return, KeyCode.A);
            Assert.Equal("English", Text("Game/Language/Value"));
            Assert.Equal(1, Singleton<InitializationScenesScript>.Instance.GameSetScriptableObject.Language);
            Press(KeyCode.D);
            Assert.Equal("简体中文", Text("Game/Language/Value"));
            Assert.Equal(0, Singleton<InitializationScenesScript>.Instance.GameSetScriptableObject.Language);
        }

        [Fact]
        public void FullScreenAndResolutionAreSavedAndApplied()
        {
            OpenSettings();
            // On the View tab, D reaches the full-screen row and two Returns switch it off.
            Press(KeyCode.E, KeyCode.E, KeyCode.D, KeyCode.Return, KeyCode.Return);
            Assert.False(Screen.fullScreen);
            // Reopened, D steps the resolution to 960*540. It is applied to the screen and saved
            // together with the windowed flag.
            Press(KeyCode.Escape, KeyCode.Return, KeyCode.D);

            Assert.Equal("960*540", Text("View/Resolution/Value"));
            Assert.Equal(960, Screen.width);
            Assert.Equal(540, Screen.height);
            Assert.False(Screen.fullScreen);
            Assert.Contains("\"resolutionX\":960,\"resolutionY\":540,\"FullScreen\":false", Saved("Resolution.json"));

            // The next start keeps the window mode, as Unity's player does.
            OpenSettings();
            Press(KeyCode.E, KeyCode.E);
            Assert.False(Screen.fullScreen);
            Assert.False(Get<Toggle>("View/FullScreen/Toggle").isOn);
            Assert.Contains("\"FullScreen\":false", Saved("Resolution.json"));
        }

        [Fact]
        public void ResolutionStartsFromTheScreenAndMapsBothWays()
        {
            // Saved as 960*540, the resolution row opens on that size rather than a default.
            OpenViewWithSavedSize("960", "540");
            Press(KeyCode.Return);
            Assert.Equal("960*540", Text("View/Resolution/Value"));

            // D from 960*540 goes to 1920*1080 and applies it. A goes back to 960.
            Press(KeyCode.D);
            Assert.Equal("1920*1080", Text("View/Resolution/Value"));
            Assert.Equal(1920, Screen.width);
            Assert.Equal(1080, Screen.height);
            Press(KeyCode.A);
            Assert.Equal(960, Screen.width);
        }

        [Fact]
        public void AScreenSizeTheMenuDoesNotListIsKeptWhenTheWindowOpensAndCloses()
        {
            OpenViewWithSavedSize("1280", "720");
            // 1280*720 is not among the menu's sizes, but the row shows it as it stands.
            Assert.Equal("1280*720", Text("View/Resolution/Value"));
            // Closing with Escape leaves the unlisted size on the screen and in the file.
            Press(KeyCode.Escape);

            Assert.Equal(1280, Screen.width);
            Assert.Equal(720, Screen.height);
            Assert.Contains("\"resolutionX\":1280,\"resolutionY\":720", Saved("Resolution.json"));
        }

        [Fact]
        public void RefreshRateCyclesBothWays()
        {
            OpenSettings();
            // On the View tab, two S presses reach the refresh-rate row and Return enters it.
            Press(KeyCode.E, KeyCode.E, KeyCode.S, KeyCode.S, KeyCode.Return);
            // Starting at 60, A gives 30, wraps to 120, then returns to 60. D then gives 120 and
            // wraps to 30, so the cycle is 30, 60, 120.
            foreach (string rate in new[] { "30", "120", "60" })
            {
                Press(KeyCode.A);
                Assert.Equal(rate, Text("View/RefreshRate/Value"));
            }
            foreach (string rate in new[] { "120", "30" })
            {
                Press(KeyCode.D);
                Assert.Equal(rate, Text("View/RefreshRate/Value"));
            }
            // The last value, 30, is applied and saved.
            Assert.Equal(30, Screen.refreshRate);
            Assert.Contains("\"ScreenRefreshRate\":30", Saved("Resolution.json"));
        }

        [Fact]
        public void AKeySlotCapturesTheNextKeyAndEscapeCancels()
        {
            OpenSettings();
            InputScriptableObject keys = Singleton<InitializationScenesScript>.Instance.InputScriptableObject;
            Image slot1 = Get<Image>("KeyBoard/ViewPoint/Down/Key1/Image");
            Image slot2 = Get<Image>("KeyBoard/ViewPoint/Down/Key2/Image");
            // The first visit shows the first row chosen, as the prefab holds it.
            Press(KeyCode.Q);
            // The cursor size, the highlight on the Up row and the scrollbar at the top (1) are
            // checked on the first visit to the tab.
            Assert.Equal(new Vector2(892f, 111f), Get<RectTransform>("KeyBoard/ViewPoint/Cursor").sizeDelta);
            Assert.True(window.Find("KeyBoard/ViewPoint/Up/HighLight").gameObject.activeSelf);
            Assert.Equal(1f, Get<Scrollbar>("KeyBoard/Scrollbar").value);
            // S moves to the Down row, and two Returns open slot 1 for capture. The slot shows its
            // current key S in red and isSetKey is raised.
            Press(KeyCode.S, KeyCode.Return, KeyCode.Return);
            Assert.Equal("KeyRed_S", slot1.sprite.name);
            Assert.True(SolratroSystem.isSetKey);

            Press(KeyCode.P);
            Assert.Equal(KeyCode.P, keys.DownKey[0]);
            Assert.Equal("Key_P", slot1.sprite.name);
            // The saved numbers are Unity KeyCode values: P is 112, DownArrow is 274 and None is
            // 0.
            Assert.Contains("\"DownKey\":[112,274,0]", Saved("Input.json"));

            // In slot 2, Escape cancels the capture. DownArrow stays bound and only the capture
            // ends, not the window.
            Press(KeyCode.D, KeyCode.Return, KeyCode.Escape);
            Assert.Equal("Key_DownArrow", slot2.sprite.name);
            Assert.Equal(KeyCode.DownArrow, keys.DownKey[1]);
            Assert.True(window.gameObject.activeSelf);

            // Closed, the menu moves down with the new key at once.
            Press(KeyCode.Escape, KeyCode.P);
            Assert.False(window.gameObject.activeSelf);
            // After the window closes, P moves the main menu down at once, from entry 1 to entry
            // 2.
            Assert.Equal(2, Field<int>(Object.FindObjectOfType<MainMenuManager>(), "menuCount"));
        }

        [Fact]
        public void AClickedSlotRebindsAfterKeyboardMovesAndTakesOneKey()
        {
            OpenSettings();
            InputScriptableObject keys = Singleton<InitializationScenesScript>.Instance.InputScriptableObject;
            var keyboard = Get<KeyBoardSettingMenuScript>("KeyBoard");
            // Button 21 is row 1 (Down), slot 1: clicked, left with the keyboard, clicked back, then clicked again.
            Press(KeyCode.Q);
            keyboard.MouseClickSecondMenu(21);
            Press(KeyCode.D);
            keyboard.MouseClickSecondMenu(21);
            Assert.False(SolratroSystem.isSetKey);
            keyboard.MouseClickSecondMenu(21);
            Assert.True(SolratroSystem.isSetKey);

            // Two keys down in one frame: the first one binds.
            Input.SetKey(KeyCode.G, true);
            Input.SetKey(KeyCode.P, true);
            Frames(1);
            Input.SetKey(KeyCode.G, false);
            Input.SetKey(KeyCode.P, false);
            // Slot 1 gets G, the other slots keep DownArrow and None, and capture ends after one
            // key.
            Assert.Equal(new[] { KeyCode.G, KeyCode.DownArrow, KeyCode.None }, keys.DownKey);
            Assert.False(SolratroSystem.isSetKey);
        }

        [Fact]
        public void ARebindGoesToItsRowsActionAndSlotAndTheSettingKeysFirstSlotIsKept()
        {
            OpenSettings();
            InputScriptableObject keys = Singleton<InitializationScenesScript>.Instance.InputScriptableObject;
            Press(KeyCode.Q);
            // Eleven S presses from the Up row reach the row bound to SettingKey.
            for (int i = 0; i < 11; i++)
            {
                Press(KeyCode.S);
            }
            // Returning on that row's first slot does not start a capture, so its Escape binding
            // cannot be replaced there.
            Press(KeyCode.Return, KeyCode.Return);
            Assert.False(SolratroSystem.isSetKey);

            // D moves to slot 2, where capture works. G lands in SettingKey's slot 2, and the
            // neighbouring MenuKey row is untouched.
            Press(KeyCode.D, KeyCode.Return, KeyCode.G);
            Assert.Equal(new[] { KeyCode.Escape, KeyCode.G, KeyCode.None }, keys.SettingKey);
            Assert.Equal(new[] { KeyCode.Tab, KeyCode.None, KeyCode.None }, keys.MenuKey);
            Assert.Equal("Key_G", Get<Image>("KeyBoard/ViewPoint/Setting/Key2/Image").sprite.name);
        }

        /// <summary>Scene 2 with the player character; Tab opens the state menu.</summary>
        private UI_Mode1MenuScript OpenStateMenu()
        {
            Start(2);
            // Thirty frames let scene 2 settle before Tab. The lookup comes after Tab because
            // FindObjectOfType skips inactive objects.
            Frames(30);
            Press(KeyCode.Tab);
            return Object.FindObjectOfType<UI_Mode1MenuScript>();
        }

        [Fact]
        public void TabOpensTheStateMenuWithTimeStoppedAndClosesIt()
        {
            UI_Mode1MenuScript menu = OpenStateMenu();
            // Time stops while the state menu is open and starts again at 1 when Tab closes it.
            Assert.Equal(0f, Time.timeScale);
            Assert.True(menu.gameObject.activeInHierarchy);
            Assert.True(menu.transform.Find("Heart").GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("PoundingHeart1"));
            // Slot 4 shows the held baguette and slot 5 shows the empty sprite.
            Assert.Equal("Weapon_Baguette", menu.transform.Find("WeaponList/Slot4").GetComponent<Image>().sprite.name);
            Assert.Equal("WeaponNone", menu.transform.Find("WeaponList/Slot5").GetComponent<Image>().sprite.name);

            Press(KeyCode.Tab);
            Assert.Equal(1f, Time.timeScale);
            Assert.False(menu.gameObject.activeSelf);
        }

        [Fact]
        public void ItemPagesPageForwardAndBackToTheFirstItem()
        {
            Start(2);
            Frames(30);
            bool[] shown = Singleton<ItemActionGroupSystem>.Instance.itemActionScriptableObject._isShowItem;
            // Flags are set before Tab so the menu is built from them: index 0 and indices 18 to
            // 26, ten items in all.
            shown[0] = true;
            for (int i = 18; i < 27; i++)
            {
                shown[i] = true;
            }
            Press(KeyCode.Tab);
            var menu = Object.FindObjectOfType<UI_Mode1MenuScript>();
            Image[] boxes = Field<Image[]>(menu, "itemImage");
            // S, S and Return enter the item list, and three D presses select box 3. Its text is
            // the one EscapeCharacter produces for 1_003.
            Press(KeyCode.S, KeyCode.S, KeyCode.Return, KeyCode.D, KeyCode.D, KeyCode.D);
            Assert.Equal("Item_D_001", boxes[0].sprite.name);
            TextMeshProUGUI information = Field<TextMeshProUGUI>(menu, "_itemInformationText");
            Assert.Equal(Singleton<ItemInformationCharacterDataBase>.Instance.EscapeCharacter("1_003"), information.text);

            // One more D turns the page. The next page holds 1_008 and 1_009, and box 2 is empty.
            Press(KeyCode.D);
            Assert.Equal("Item_1_008", boxes[0].sprite.name);
            Assert.Equal("Item_1_009", boxes[1].sprite.name);
            Assert.Equal("ItemNone", boxes[2].sprite.name);

            // A turns back to the first page, with 1_003 again in box 3 and secondMenuNumber at 4.
            Press(KeyCode.A);
            Assert.Equal("Item_D_001", boxes[0].sprite.name);
            Assert.Equal("Item_1_003", boxes[3].sprite.name);
            Assert.Equal(4, Field<int>(menu, "secondMenuNumber"));
        }

        [Fact]
        public void TheStateMenusSettingsEntryOpensTheOptionsAndEscapeClosesThem()
        {
            UI_Mode1MenuScript menu = OpenStateMenu();
            // Three S presses reach the settings entry. Opening it hides the state menu and sets
            // optionsWindowOpen.
            Press(KeyCode.S, KeyCode.S, KeyCode.S, KeyCode.Return);
            window = Object.FindObjectOfType<SettingScript>().transform;
            Assert.True(window.gameObject.activeSelf);
            Assert.False(menu.gameObject.activeSelf);
            Assert.True(Singleton<CharacterControllerManager>.Instance.optionsWindowOpen);

            // Escape goes back to the state menu and Tab closes it; opened again, Escape closes it.
            Press(KeyCode.Escape);
            Assert.False(window.gameObject.activeSelf);
            Assert.True(menu.gameObject.activeSelf);
            // Back on the state menu, time stays stopped until Tab closes it.
            Assert.Equal(0f, Time.timeScale);
            Assert.False(Singleton<CharacterControllerManager>.Instance.optionsWindowOpen);
            Press(KeyCode.Tab);
            Assert.False(menu.gameObject.activeSelf);
            Assert.Equal(1f, Time.timeScale);
            Press(KeyCode.Tab, KeyCode.Escape);
            Assert.False(menu.gameObject.activeSelf);
            Assert.False(window.gameObject.activeSelf);
            Assert.Equal(1f, Time.timeScale);
        }

        [Fact]
        public void EscapeOpensAndClosesTheOptionsOnceNoRowIsOpen()
        {
            Start(2);
            Frames(30);
            // With no row open, Escape opens the options and stops time.
            Press(KeyCode.Escape);
            window = Object.FindObjectOfType<SettingScript>().transform;
            Assert.True(window.gameObject.activeSelf);
            Assert.Equal(0f, Time.timeScale);

            // The room's background sound and music effect follow the Sound tab: BGS down a step, ME muted.
            Press(KeyCode.D, KeyCode.Return, KeyCode.Return, KeyCode.A, KeyCode.Escape, KeyCode.Escape);
            Assert.True(window.gameObject.activeSelf);
            Assert.False(Get<SoundSettingMenuScript>("Sound").FirstMenuSelect);
            // S reaches the next row. Return, D and Return mute the music effect, while A had
            // taken BGS from 0.8 to 0.79. The room BGM stays at 0.8.
            Press(KeyCode.S, KeyCode.A, KeyCode.Return, KeyCode.D, KeyCode.Return, KeyCode.Escape);
            Frames(1);
            Assert.Equal(0.79f, GameObject.Find("BGS_Room").GetComponent<AudioSource>().volume, 3);
            Assert.Equal(0f, GameObject.Find("ME_Room").GetComponent<AudioSource>().volume);
            Assert.Equal(0.8f, GameObject.Find("BGM_Room").GetComponent<AudioSource>().volume, 3);
            // With nothing selected, Escape closes the window and time runs at 1 again.
            Press(KeyCode.Escape);
            Assert.False(window.gameObject.activeSelf);
            Assert.Equal(1f, Time.timeScale);
        }
    }
}
