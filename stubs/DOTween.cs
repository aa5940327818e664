// Stand-in for the DOTween add-on (DG.Tweening): moves run linearly on the engine's frame clock;
// the punch and shake effects end where they began, so they leave the transform as it is.
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        public static void DOMove(this Transform target, Vector3 endValue, float duration) =>
            Move(target, endValue, duration, false);

        public static void DOLocalMove(this Transform target, Vector3 endValue, float duration) =>
            Move(target, endValue, duration, true);

        public static void DOPunchPosition(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1f) { }

        public static void DOShakeScale(this Transform target, float duration, float strength = 1f, int vibrato = 10, float randomness = 90f, bool fadeOut = true) { }

        static void Move(Transform target, Vector3 end, float duration, bool local)
        {
            var start = local ? target.localPosition : target.position;
            float elapsed = 0;
            Engine.AddTween(() =>
            {
                if (target == null) return false;
                elapsed += Time.deltaTime;
                var at = Vector3.Lerp(start, end, duration <= 0 ? 1 : elapsed / duration);
                if (local) target.localPosition = at; else target.position = at;
                return elapsed < duration;
            });
        }
    }
}
