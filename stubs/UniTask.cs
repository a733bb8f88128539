// Plain stand-in for UniTask (Cysharp.Threading.Tasks), not the real package: Delay resumes the
// awaiting method inside the stand-in engine's frame in which the delay has passed.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using UnityEngine;

namespace Cysharp.Threading.Tasks
{
    public enum PlayerLoopTiming
    {
        Update
    }

    public readonly struct UniTask : INotifyCompletion
    {
        internal static readonly List<(float due, Action resume)> waiting = new List<(float, Action)>();
        private readonly float _due;

        private UniTask(float due)
        {
            _due = due;
        }

        public bool IsCompleted => false;

        public static UniTask Delay(TimeSpan delayTimeSpan, bool ignoreTimeScale, PlayerLoopTiming delayTiming)
        {
            return new UniTask(Time.time + (float)delayTimeSpan.TotalSeconds);
        }

        public UniTask GetAwaiter()
        {
            return this;
        }

        public void GetResult()
        {
        }

        public void OnCompleted(Action continuation)
        {
            waiting.Add((_due, continuation));
        }

        internal static void Advance()
        {
            foreach ((float due, Action resume) entry in waiting.Where(w => w.due <= Time.time).ToArray())
            {
                waiting.Remove(entry);
                entry.resume();
            }
        }
    }
}
