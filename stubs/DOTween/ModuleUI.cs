// Stand-in for DOTween's UI module (DOTweenModuleUI): DOText on a UI Text, typing the new string over
// the current one as the tween runs.
using DG.Tweening.Plugins;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class DOTweenModuleUI
    {
        /// <summary>Types endValue over the current text, a character at a time (rich text tags count as none).</summary>
        public static Tweener DOText(this Text target, string endValue, float duration, bool richTextEnabled = true)
            => ShortcutExtensions.Make(target, () => target.text ?? "", v => target.text = v, endValue ?? "", duration,
                (a, b, t) => StringPlugin.Evaluate(a, b, t, richTextEnabled));
    }
}
