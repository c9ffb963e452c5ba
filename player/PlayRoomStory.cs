// Build index 2, the dialogue: the story window under its own
// canvas, wired as StoryTextSystem reads it; SkillDataBase; and the story triggers with what they are
// wired to, in a row of their own past the room's other objects: an EnterStoryTrigger, two NPCs talked
// to with Use (TalkTrigger + TalkStoryTrigger, and a QuickModeStoryTrigger), Demo0225Story_01 (walk
// in) and Demo0225Story_26 (an NPC) with its fireworks. The text lookups (EscapeCharacterDataBase,
// ItemInformationCharacterDataBase) are singletons the code makes on first use.
using System.Collections.Generic;
using Febucci.UI;
using Febucci.UI.Examples;
using SolratroAdventure;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using static Player.Scenes;

namespace Player
{
    public static partial class PlayRoom
    {
        /// <summary>Where the story triggers stand on the floor, between the room and the enemies.</summary>
        public const float StoryEnterX = 62f, StoryTalkX = 67f, StoryQuickX = 72f, StoryDemo01X = 77f, StoryDemo26X = 82f;

        static partial void BuildStory()
        {
            BuildStoryWindow();
            // The item table's system starts before SkillDataBase, whose first lookup reads a ticket count.
            _ = Singleton<ItemActionGroupSystem>.Instance;
            var skills = new GameObject("SkillDataBase").AddComponent<SkillDataBase>();
            skills.skillInformationTextScriptableObjects = new SkillInformationTextScriptableObject[1];

            var headA = Resources.Load<StoryHeadImageScriptableObject>("Scriptable/Story/HeadImage/HeadA");
            var headB = Resources.Load<StoryHeadImageScriptableObject>("Scriptable/Story/HeadImage/HeadB");

            var enter = StoryTrigger<EnterStoryTrigger>("StoryEnterTrigger", StoryEnterX, "PlayRoom_Enter_", headA);
            enter.gameObject.AddComponent<BoxCollider2D>().isTrigger = true;
            enter.GetComponent<BoxCollider2D>().size = new Vector2(1f, 3f);

            var talk = StoryTrigger<TalkStoryTrigger>("StoryNPC", StoryTalkX, "PlayRoom_Talk_", headA);
            Set(talk, "isOnStartAbsPosition", true);
            Set(talk, "absoluteStoryWindowPosition", AbsoluteStoryWindowPosition.Center);
            TalkTrigger(talk);

            var quick = StoryTrigger<QuickModeStoryTrigger>("QuickNPC", StoryQuickX, "PlayRoom_Quick_", headA);
            Set(quick, "_maxTestIndex", 3);
            Set(quick, "_isUseQuickSetImage", true);
            Set(quick, "_characterID", new[] { 0, 0, 0, 0 });
            Set(quick, "_imageID", new[] { 1, 2, 3, 4 });
            TalkTrigger(quick);

            var demo01 = StoryTrigger<Demo0225Story_01>("Demo0225Story_01", StoryDemo01X, "Demo0225Story_01_", headA, headB);
            demo01.gameObject.AddComponent<BoxCollider2D>().isTrigger = true;
            demo01.GetComponent<BoxCollider2D>().size = new Vector2(1f, 3f);

            var demo26 = StoryTrigger<Demo0225Story_26>("Demo0225Story_26", StoryDemo26X, "Demo0225Story_26_", headA);
            Set(demo26, "_maxTestIndex", 2);
            TalkTrigger(demo26);
            // The fireworks: shown when the talk has closed, hidden again by its animation's Recover event.
            var fireworks = new GameObject("Fireworks");
            fireworks.transform.SetParent(demo26.transform, false);
            fireworks.transform.localPosition = new Vector3(0f, 4f, 0f);
            var fireworkEvent = fireworks.AddComponent<Demo0225Story_26_ForFireworkEvent>();
            Set(fireworkEvent, "demo0225Story_26", demo26);
            Set(fireworkEvent, "audioSound", Resources.Load<GameObject>("Scriptable/Story/Sound/FireworksSound"));
            fireworks.SetActive(false);
            Character character = Character != null ? Character.GetComponent<Character>() : null;
            Set(demo26, "anim", fireworks);
            Set(demo26, "character", character);
            // The scene's addition: the same fireworks follow the first talk that closes.
            var addition = new GameObject("Demo0225Story_26_AddtionEvent").AddComponent<Demo0225Story_26_AddtionEvent>();
            Set(addition, "anim", fireworks);
            Set(addition, "character", character);
        }

        /// <summary>The story window: background and line images, portrait, typed text with its voice, name, arrow, skip gauge.</summary>
        private static void BuildStoryWindow()
        {
            GameObject canvas = UI("StoryCanvas", null, new Vector3(480f, 270f, 0f));
            GameObject window = UI("StoryWindow", canvas, canvas.transform.position);
            ((RectTransform)window.transform).sizeDelta = new Vector2(0f, 300f);
            var background = UI("Background", window, window.transform.position).AddComponent<Image>();
            var line = UI("BackgroundLine", window, window.transform.position).AddComponent<Image>();
            GameObject face = UI("Face", window, window.transform.position + new Vector3(-300f, 0f, 0f));
            face.AddComponent<Image>();
            face.SetActive(false);
            GameObject text = UI("Text", window, window.transform.position + new Vector3(145f, 0f, 0f));
            text.AddComponent<TextMeshProUGUI>();
            text.AddComponent<TextAnimatorPlayer>();
            text.AddComponent<AudioSource>().playOnAwake = false;
            text.AddComponent<TAnimSoundWriter>();
            text.SetActive(false);
            GameObject name = UI("Name", window, window.transform.position + new Vector3(145f, 110f, 0f));
            name.AddComponent<TextMeshProUGUI>();
            name.SetActive(false);
            GameObject arrow = UI("Arrow", window, window.transform.position + new Vector3(360f, -110f, 0f));
            arrow.AddComponent<Image>().sprite = Blank("StoryArrow");
            arrow.SetActive(false);
            var skip = new Image[2];
            for (int i = 0; i < 2; i++)
            {
                skip[i] = UI(i == 0 ? "SkipGauge" : "SkipGaugeFill", window, window.transform.position + new Vector3(360f, 130f, 0f)).AddComponent<Image>();
                skip[i].sprite = Blank(i == 0 ? "SkipGauge" : "SkipGaugeFill");
                skip[i].fillAmount = 0f;
            }

            var story = window.AddComponent<StoryTextSystem>();
            Set(story, "textAnimatorPlayer", text.GetComponent<TextAnimatorPlayer>());
            Set(story, "text", text.GetComponent<TextMeshProUGUI>());
            Set(story, "characterName", name.GetComponent<TextMeshProUGUI>());
            Set(story, "animSoundWriter", text.GetComponent<TAnimSoundWriter>());
            Set(story, "faceImage", face.GetComponent<Image>());
            Set(story, "_storyTextScriptableObject", Resources.Load<StoryTextScriptableObject>("Scriptable/Story/StoryTextScriptableObject"));
            Set(story, "_backgroundScriptObject", Resources.Load<StoryWindowBackgroundScriptObject>("Scriptable/Story/StoryWindowBackground"));
            Set(story, "backgroundSprite", background);
            Set(story, "backgroundImageLine", line);
            Set(story, "_arrowObject", arrow);
            story.skipImageGroup = skip;
        }

        /// <summary>A story trigger on its own object with its text path, portraits, voice and arrow.</summary>
        private static T StoryTrigger<T>(string name, float x, string textFile, params StoryHeadImageScriptableObject[] heads) where T : BaseStoryTrigger
        {
            var go = new GameObject(name);
            go.transform.position = new Vector3(x, 1.5f, 0f);
            var trigger = go.AddComponent<T>();
            Set(trigger, "_headImage", new List<StoryHeadImageScriptableObject>(heads));
            Set(trigger, "_characterSound", new List<StoryCharacterSoundScriptableObject> { Resources.Load<StoryCharacterSoundScriptableObject>("Scriptable/Story/CharacterSound/Voice") });
            Set(trigger, "_arrowScriptObject", Resources.Load<StoryWindowArrowScriptObject>("Scriptable/Story/StoryWindowArrow"));
            Set(trigger, "_textPath", "Scriptable/Story/Text/" + textFile);
            return trigger;
        }

        /// <summary>The child "TalkTrigger" of an NPC: Use while standing at it talks through the NPC's story.</summary>
        private static void TalkTrigger(TalkStoryTrigger story)
        {
            GameObject go = new GameObject("TalkTrigger");
            go.transform.SetParent(story.transform, false);
            go.AddComponent<BoxCollider2D>().isTrigger = true;
            go.GetComponent<BoxCollider2D>().size = new Vector2(2f, 3f);
            GameObject icon = new GameObject("KeyIcon");
            icon.transform.SetParent(go.transform, false);
            icon.transform.localPosition = new Vector3(0f, 2f, 0f);
            icon.AddComponent<SpriteRenderer>().sprite = Blank("UseKeyIcon");
            icon.SetActive(false);
            var talk = go.AddComponent<TalkTrigger>();
            Set(talk, "_targetTalkStoryTrigger", story);
            Set(talk, "_talkTrigger", true);
            Set(talk, "_itemTakeKeyIcon", icon);
        }
    }
}
