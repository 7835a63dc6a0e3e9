// Stand-in for DOTween (DG.Tweening): tweens of positions and image alpha that advance each frame
// from a kept object, ease, pause, call OnComplete at the end, and die with their target or when killed.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public enum Ease
    {
        Linear,
        OutQuad
    }

    public class Tween
    {
        internal Component target;
        internal bool paused, killed;

        /// <summary>
        /// This stub has no Play or DOPlay, so a paused tween stays paused until it is killed or
        /// its target is destroyed; DOTween can resume it with Play.
        /// </summary>
        public Tween Pause()
        {
            paused = true;
            return this;
        }

        public void Kill()
        {
            killed = true;
        }
    }

    /// <summary>The start value is taken on the first frame the tween runs.</summary>
    public class Tweener : Tween
    {
        Action begin, complete;
        Action<float> apply;
        float duration, elapsed;
        bool begun;
        Ease ease = Ease.OutQuad;

        internal Tweener(Component target, float duration, Action begin, Action<float> apply)
        {
            this.target = target;
            this.duration = duration;
            this.begin = begin;
            this.apply = apply;
            TweenRunner.Add(this);
        }

        public Tweener SetEase(Ease ease)
        {
            this.ease = ease;
            return this;
        }

        public Tweener OnComplete(Action action)
        {
            complete = action;
            return this;
        }

        /// <summary>False once the tween is over.</summary>
        internal bool Advance(float seconds)
        {
            if (killed || target.gameObject.destroyed) return false;
            if (paused) return true;
            if (!begun)
            {
                begun = true;
                begin();
            }
            elapsed += seconds;
            float t = duration <= 0 ? 1 : Math.Min(1, elapsed / duration);
            apply(ease == Ease.Linear ? t : t * (2 - t));
            if (t < 1) return true;
            if (complete != null) complete();
            return false;
        }
    }

    class TweenRunner : MonoBehaviour
    {
        static readonly List<Tweener> tweens = new List<Tweener>();
        static TweenRunner runner;

        internal static void Add(Tweener tween)
        {
            if (runner == null || runner.destroyed)
            {
                GameObject go = new GameObject("[DOTween]");
                UnityEngine.Object.DontDestroyOnLoad(go);
                runner = go.AddComponent<TweenRunner>();
            }
            tweens.Add(tween);
        }

        internal static int Pause(Component target)
        {
            List<Tweener> found = tweens.Where(t => t.target == target).ToList();
            found.ForEach(t => t.Pause());
            return found.Count;
        }

        internal static int Kill(Component target)
        {
            List<Tweener> found = tweens.Where(t => t.target == target).ToList();
            found.ForEach(t => t.Kill());
            tweens.RemoveAll(t => t.killed);
            return found.Count;
        }

        void Update()
        {
            foreach (Tweener tween in tweens.ToList())
            {
                if (!tween.Advance(Time.deltaTime)) tweens.Remove(tween);
            }
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOMoveX(this Transform target, float endValue, float duration)
        {
            float from = 0;
            return new Tweener(target, duration, () => from = target.position.x, t =>
            {
                Vector3 p = target.position;
                target.position = new Vector3(from + (endValue - from) * t, p.y, p.z);
            });
        }

        public static Tweener DOMoveY(this Transform target, float endValue, float duration)
        {
            float from = 0;
            return new Tweener(target, duration, () => from = target.position.y, t =>
            {
                Vector3 p = target.position;
                target.position = new Vector3(p.x, from + (endValue - from) * t, p.z);
            });
        }

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping)
        {
            Vector3 from = Vector3.zero;
            // snapping is ignored here; in DOTween, true rounds the moved values to whole numbers.
            return new Tweener(target, duration, () => from = target.position, t => target.position = from + (endValue - from) * t);
        }

        public static Tweener DOFade(this Image target, float endValue, float duration)
        {
            float from = 0;
            return new Tweener(target, duration, () => from = target.color.a, t =>
            {
                Color c = target.color;
                target.color = new Color(c.r, c.g, c.b, from + (endValue - from) * t);
            });
        }

        /// <summary>Pauses the target's tweens and returns how many.</summary>
        public static int DOPause(this Component target)
        {
            return TweenRunner.Pause(target);
        }

        /// <summary>Kills the target's tweens and returns how many.</summary>
        public static int DOKill(this Component target)
        {
            return TweenRunner.Kill(target);
        }
    }
}
