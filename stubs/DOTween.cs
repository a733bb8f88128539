// Plain stand-in for DOTween (DG.Tweening), not the real package: linear tweens of a transform's
// local values and sequences of them, advanced by the stand-in engine's frames.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DG.Tweening
{
    public enum Ease
    {
        Linear
    }

    public enum RotateMode
    {
        FastBeyond360
    }

    public class Tween
    {
        // Reads the start value when the tween starts and returns the setter for a progress of 0 to 1.
        private readonly Func<Action<float>> _begin;
        private Action<float> _set;
        internal float position;
        internal float duration;
        internal float elapsed;

        internal Tween(float duration, Func<Action<float>> begin)
        {
            this.duration = duration;
            _begin = begin;
            DOTween.playing.Add(this);
        }

        // Moves to a time from the tween's own start; true once it has ended.
        internal virtual bool Goto(float time)
        {
            if (time < 0)
            {
                return false;
            }
            _set ??= _begin();
            _set(Mathf.Clamp(time / duration, 0, 1));
            return time >= duration;
        }
    }

    public class Sequence : Tween
    {
        private readonly List<Tween> _tweens = new List<Tween>();
        private int _loops = 1;

        internal Sequence() : base(0, null)
        {
        }

        public Sequence Append(Tween tween)
        {
            return Insert(duration, tween);
        }

        public Sequence Join(Tween tween)
        {
            return Insert(_tweens.Count == 0 ? 0 : _tweens.Last().position, tween);
        }

        public Sequence SetLoops(int loops)
        {
            _loops = loops;
            return this;
        }

        internal override bool Goto(float time)
        {
            bool ended = time >= duration * _loops;
            float loopTime = ended ? duration : time % duration;
            foreach (Tween tween in _tweens)
            {
                tween.Goto(loopTime - tween.position);
            }
            return ended;
        }

        private Sequence Insert(float at, Tween tween)
        {
            DOTween.playing.Remove(tween);
            tween.position = at;
            duration = Math.Max(duration, at + tween.duration);
            _tweens.Add(tween);
            return this;
        }
    }

    public static class DOTween
    {
        internal static readonly List<Tween> playing = new List<Tween>();

        public static Sequence Sequence()
        {
            return new Sequence();
        }

        internal static void Advance(float seconds)
        {
            foreach (Tween tween in playing.ToArray())
            {
                tween.elapsed += seconds;
                if (tween.Goto(tween.elapsed))
                {
                    playing.Remove(tween);
                }
            }
        }
    }

    public static class TweenExtensions
    {
        /// <summary>
        /// mode is ignored in this stub, which lerps the Euler angles; in DOTween, FastBeyond360
        /// lets the rotation pass 360 degrees to the full end value.
        /// </summary>
        public static Tween DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode)
        {
            return new Tween(duration, () =>
            {
                Vector3 from = target.localEulerAngles;
                return progress => target.localEulerAngles = Vector3.Lerp(from, endValue, progress);
            });
        }

        public static Tween DOLocalMoveY(this Transform target, float endValue, float duration)
        {
            return new Tween(duration, () =>
            {
                Vector3 from = target.localPosition;
                return progress => target.localPosition = new Vector3(from.x, from.y + (endValue - from.y) * progress, from.z);
            });
        }

        public static void Kill(this Tween tween, bool complete = false)
        {
            if (complete)
            {
                tween.Goto(float.MaxValue);
            }
            DOTween.playing.Remove(tween);
        }

        // Every tween here moves linearly, the only ease that the project asks for.
        public static Tween SetEase(this Tween tween, Ease ease)
        {
            // The ease is ignored in this stub, so every tween is linear; DOTween applies the
            // chosen ease, and its default is OutQuad, not Linear.
            return tween;
        }
    }
}
