// Stand-in for Febucci's Text Animator: TextAnimatorPlayer (on TAnimPlayerBase) types its text into
// the TMP_Text of its GameObject at a fixed rate of game time, revealing it through
// maxVisibleCharacters, and raises onTextShowed once all is shown. Driven by Engine.FrameUpdate (after
// Update, as the package's coroutine); SkipTypewriter shows the rest at that next step.
// Tags (<...>, {...}) count as no characters, a <sprite> as one. TAnimSoundWriter (the package's
// example) plays one of its clips on request.
using System;
using System.Collections.Generic;
using Febucci.UI.Core;
using Febucci.UI.Core.Parsing;
using TMPro;
using UnityEngine;
using UnityEngine.Events;

namespace Febucci.UI.Core.Parsing
{
    public static class TagParser
    {
        /// <summary>Characters the text shows: tags are skipped, a TMP &lt;sprite&gt; counts as one.</summary>
        public static int VisibleLength(string text) => VisibleLength(text, int.MaxValue, out _);

        /// <summary>The shown characters counted up to limit; end is where the next shown one starts (the text's length when none does).</summary>
        public static int VisibleLength(string text, int limit, out int end)
        {
            int count = 0;
            for (end = 0; end < text.Length; end++)
            {
                char open = text[end];
                int close = open == '<' ? text.IndexOf('>', end) : open == '{' ? text.IndexOf('}', end) : -1;
                if (close < 0 || string.CompareOrdinal(text, end, "<sprite", 0, 7) == 0)
                {
                    if (count == limit)
                    {
                        return count;
                    }
                    count++;
                }
                end = Math.Max(end, close);
            }
            return count;
        }
    }
}

namespace Febucci.UI.Core
{
    public abstract class TAnimPlayerBase : MonoBehaviour
    {
        private const float CharactersPerSecond = 40f;
        private static readonly List<TAnimPlayerBase> typing = new List<TAnimPlayerBase>();

        public UnityEvent onTextShowed = new UnityEvent();

        [NonSerialized] private string shownText = "";
        [NonSerialized] private int length;
        [NonSerialized] private float visible;

        static TAnimPlayerBase()
        {
            Engine.FrameUpdate += Tick;
            Engine.Resetting += typing.Clear;
        }

        private TMP_Text Target => GetComponent<TMP_Text>();

        public void ShowText(string text)
        {
            shownText = text ?? "";
            length = TagParser.VisibleLength(shownText);
            TMP_Text target = Target;
            if (target != null)
            {
                target.text = shownText;
            }
            Begin(0f);
        }

        public void StartShowingText(bool restart)
        {
            if (restart)
            {
                Begin(0f);
            }
            else if (!typing.Contains(this) && visible < length)
            {
                Begin(visible);
            }
        }

        /// <summary>As the package's typewriter routine: the rest shows, and onTextShowed fires, at its next step.</summary>
        public void SkipTypewriter()
        {
            if (typing.Contains(this))
            {
                visible = length;
            }
        }

        private void Begin(float from)
        {
            if (!typing.Contains(this))
            {
                typing.Add(this);
            }
            visible = from;
            SetVisible((int)from);
        }

        private void SetVisible(int count)
        {
            TMP_Text target = Target;
            if (target != null)
            {
                target.maxVisibleCharacters = count;
            }
        }

        private void Reveal(float count)
        {
            visible = Mathf.Min(count, length);
            SetVisible((int)visible);
            if (visible >= length)
            {
                typing.Remove(this);
                onTextShowed.Invoke();
            }
        }

        private static void Tick()
        {
            foreach (TAnimPlayerBase player in typing.ToArray())
            {
                if (player == null)
                {
                    typing.Remove(player);
                }
                else if (typing.Contains(player) && player.isActiveAndEnabled)
                {
                    player.Reveal(player.visible + Time.deltaTime * CharactersPerSecond);
                }
            }
        }
    }
}

namespace Febucci.UI
{
    public class TextAnimatorPlayer : TAnimPlayerBase
    {
    }
}

namespace Febucci.UI.Examples
{
    public class TAnimSoundWriter : MonoBehaviour
    {
        [SerializeField] private AudioClip[] sounds = new AudioClip[0];

        public AudioClip[] SetSounds
        {
            get => sounds;
            set => sounds = value ?? new AudioClip[0];
        }

        public void PlaySound()
        {
            AudioSource target = GetComponent<AudioSource>();
            if (target == null || sounds.Length == 0)
            {
                return;
            }
            AudioClip clip = sounds[UnityEngine.Random.Range(0, sounds.Length)];
            if (clip != null)
            {
                target.PlayOneShot(clip);
            }
        }
    }
}
