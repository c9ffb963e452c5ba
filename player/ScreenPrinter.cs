// The player program's `screen` command: the active objects as a tree with their positions, UI sizes
// (other than the default 100 x 100), animator states and the texts, sprites, fills and values of the UI;
// a disabled image or renderer as off, a colour's alpha below 1, the last one-shot clip of a source.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
    public static class ScreenPrinter
    {
        public static void Print(TextWriter output)
        {
            output.WriteLine($"--- screen at {Time.time:0.00} s, timeScale {Time.timeScale} ---");
            // Only roots are taken here; Print walks down from each one, so every object is
            // written once.
            foreach (Transform root in Object.FindObjectsOfType<Transform>().Where(t => t.parent == null))
            {
                Print(root, 0, output);
            }
        }

        private static void Print(Transform t, int depth, TextWriter output)
        {
            // An inactive object ends its branch; its children are inactive in the hierarchy too.
            if (!t.gameObject.activeInHierarchy)
            {
                return;
            }
            Vector3 p = t.position;
            var line = new StringBuilder($"{new string(' ', depth * 2)}{t.name} ({p.x:0.##}, {p.y:0.##})");
            // A new RectTransform is 100 x 100, so only other sizes are written.
            if (t is RectTransform rect && rect.sizeDelta != new Vector2(100f, 100f))
            {
                line.Append($" size=({rect.sizeDelta.x:0.##}, {rect.sizeDelta.y:0.##})");
            }
            foreach (string part in t.gameObject.GetComponents<Component>().SelectMany(Describe))
            {
                line.Append(' ').Append(part);
            }
            output.WriteLine(line);
            foreach (Transform child in t)
            {
                Print(child, depth + 1, output);
            }
        }

        private static IEnumerable<string> Describe(Component c)
        {
            switch (c)
            {
                case Animator animator:
                    // Only layer 0 and its first clip are read; a state with no clip writes
                    // nothing.
                    AnimatorClipInfo[] clips = animator.GetCurrentAnimatorClipInfo(0);
                    if (clips.Length > 0)
                    {
                        yield return $"anim={clips[0].clip.name}@{animator.GetCurrentAnimatorStateInfo(0).normalizedTime:0.00}";
                    }
                    break;
                // A renderer with no sprite writes nothing.
                case SpriteRenderer renderer when renderer.sprite != null:
                    yield return $"sprite={renderer.sprite.name}{(renderer.enabled ? "" : " off")}";
                    break;
                case Image image:
                    yield return $"image={(image.sprite != null ? image.sprite.name : "none")}{(image.enabled ? "" : " off")}";
                    if (image.fillAmount < 1f)
                    {
                        yield return $"fill={image.fillAmount:0.00}";
                    }
                    break;
                case Text text:
                    yield return $"text=\"{text.text}\"";
                    break;
                case TMP_Text tmp:
                    yield return $"text=\"{Typed(tmp.text ?? "", tmp.maxVisibleCharacters)}\"";
                    break;
                case Slider slider:
                    yield return $"value={slider.value:0.00}";
                    break;
                case Toggle toggle:
                    yield return $"isOn={toggle.isOn}";
                    break;
                case Scrollbar scrollbar:
                    yield return $"scroll={scrollbar.value:0.00}";
                    break;
                // A source with neither a clip nor a one-shot writes nothing.
                case AudioSource audio when audio.clip != null || audio.lastOneShot != null:
                    if (audio.clip != null)
                    {
                        yield return $"audio={audio.clip.name}{(audio.isPlaying ? " playing" : "")} vol={audio.volume:0.00}";
                    }
                    if (audio.lastOneShot != null)
                    {
                        yield return $"oneshot={audio.lastOneShot.name}";
                    }
                    break;
                case Rigidbody2D body when body.velocity != Vector2.zero:
                    yield return $"vel=({body.velocity.x:0.##}, {body.velocity.y:0.##})";
                    break;
                case InputKeyGamePadCheck check:
                    yield return $"input={check.lastInputModeKeyOrPad} pad={check.gamePadMode}";
                    break;
                case PlayerManager players:
                    yield return $"1P={(players.Player1 != null ? players.Player1.name : "none")}";
                    break;
                case SolratroAdventure.Character character:
                    yield return $"hp={character.HealthPoint}/{character.MaxHealthPoint} state={character.MovementState}";
                    break;
                case Com.LuisPedroFonseca.ProCamera2D.ProCamera2DNumericBoundaries bounds:
                    yield return $"bounds=(top {bounds.TopBoundary:0.##}, bottom {bounds.BottomBoundary:0.##}, left {bounds.LeftBoundary:0.##}, right {bounds.RightBoundary:0.##})";
                    break;
            }
            // This runs after the switch, so an Image, Text or TMP text that matched above still
            // writes its alpha.
            if (c is Graphic graphic && graphic.color.a < 1f)
            {
                yield return $"alpha={graphic.color.a:0.00}";
            }
        }

        /// <summary>The text up to its visible count, counted as the typewriter counts it.</summary>
        private static string Typed(string text, int visible)
        {
            Febucci.UI.Core.Parsing.TagParser.VisibleLength(text, visible, out int end);
            // For a 10-character text with end 4, this prints the first 4 characters and "…"; with
            // end at or past the length, the whole text prints with no mark.
            return end < text.Length ? text.Substring(0, end) + "…" : text;
        }
    }
}
