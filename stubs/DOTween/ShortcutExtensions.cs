// Stand-in for DOTween's shortcut extensions (ShortcutExtensions): the DO... methods src calls on
// Transform and RectTransform, and DOKill on any component. Each makes a tween whose target is the
// component; single-axis moves write only their axis.
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        internal static Tweener Make<T>(object target, System.Func<T> getter, System.Action<T> setter, T endValue, float duration,
            System.Func<T, T, float, T> evaluate)
            => DOTween.Add(new ValueTweener<T>(target, getter, setter, endValue, duration, evaluate));

        private static Tweener Float(object target, System.Func<float> getter, System.Action<float> setter, float endValue, float duration)
            => Make(target, getter, setter, endValue, duration, Mathf.LerpUnclamped);

        /// <summary>
        /// DOTween's DOMove, DOMoveX, DOMoveY, DOLocalMoveX, DOLocalMoveY and DOSizeDelta also take
        /// an optional snapping flag that rounds values to whole numbers; this stub's versions have
        /// no such argument.
        /// </summary>
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
            => Make(target, () => target.position, v => target.position = v, endValue, duration, Vector3.LerpUnclamped);

        public static Tweener DOMoveX(this Transform target, float endValue, float duration)
            => Float(target, () => target.position.x, x => target.position = new Vector3(x, target.position.y, target.position.z), endValue, duration);

        public static Tweener DOMoveY(this Transform target, float endValue, float duration)
            => Float(target, () => target.position.y, y => target.position = new Vector3(target.position.x, y, target.position.z), endValue, duration);

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration)
            => Float(target, () => target.localPosition.x,
                x => target.localPosition = new Vector3(x, target.localPosition.y, target.localPosition.z), endValue, duration);

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration)
            => Float(target, () => target.localPosition.y,
                y => target.localPosition = new Vector3(target.localPosition.x, y, target.localPosition.z), endValue, duration);

        public static Tweener DOSizeDelta(this RectTransform target, Vector2 endValue, float duration)
            => Make(target, () => target.sizeDelta, v => target.sizeDelta = v, endValue, duration, (a, b, t) => a + (b - a) * t);

        /// <summary>Kills the tweens whose target is this component; returns how many.</summary>
        public static int DOKill(this Component target, bool complete = false) => DOTween.KillTarget(target, complete);
    }
}
