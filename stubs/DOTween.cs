// Stand-in for DOTween (DG.Tweening): linear tweens of a transform's position, moved once a frame
// by the engine stand-in, with loops, OnComplete and Kill.
using System;
using UnityEngine;

namespace DG.Tweening
{
    public enum LoopType { Restart, Yoyo }

    public class Tween
    {
        readonly Transform target;
        readonly bool local;
        readonly int axis;
        Vector3 from, to;
        readonly float duration;
        float elapsed;
        int loops = 1;
        LoopType loopType;
        Action onComplete;
        internal bool finished;

        // axis: 0 moves x, 1 moves y, -1 all of the position.
        internal Tween(Transform target, bool local, int axis, Vector3 to, float duration)
        {
            this.target = target;
            this.local = local;
            this.axis = axis;
            this.to = to;
            this.duration = duration;
            from = local ? target.localPosition : target.position;
            Engine.tweens.Add(Step);
        }

        public Tween SetLoops(int loops, LoopType loopType)
        {
            this.loops = loops;
            this.loopType = loopType;
            return this;
        }

        public Tween OnComplete(Action action)
        {
            onComplete = action;
            return this;
        }

        // One frame; false once the tween is over or its object is gone.
        bool Step()
        {
            if (finished || !target.alive)
                return false;
            elapsed += Time.deltaTime;
            if (elapsed >= duration && (loops < 0 || --loops > 0))
            {
                elapsed -= duration;
                if (loopType == LoopType.Yoyo)
                {
                    Vector3 v = from;
                    from = to;
                    to = v;
                }
            }
            if (elapsed < duration)
            {
                Move(elapsed / duration);
                return true;
            }
            Finish();
            return false;
        }

        internal void Finish()
        {
            Move(1);
            finished = true;
            if (onComplete != null)
                onComplete();
        }

        void Move(float k)
        {
            // Interpolation is linear here, whereas real DOTween's default ease is OutQuad, so
            // positions in mid-tween differ even though the start and end points match.
            Vector3 w = from + (to - from) * k;
            Vector3 v = local ? target.localPosition : target.position;
            if (axis != 1)
                v.x = w.x;
            if (axis != 0)
                v.y = w.y;
            if (axis < 0)
                v.z = w.z;
            if (local)
                target.localPosition = v;
            else
                target.position = v;
        }
    }

    public class Tweener : Tween
    {
        internal Tweener(Transform target, bool local, int axis, Vector3 to, float duration)
            : base(target, local, axis, to, duration) { }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            return new Tweener(target, false, -1, endValue, duration);
        }

        public static Tweener DOMoveY(this Transform target, float endValue, float duration)
        {
            return new Tweener(target, false, 1, new Vector3(0, endValue), duration);
        }

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration)
        {
            return new Tweener(target, true, 0, new Vector3(endValue, 0), duration);
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration)
        {
            return new Tweener(target, true, 1, new Vector3(0, endValue), duration);
        }

        // Stops the tween where it is, without OnComplete; nothing on a null tween.
        public static void Kill(this Tween tween)
        {
            if (tween != null)
                tween.finished = true;
        }
    }
}
