// Stand-in for DOTween (DG.Tweening): tweens move a Transform's values over the frames that the
// host runs, call OnStart when they begin and OnComplete when they end; loops, pause, Kill, KillAll
// and Clear work as the scripts use them. A tween of a destroyed target is dropped (safe mode).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DG.Tweening
{
	public delegate void TweenCallback();
	public enum Ease { Linear, InSine, OutQuad, OutBounce }
	public enum LoopType { Restart, Yoyo }
	public enum PathType { Linear, CatmullRom }
	public enum PathMode { Full3D, Sidescroller2D }

	public class Tween
	{
		internal Transform target;
		internal float duration, elapsed;
		internal int loops = 1, loopsDone;
		internal LoopType loopType;
		internal Ease ease = Ease.OutQuad;
		internal bool started, paused, killed, backwards;
		internal TweenCallback onStart, onComplete;
		internal Action begin;
		internal Action<float> apply;

		internal void Update(float dt)
		{
			if (!target) { killed = true; return; }
			if (!started)
			{
				started = true;
				begin?.Invoke();
				onStart?.Invoke();
			}
			elapsed += dt;
			float t = duration <= 0f ? 1f : Math.Min(1f, elapsed / duration);
			apply(Eased(backwards ? 1f - t : t));
			if (t < 1f) return;
			loopsDone++;
			if (loops < 0 || loopsDone < loops)
			{
				elapsed = 0f;
				if (loopType == LoopType.Yoyo) backwards = !backwards;
				return;
			}
			killed = true;
			onComplete?.Invoke();
		}

		float Eased(float t)
		{
			switch (ease)
			{
				case Ease.Linear: return t;
				case Ease.InSine: return 1f - (float)Math.Cos(t * Math.PI / 2);
				case Ease.OutBounce:
					if (t < 1 / 2.75f) return 7.5625f * t * t;
					if (t < 2 / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
					if (t < 2.5 / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
					t -= 2.625f / 2.75f; return 7.5625f * t * t + 0.984375f;
				default: return t * (2f - t);
			}
		}
	}

	public class Tweener : Tween { }

	public static class DOTween
	{
		internal static readonly List<Tween> tweens = new List<Tween>();

		internal static Tweener Add(Transform target, float duration, Action begin, Action<float> apply)
		{
			// Hooked again on each add: Engine.Reset (a new start) drops every Ticked handler.
			Engine.Ticked -= Update;
			Engine.Ticked += Update;
			var t = new Tweener { target = target, duration = duration, begin = begin, apply = apply };
			tweens.Add(t);
			return t;
		}

		static void Update(float dt)
		{
			if (tweens.Count == 0) { return; }
			foreach (var t in tweens.ToList())
				if (!t.killed && !t.paused) t.Update(dt);
			tweens.RemoveAll(t => t.killed);
		}

		/// <summary>Kills every tween; none calls its OnComplete.</summary>
		public static int KillAll(bool complete = false) => Clear(false);

		public static int Clear(bool destroy = false)
		{
			int n = tweens.Count;
			foreach (var t in tweens) t.killed = true;
			tweens.Clear();
			if (destroy) Engine.Ticked -= Update;
			return n;
		}
	}

	public static class TweenSettingsExtensions
	{
		public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
		public static T OnStart<T>(this T t, TweenCallback action) where T : Tween { t.onStart = action; return t; }
		public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
		public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
		{
			t.loops = loops;
			t.loopType = loopType;
			return t;
		}
	}

	public static class TweenExtensions
	{
		public static void Kill(this Tween t, bool complete = false)
		{
			if (t == null || t.killed) return;
			t.killed = true;
			DOTween.tweens.Remove(t);
			// Kill with complete only calls OnComplete here and leaves the target where it is,
			// unlike DOTween, which first moves the tween to its end values.
			if (complete) t.onComplete?.Invoke();
		}
	}

	public static class ShortcutExtensions
	{
		static Tweener Move(Transform tr, float duration, Func<Vector3> get, Action<Vector3> set, Func<Vector3, Vector3> to)
		{
			Vector3 from = Vector3.zero, end = Vector3.zero;
			return DOTween.Add(tr, duration, () => { from = get(); end = to(from); },
				k => set(Vector3.Lerp(from, end, k)));
		}

		/// <summary>
		/// snapping is ignored here, unlike DOTween, which rounds the tweened values to whole
		/// numbers when it is true.
		/// </summary>
		public static Tweener DOMoveX(this Transform tr, float endValue, float duration, bool snapping = false) =>
			Move(tr, duration, () => tr.position, v => tr.position = v, f => new Vector3(endValue, f.y, f.z));

		public static Tweener DOLocalMoveX(this Transform tr, float endValue, float duration, bool snapping = false) =>
			Move(tr, duration, () => tr.localPosition, v => tr.localPosition = v, f => new Vector3(endValue, f.y, f.z));

		public static Tweener DOLocalMoveY(this Transform tr, float endValue, float duration, bool snapping = false) =>
			Move(tr, duration, () => tr.localPosition, v => tr.localPosition = v, f => new Vector3(f.x, endValue, f.z));

		public static Tweener DOScale(this Transform tr, float endValue, float duration) =>
			Move(tr, duration, () => tr.localScale, v => tr.localScale = v, f => new Vector3(endValue, endValue, endValue));

		/// <summary>Follows the points in turn (straight between them) and ends on the last.</summary>
		public static Tweener DOLocalPath(this Transform tr, Vector3[] path, float duration, PathType pathType = PathType.Linear,
			PathMode pathMode = PathMode.Full3D, int resolution = 10)
		{
			var points = new List<Vector3>();
			return DOTween.Add(tr, duration, () => { points.Clear(); points.Add(tr.localPosition); points.AddRange(path); }, k =>
			{
				// pathType, pathMode and resolution are ignored and each segment gets an equal
				// share of the time, unlike DOTween, which curves a CatmullRom path; with the
				// start and two points, k 0.75 gives at 1.5, halfway along the second segment.
				float at = k * (points.Count - 1);
				int i = Math.Min((int)at, points.Count - 2);
				tr.localPosition = Vector3.Lerp(points[i], points[i + 1], at - i);
			});
		}

		/// <summary>Shakes the position by the punch, dying away, and ends where it began.</summary>
		public static Tweener DOPunchPosition(this Transform tr, Vector3 punch, float duration, int vibrato = 10,
			float elasticity = 1f, bool snapping = false)
		{
			Vector3 from = Vector3.zero;
			return DOTween.Add(tr, duration, () => from = tr.localPosition,
				k => tr.localPosition = from + punch * ((float)Math.Sin(k * Math.PI * vibrato) * (1f - k)));
		}

		public static int DOPause(this Transform tr)
		{
			var mine = DOTween.tweens.Where(t => t.target == tr && !t.paused).ToList();
			foreach (var t in mine) t.paused = true;
			return mine.Count;
		}
	}

	/// <summary>The inspector-made tween component; the scenes give it no animation, so a restart does nothing.</summary>
	public class DOTweenAnimation : MonoBehaviour
	{
		public void DORestart(bool fromHere = false) { }
	}
}
