// Stand-in for DOTween (DG.Tweening): a small tween engine driven by the engine stand-in's frames.
using System;
using System.Collections.Generic;

namespace DG.Tweening
{
    /// <summary>
    /// This stub has only these six eases, while DOTween's Ease enum has many more.
    /// </summary>
    public enum Ease { Unset, Linear, InQuad, OutQuad, OutCubic, InOutSine }
    public enum LoopType { Restart, Yoyo, Incremental }
    public enum UpdateType { Normal, Late }
    public enum PathType { CatmullRom }

    public abstract class Tween
    {
        internal object Target;              // what DOKill matches
        internal UnityEngine.Object Life;    // its destruction kills the tween silently
        internal UpdateType UpdateType;
        internal int Loops = 1;
        internal LoopType LoopType;
        internal Ease Ease;
        internal bool SpeedBased, Relative, Killed, Started;
        internal Action onStart, onPlay, onPause, onComplete;
        private bool _playing = true;

        protected Tween()
        {
            DOTween.Add(this);
        }

        public void Play()
        {
            if (Killed || _playing) return;
            _playing = true;
            if (Started) onPlay?.Invoke();
        }

        public void Pause()
        {
            if (Killed || !_playing) return;
            _playing = false;
            onPause?.Invoke();
        }

        public void Kill(bool complete = false)
        {
            if (Killed) return;
            if (complete)
            {
                if (!Started) { Started = true; Begin(); }
                End();
                onComplete?.Invoke();
            }
            Killed = true;
        }

        // Advances by dt; returns the time left over when it completed, else -1 (running, paused or killed).
        internal double Step(double dt)
        {
            if (Killed || !_playing) return -1;
            if (!ReferenceEquals(Life, null) && Life == null) // a destroyed engine object equals null
            {
                Killed = true;
                return -1;
            }
            if (!Started)
            {
                Started = true;
                Begin();
                onStart?.Invoke();
                onPlay?.Invoke();
                if (Killed) return -1;
            }
            double left = Advance(dt);
            if (left >= 0)
            {
                Killed = true;
                onComplete?.Invoke();
            }
            return left;
        }

        protected abstract void Begin();
        protected abstract double Advance(double dt);
        protected abstract void End();
    }

    public class Tweener : Tween
    {
        internal float Distance;
        private readonly float _arg;
        private readonly Func<Tweener, Action<float>> _setup;
        private Action<float> _set;
        private float _duration;
        private double _elapsed;
        private int _loop;

        // setup runs at the first update: it captures the start values, sets Distance and returns
        // the setter from progress k (0..1 per loop, loop + eased for Incremental) to the target.
        internal Tweener(object target, UnityEngine.Object life, float duration, Func<Tweener, Action<float>> setup)
        {
            Target = target;
            Life = life;
            _arg = duration;
            _setup = setup;
        }

        protected override void Begin()
        {
            if (_setup != null) _set = _setup(this);
            _duration = !SpeedBased ? _arg : _arg > 0 ? Distance / _arg : 0;
        }

        protected override double Advance(double dt)
        {
            _elapsed += dt;
            if (Loops < 0 && _duration <= 0)
            {
                Apply(1);
                return -1;
            }
            while (_elapsed + 1e-5 >= _duration) // the tolerance absorbs float rounding of 1/60 steps
            {
                if (Loops >= 0 && _loop + 1 >= Loops)
                {
                    Apply(1);
                    return Math.Max(0, _elapsed - _duration);
                }
                _elapsed = Math.Max(0, _elapsed - _duration);
                _loop++;
            }
            Apply((float)(_elapsed / _duration));
            return -1;
        }

        protected override void End()
        {
            if (Loops > 0) _loop = Loops - 1;
            Apply(1);
        }

        private void Apply(float p)
        {
            if (_set == null) return;
            bool back = LoopType == LoopType.Yoyo && _loop % 2 == 1;
            float e = Eval(Ease, back ? 1 - p : p);
            _set(LoopType == LoopType.Incremental ? _loop + e : e);
        }

        private static float Eval(Ease ease, float t)
        {
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.InQuad: return t * t;
                case Ease.OutCubic: return 1 - (1 - t) * (1 - t) * (1 - t);
                case Ease.InOutSine: return 0.5f * (1 - (float)Math.Cos(Math.PI * t));
                default: return t * (2 - t); // OutQuad, also the default for Unset
            }
        }
    }

    // Plays its steps one after another; each step starts (and captures its start values) when reached.
    public class Sequence : Tween
    {
        private readonly List<Tween> _steps = new List<Tween>();
        private int _index;

        internal Sequence() { }

        public Sequence Append(Tween tween)
        {
            DOTween.Remove(tween);
            _steps.Add(tween);
            return this;
        }

        public Sequence AppendInterval(float interval)
        {
            return Append(new Tweener(null, null, interval, null));
        }

        protected override void Begin() { }

        /// <summary>
        /// Here a Sequence plays its steps only once, because SetLoops and SetEase set fields this
        /// class never reads. In DOTween, loops and eases apply to the whole sequence.
        /// </summary>
        protected override double Advance(double dt)
        {
            for (; _index < _steps.Count; _index++)
            {
                dt = _steps[_index].Step(dt);
                if (dt < 0)
                {
                    if (_steps[_index].Killed) Killed = true;
                    return -1;
                }
            }
            return dt;
        }

        protected override void End()
        {
            for (; _index < _steps.Count; _index++) _steps[_index].Kill(true);
        }
    }
}
