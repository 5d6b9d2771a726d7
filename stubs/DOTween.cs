// A small replacement for the DOTween library (namespace DG.Tweening), written from the scripts'
// calls: tweens of a Transform's position and scale that play by themselves in the Host's frames.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DG.Tweening
{
	public enum Ease
	{
		Linear,
		InElastic,
		OutElastic
	}

	public class Tween
	{
		internal Transform target;

		internal Func<Vector3> get;

		internal Action<Vector3> set;

		/// <summary>1 on each axis that the tween moves; the others are left alone.</summary>
		internal Vector3 from, to, axes;

		internal float duration, elapsed, shake;

		internal bool begun;

		private Ease ease;

		private int loops = 1;

		private Action complete;

		private static readonly System.Random random = new System.Random();

		public Tween SetEase(Ease ease)
		{
			this.ease = ease;
			return this;
		}

		public Tween SetLoops(int loops)
		{
			this.loops = loops;
			return this;
		}

		public Tween OnComplete(Action action)
		{
			complete = action;
			return this;
		}

		internal void Put(Vector3 value)
		{
			Vector3 current = get();
			set(new Vector3(axes.x > 0f ? value.x : current.x, axes.y > 0f ? value.y : current.y, axes.z > 0f ? value.z : current.z));
		}

		internal void Advance(float deltaTime)
		{
			elapsed += deltaTime;
			if (elapsed < 0f)
			{
				return;
			}
			if (!begun)
			{
				begun = true;
				from = get();
			}
			float t = duration > 0f ? Math.Min(1f, elapsed / duration) : 1f;
			Vector3 value = t < 1f ? from + (to - from) * Eased(t) : to;
			if (shake > 0f)
			{
				value = from + new Vector3((float)random.NextDouble() * 2f - 1f, (float)random.NextDouble() * 2f - 1f, 0f) * (shake * (1f - t));
			}
			Put(value);
			if (t < 1f)
			{
				return;
			}
			// SetLoops(-1) ends after one pass here, because --loops never stays above zero; in
			// DOTween, -1 loops forever.
			if (--loops > 0)
			{
				elapsed -= duration;
				return;
			}
			complete?.Invoke();
			DOTween.tweens.Remove(this);
		}

		private float Eased(float t)
		{
			float c4 = 2f * MathF.PI / 3f;
			if (t <= 0f || t >= 1f || ease == Ease.Linear)
			{
				return t;
			}
			if (ease == Ease.OutElastic)
			{
				return MathF.Pow(2f, -10f * t) * MathF.Sin((t * 10f - 0.75f) * c4) + 1f;
			}
			return -MathF.Pow(2f, 10f * t - 10f) * MathF.Sin((t * 10f - 10.75f) * c4);
		}
	}

	/// <summary>Places tweens in time: each inserted tween begins that many seconds after the sequence was made.</summary>
	public class Sequence
	{
		private float lastTime;

		public Sequence Insert(float time, Tween tween)
		{
			lastTime = time;
			// Insert only delays the tween by giving it a negative elapsed time; DOTween instead
			// adds the tween to the Sequence, which then controls it.
			tween.elapsed = -time;
			return this;
		}

		public Sequence Join(Tween tween) => Insert(lastTime, tween);
	}

	public static class DOTween
	{
		internal static readonly List<Tween> tweens = new List<Tween>();

		public static Sequence Sequence() => new Sequence();

		internal static bool Playing => tweens.Count > 0;

		internal static void Clear() => tweens.Clear();

		internal static void Step(float deltaTime)
		{
			foreach (Tween tween in tweens.ToList().Where(tweens.Contains))
			{
				tween.Advance(deltaTime);
			}
		}
	}

	public static class ShortcutExtensions
	{
		private static Tween To(Transform target, Func<Vector3> get, Action<Vector3> set, Vector3 to, Vector3 axes, float duration)
		{
			Tween tween = new Tween { target = target, get = get, set = set, to = to, axes = axes, duration = duration };
			DOTween.tweens.Add(tween);
			return tween;
		}

		private static Tween Move(Transform target, Vector3 to, Vector3 axes, float duration) => To(target, () => target.position, v => target.position = v, to, axes, duration);

		private static Tween Scale(Transform target, Vector3 to, Vector3 axes, float duration) => To(target, () => target.localScale, v => target.localScale = v, to, axes, duration);

		public static Tween DOMove(this Transform target, Vector3 to, float duration) => Move(target, to, Vector3.one, duration);

		public static Tween DOMoveY(this Transform target, float y, float duration) => Move(target, new Vector3(0f, y, 0f), new Vector3(0f, 1f, 0f), duration);

		public static Tween DOLocalMove(this Transform target, Vector3 to, float duration) => To(target, () => target.localPosition, v => target.localPosition = v, to, Vector3.one, duration);

		public static Tween DOScale(this Transform target, Vector3 to, float duration) => Scale(target, to, Vector3.one, duration);

		public static Tween DOScale(this Transform target, float to, float duration) => Scale(target, Vector3.one * to, Vector3.one, duration);

		public static Tween DOScaleX(this Transform target, float x, float duration) => Scale(target, new Vector3(x, 0f, 0f), new Vector3(1f, 0f, 0f), duration);

		public static Tween DOScaleY(this Transform target, float y, float duration) => Scale(target, new Vector3(0f, y, 0f), new Vector3(0f, 1f, 0f), duration);

		/// <summary>Shakes the position at random, less and less, and ends where it began.</summary>
		public static Tween DOShakePosition(this Transform target, float duration, float strength)
		{
			Tween tween = Move(target, Vector3.one, Vector3.one, duration);
			tween.shake = strength;
			return tween;
		}

		/// <summary>Puts the target back where its tweens began and stops them.</summary>
		public static void DORewind(this Transform target, bool includeDelay = true)
		{
			foreach (Tween tween in DOTween.tweens.Where(t => t.target == target).Reverse().ToList())
			{
				if (tween.begun)
				{
					tween.Put(tween.from);
				}
				// Rewound tweens are removed here, and includeDelay is ignored; DOTween keeps
				// rewound tweens, paused.
				DOTween.tweens.Remove(tween);
			}
		}
	}
}
