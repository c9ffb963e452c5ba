// The dialogue and the text lookups, through scene 2 as the player program builds it.
using System.IO;
using Player;
using SolratroAdventure.Controller;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Each test boots scene 2 and reads the StoryTextSystem singleton through the helpers below.
    /// The window's width serves as its open state: 0 closed, 800 fully open.
    /// </summary>
    public class StoryTests : GameTest
    {
        /// <summary>
        /// Expands tag placeholders, such as the key icon and ticket tags, through the
        /// EscapeCharacterDataBase singleton.
        /// </summary>
        private static string Escape(string text) => Singleton<EscapeCharacterDataBase>.Instance.EscapeCharacter(text);

        private static StoryTextSystem Story => Singleton<StoryTextSystem>.Instance;

        /// <summary>
        /// The sizeDelta width is between 0 and 800 while the window grows or shrinks.
        /// </summary>
        private static float Width => ((RectTransform)Story.transform).sizeDelta.x;

        /// <summary>
        /// These helpers read the system's text, name, portrait and arrow fields by name. Renaming
        /// any of those fields breaks the tests only when they run.
        /// </summary>
        private static TMP_Text Line => Field<TextMeshProUGUI>(Story, "text");

        private static string Name => Field<TextMeshProUGUI>(Story, "characterName").text;

        private static string Face => Field<Image>(Story, "faceImage").sprite.name;

        private static bool Arrow => Field<GameObject>(Story, "_arrowObject").activeSelf;

        private static BaseController Controller => PlayRoom.Character.GetComponent<BaseController>();

        /// <summary>Scene 2 with the player standing at x.</summary>
        private void StandAt(float x)
        {
            // Two frames after loading, the player is moved; the three frames after that let any
            // trigger at the new spot react.
            Start(2);
            Frames(2);
            PlayRoom.Character.transform.position = new Vector3(x, 1.2f, 0f);
            Frames(3);
        }

        /// <summary>Completes the typing (Attack), then goes on (Attack on the arrow).</summary>
        private static void Next()
        {
            // Two presses per line are needed because the first only completes the typing. If a
            // line had already finished typing, the first press would advance and the second would
            // complete the next line instead.
            Press(KeyCode.J);
            Press(KeyCode.J);
        }

        [Fact]
        public void WalkingIntoTheTriggerPlaysItsLinesAndGivesControlBack()
        {
            // Starting three units short of StoryEnterX, 30 frames of D walk the player into the
            // trigger, which takes control away.
            StandAt(PlayRoom.StoryEnterX - 3f);
            Commands.Hold(KeyCode.D, 30);
            Assert.False(Controller.ControllerEnable);
            Frames(10);
            // Ten frames in, the window is only partly open. By 35 frames it is 800 wide at y 174,
            // with the first line still typing and a voice clip playing.
            Assert.InRange(Width, 1f, 799f);
            Frames(25);

            Assert.Equal(800f, Width);
            Assert.Equal(174f, Story.transform.localPosition.y);
            Assert.Equal(("HeadA_00", "路人"), (Face, Name));
            Assert.StartsWith("按<sprite=\"Key2\" name=\"J\">继续", Line.text);
            Assert.InRange(Line.maxVisibleCharacters, 1, 10);
            Assert.StartsWith("Voice_", Line.GetComponent<AudioSource>().lastOneShot.name);
            Next();
            Assert.Equal(("HeadA_01", "索拉"), (Face, Name));
            Assert.StartsWith("用<sprite=\"Key2\" name=\"A\"><sprite=\"Key2\" name=\"D\">走路", Line.text);
            // The first Next reached index 1, so these 13 advances reach index 14, the fifteenth
            // and last line.
            for (int line = 2; line < 15; line++)
            {
                Next();
            }
            Assert.Equal(("HeadA_14", "走进来的对话第十五句。"), (Face, Line.text));
            // Advancing past the last line closes the window. After 16 frames its width is 0 and
            // control is back.
            Next();
            Frames(16);

            Assert.Equal(0f, Width);
            Assert.True(Controller.ControllerEnable);
        }

        [Fact]
        public void AttackOrJumpCompletesTheLineOnlyAttackOnTheArrowGoesOnAndHeldEscapeSkips()
        {
            // Standing exactly at StoryEnterX starts the story without walking, and 40 frames open
            // the window.
            StandAt(PlayRoom.StoryEnterX);
            Frames(40);
            // K (jump) only completes a line; a second K leaves the speaker unchanged. J advances
            // when the arrow shows and completes the line while typing.
            Press(KeyCode.K);
            Assert.True(Arrow);
            Press(KeyCode.K);
            Assert.Equal("路人", Name);
            Press(KeyCode.J);
            Assert.Equal("索拉", Name);
            Assert.False(Arrow);
            Press(KeyCode.J);
            Assert.True(Arrow);
            Assert.Equal("索拉", Name);

            // After the 30-frame hold and one more frame, the gauge reads 0 and the window is
            // open. Another 39 frames bring the gauge to 0.9–0.99 with the window still open, and
            // two more frames skip the story.
            Commands.Hold(KeyCode.Escape, 30);
            Frames(1);
            Image[] gauge = Story.skipImageGroup;
            Assert.Equal(0f, gauge[1].fillAmount);
            Assert.Equal(800f, Width);
            Commands.Hold(KeyCode.Escape, 39);
            Assert.InRange(gauge[1].fillAmount, 0.9f, 0.99f);
            Assert.Equal(800f, Width);
            Commands.Hold(KeyCode.Escape, 2);
            Frames(15);

            Assert.Equal(0f, Width);
            Assert.True(Controller.ControllerEnable);
            // A finished skip leaves skipStory null.
            Assert.Null(Story.skipStory);
        }

        [Fact]
        public void WindowGoesWhereTheLineTheTriggerOrTheTargetOnScreenSaysAndStaysInBetween()
        {
            Start(2);
            Frames(2);
            // With AbsolutePosition on, the line's id alone sets y: ids 0 and 7 give -174, id 1
            // gives 174 and id 2 gives 0.
            Story.AbsolutePosition = true;
            foreach (var (id, y) in new[] { (0, -174f), (1, 174f), (2, 0f), (7, -174f) })
            {
                Story.SetAbsoluteStoryWindowPosition(id);
                Story.MoveWindowPosition();
                Assert.Equal(y, Story.transform.localPosition.y);
            }
            Story.AbsolutePosition = false;
            Camera camera = Camera.main;
            var target = new GameObject("Target");
            Story.TriggerGameObjectPosition = target;
            // At screen y 300 the window keeps its side: -174 after 400, and 174 after 200. The
            // middle band therefore does not flip the window.
            foreach (var (screenY, y) in new[] { (400f, -174f), (300f, -174f), (200f, 174f), (300f, 174f) })
            {
                // Turns a screen height into a world y for the orthographic camera. At screenY =
                // Screen.height / 2 the offset is 0, and at Screen.height it is one
                // orthographicSize above the camera.
                target.transform.position = camera.transform.position + new Vector3(0f, (screenY / Screen.height - 0.5f) * 2f * camera.orthographicSize, 0f);
                Story.MoveWindowPosition();
                Assert.Equal(y, Story.transform.localPosition.y);
            }
            // A shake started and stopped leaves the window where it was placed.
            Story.StartShake();
            Frames(6);
            Story.StopShake();
            Assert.Equal(174f, Story.transform.localPosition.y);
        }

        [Fact]
        public void Demo0225Story01PlaysTwentySevenLinesAcrossTwoPortraitSetsOneAnimated()
        {
            StandAt(PlayRoom.StoryDemo01X);
            Frames(35);
            Assert.Equal(("HeadA_14", "索拉"), (Face, Name));
            // Seven advances from index 0 reach index 7, the eighth line.
            for (int line = 1; line < 8; line++)
            {
                Next();
            }
            Assert.Equal("HeadA_07", Face);
            // Index 8 switches to the second portrait set.
            Next();
            Assert.Equal("HeadB_01", Face);
            // Thirteen more advances reach index 21, whose portrait plays through an Animator
            // whose controller is named HeadB_16.
            for (int line = 9; line < 22; line++)
            {
                Next();
            }
            Animator animated = Field<Image>(Story, "faceImage").GetComponent<Animator>();
            Assert.Equal("HeadB_16", animated.runtimeAnimatorController.name);
            // Leaving the animated line removes the Animator again, so index 22 shows a static
            // portrait.
            Next();
            Assert.Null(Field<Image>(Story, "faceImage").GetComponent<Animator>());
            Assert.Equal("HeadA_01", Face);
            // Four more advances reach index 26, the 27th and last line.
            for (int line = 23; line < 27; line++)
            {
                Next();
            }
            Assert.Equal(("HeadA_15", "演示剧情第二十七句。"), (Face, Line.text));
            Next();
            Frames(16);
            Assert.Equal(0f, Width);
            Assert.True(Controller.ControllerEnable);
        }

        [Fact]
        public void UseAtTheNpcTurnsBothToFaceEachOtherAndTalksFromWhereTheTriggerPlacesIt()
        {
            // Half a unit past StoryTalkX, F (Use) sets both the player and the StoryNPC to a
            // negative x scale and takes control away.
            StandAt(PlayRoom.StoryTalkX + 0.5f);
            Press(KeyCode.F);

            Assert.True(PlayRoom.Character.transform.localScale.x < 0f);
            Assert.True(GameObject.Find("StoryNPC").transform.localScale.x < 0f);
            Assert.False(Controller.ControllerEnable);
            // Ten frames in, the window sits at y 0; by 35 frames it has moved to 174.
            Frames(10);
            Assert.Equal(0f, Story.transform.localPosition.y);
            Frames(25);
            Assert.Equal(174f, Story.transform.localPosition.y);
            Assert.Equal(("HeadA_00", "老板"), (Face, Name));
            Assert.StartsWith("站在人旁边按<sprite=\"Key2\" name=\"F\">说话", Line.text);
        }

        [Fact]
        public void QuickModeWalksItsLinesWithTheirPortraitsAndStartsOverNextTime()
        {
            StandAt(PlayRoom.StoryQuickX);
            Press(KeyCode.F);
            Frames(35);
            var quick = Object.FindObjectOfType<QuickModeStoryTrigger>();
            for (int line = 0; line < 4; line++)
            {
                // Speakers alternate: 同事 on even lines and 索拉 on odd lines, with portraits
                // HeadA_00 to HeadA_03.
                Assert.Equal(($"HeadA_0{line}", line % 2 == 0 ? "同事" : "索拉"), (Face, Name));
                Next();
            }
            Frames(16);

            Assert.Equal(0f, Width);
            // After the last line, _storyTextIndex is back at 0, so the next use starts from the
            // first line again.
            Assert.Equal(0, Field<int>(quick, "_storyTextIndex"));
            Assert.True(Controller.ControllerEnable);
        }

        [Fact]
        public void Demo0225Story26ShowsTheFireworksAfterTheWindowClosesUntilTheirRecoverEvent()
        {
            StandAt(PlayRoom.StoryDemo26X);
            Press(KeyCode.F);
            Frames(35);
            for (int line = 0; line < 3; line++)
            {
                Next();
            }
            Frames(16);
            // The fireworks stay hidden 16 frames after the last line and appear 12 frames later,
            // while control stays off.
            GameObject fireworks = GameObject.Find("Demo0225Story_26").transform.Find("Fireworks").gameObject;
            Assert.False(fireworks.activeSelf);
            Frames(12);

            Assert.True(fireworks.activeSelf);
            Assert.False(Controller.ControllerEnable);
            // The events are sent by name as the animation would send them. PlaySound starts a
            // FireworksSound clone under the SoundEffectManager, and Recover hides the fireworks
            // and gives control back.
            Commands.SendEvent("Fireworks", "PlaySound", null);
            Assert.True(Singleton<SoundEffectManager>.Instance.transform.Find("FireworksSound(Clone)").GetComponent<AudioSource>().isPlaying);
            Commands.SendEvent("Fireworks", "Recover", null);
            Assert.False(fireworks.activeSelf);
            Assert.True(Controller.ControllerEnable);
        }

        [Fact]
        public void TextLookupsGiveKeyIconsTicketsItemAndSkillTexts()
        {
            Start(2);
            Frames(2);
            var items = Singleton<ItemActionGroupSystem>.Instance;
            // SelectDataForIDGetIndex maps the id to its slot in item_Vaule. Setting that slot to
            // 3 gives the ticket tag and the 1_010 text a count to show.
            items.itemActionScriptableObject.item_Vaule[items.SelectDataForIDGetIndex("1_010")] = 3;

            // The attack tag becomes the J key sprite and the ticket tag the held count, 3.
            Assert.Equal("<sprite=\"Key2\" name=\"J\"> x3", Escape("<Solratro_AttackKeyIcon> x<Lily's_Virtual_Concert_Tickets>"));
            Assert.StartsWith("鱼类终结者\n", Singleton<ItemInformationCharacterDataBase>.Instance.EscapeCharacter("1_001"));
            Assert.EndsWith("目前手里有3张。", Singleton<ItemInformationCharacterDataBase>.Instance.EscapeCharacter("1_010"));
            Assert.Equal("攻击：按<sprite=\"Key2\" name=\"J\">挥动武器。", Singleton<SkillDataBase>.Instance.SkillInformationText("001"));
            // A skill id with no text gives null.
            Assert.Null(Singleton<SkillDataBase>.Instance.SkillInformationText("101"));
        }

        [Fact]
        public void KeyTagsFollowTheBoundKeyAndThePadKind()
        {
            Start(2);
            Frames(2);
            // Rebinding attack to P and dash to Space changes their icons. Space is drawn from the
            // Key sprite set rather than Key2.
            InputScriptableObject keys = Singleton<SolratroInput>.Instance._inputScriptableObject;
            keys.AttackKey[0] = KeyCode.P;
            keys.DashKey[0] = KeyCode.Space;
            const string tags = "<Solratro_AttackKeyIcon><Solratro_DashKeyIcon><Solratro_UpKeyIcon>";

            Assert.Equal("<sprite=\"Key2\" name=\"P\"><sprite=\"Key\" name=\"Space\"><sprite=\"Key2\" name=\"W\">", Escape(tags));
            var pad = Singleton<InputKeyGamePadCheck>.Instance;
            // With Pad as the last input mode, every tag uses Key4 sprites whose names depend on
            // the pad kind. The up tag gets the same sprite for Xbox and PS.
            pad.lastInputModeKeyOrPad = LastInputModeKeyOrPad.Pad;
            pad.gamePadMode = GamePadMode.Xbox;
            Assert.Equal("<sprite=\"Key4\" name=\"12px_con1_18\"><sprite=\"Key4\" name=\"12px_con1_14\"><sprite=\"Key4\" name=\"12px_con1_4\">", Escape(tags));
            pad.gamePadMode = GamePadMode.PS;
            Assert.Equal("<sprite=\"Key4\" name=\"12px_con1_13\"><sprite=\"Key4\" name=\"12px_con1_1\"><sprite=\"Key4\" name=\"12px_con1_4\">", Escape(tags));
        }

        [Fact]
        public void LanguageOneLoadsTheEnglishFiles()
        {
            Start(2);
            string gameSet = Path.Combine(DataPath, "Set/GameSet.json");
            // The first start wrote GameSet.json, so the language can be set to 1 before the
            // second start reads it.
            File.WriteAllText(gameSet, File.ReadAllText(gameSet).Replace("\"Language\":0", "\"Language\":1"));
            Start(2);
            Frames(2);

            // Reloading the enter story after the change gives the same 15 lines with English
            // names.
            Singleton<StoryTextSystem>.Instance.LoadSoText("Scriptable/Story/Text/PlayRoom_Enter_");
            StoryTextScriptableObject lines = Field<StoryTextScriptableObject>(Singleton<StoryTextSystem>.Instance, "_storyTextScriptableObject");
            Assert.Equal(15, lines.storyText.Count);
            Assert.Equal("Passer-by", lines.characterName[0]);
            Assert.Equal("Attack: press <sprite=\"Key2\" name=\"J\"> to swing the weapon.", Singleton<SkillDataBase>.Instance.SkillInformationText("001"));
            Assert.StartsWith("Fish Terminator", Singleton<ItemInformationCharacterDataBase>.Instance.EscapeCharacter("1_001"));
            // The English 1_002 text starts with a carriage-return line break, while the Chinese
            // 1_001 text above uses a bare newline.
            Assert.StartsWith("Multi-purpose Tactical Shovel\r\n", Singleton<ItemInformationCharacterDataBase>.Instance.EscapeCharacter("1_002"));
        }
    }
}
