// Stand-in for the tween library's update loop: the engine stand-in calls Update once a frame and Clear on reset.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public static class TweenRunner
    {
        static readonly List<Tween> running = new List<Tween>();
        static readonly List<Tween> added = new List<Tween>();

        internal static void Add(Tween t)
        {
            added.Add(t);
        }

        // Tweens made before this call join now; tweens made during it (in callbacks) join on the next call.
        public static void Update(float deltaTime, float unscaledDeltaTime)
        {
            running.AddRange(added);
            added.Clear();
            for (int i = 0; i < running.Count; i++)
            {
                Tween t = running[i];
                if (t.done) continue;
                try
                {
                    t.Step(deltaTime, unscaledDeltaTime);
                }
                catch (Exception e)
                {
                    t.done = true;
                    Engine.Error(null, e);
                }
            }
            running.RemoveAll(t => t.done);
        }

        public static void Clear()
        {
            foreach (Tween t in running) t.done = true;
            running.Clear();
            added.Clear();
        }
    }
}
