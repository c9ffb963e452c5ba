// Issue 8: the dialogue (J22) and the text lookups (J23), through scene 2 as the player program builds it.
using System.IO;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class StoryTests : GameTest
    {
        private static string Escape(string text) => Singleton<EscapeCharacterDataBase>.Instance.EscapeCharacter(text);

        [Fact]
        public void TextLookupsGiveKeyIconsTicketsItemAndSkillTexts()
        {
            Start(2);
            Frames(2);
            var items = Singleton<ItemActionGroupSystem>.Instance;
            items.itemActionScriptableObject.item_Vaule[items.SelectDataForIDGetIndex("1_010")] = 3;

            Assert.Equal("<sprite=\"Key2\" name=\"J\"> x3", Escape("<Solratro_AttackKeyIcon> x<Lily's_Virtual_Concert_Tickets>"));
            Assert.StartsWith("鱼类终结者\n", Singleton<ItemInformationCharacterDataBase>.Instance.EscapeCharacter("1_001"));
            Assert.EndsWith("目前手里有3张。", Singleton<ItemInformationCharacterDataBase>.Instance.EscapeCharacter("1_010"));
            Assert.Equal("攻击：按<sprite=\"Key2\" name=\"J\">挥动武器。", Singleton<SkillDataBase>.Instance.SkillInformationText("001"));
            Assert.Null(Singleton<SkillDataBase>.Instance.SkillInformationText("101"));
        }

        [Fact]
        public void KeyTagsFollowTheBoundKeyAndThePadKind()
        {
            Start(2);
            Frames(2);
            InputScriptableObject keys = Singleton<SolratroInput>.Instance._inputScriptableObject;
            keys.AttackKey[0] = KeyCode.P;
            keys.DashKey[0] = KeyCode.Space;
            const string tags = "<Solratro_AttackKeyIcon><Solratro_DashKeyIcon><Solratro_UpKeyIcon>";

            Assert.Equal("<sprite=\"Key2\" name=\"P\"><sprite=\"Key\" name=\"Space\"><sprite=\"Key2\" name=\"W\">", Escape(tags));
            var pad = Singleton<InputKeyGamePadCheck>.Instance;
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
            File.WriteAllText(gameSet, File.ReadAllText(gameSet).Replace("\"Language\":0", "\"Language\":1"));
            Start(2);
            Frames(2);

            Singleton<StoryTextSystem>.Instance.LoadSoText("Scriptable/Story/Text/PlayRoom_Enter_");
            StoryTextScriptableObject lines = Field<StoryTextScriptableObject>(Singleton<StoryTextSystem>.Instance, "_storyTextScriptableObject");
            Assert.Equal(15, lines.storyText.Count);
            Assert.Equal("Passer-by", lines.characterName[0]);
            Assert.Equal("Attack: press <sprite=\"Key2\" name=\"J\"> to swing the weapon.", Singleton<SkillDataBase>.Instance.SkillInformationText("001"));
            Assert.StartsWith("Fish Terminator", Singleton<ItemInformationCharacterDataBase>.Instance.EscapeCharacter("1_001"));
        }
    }
}
