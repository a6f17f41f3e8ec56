// Replacement for DOTween (DG.Tweening): tweens on scaled time run by the engine's frame loop, the shortcut
// extensions, sequences, eases, loops, kill by target or id. Written from the game's calls.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
	public enum Ease { Linear, InOutQuad, OutCubic, OutBounce, InOutElastic, InOutFlash }

	public class Tween
	{
		public object id;
		internal object target;
		internal float duration, pos, at, last = -1;
		internal int loops = 1, done;
		internal bool running;
		internal Ease ease;
		internal Action onComplete;
		internal Func<Action<float>> setup;
		Action<float> apply;

		public Tween SetEase(Ease e) { ease = e; return this; }
		public Tween SetLoops(int count) { loops = count; return this; }
		public Tween OnComplete(Action action) { onComplete = action; return this; }

		// Safe mode: a destroyed target ends its tween silently.
		internal bool Dead { get { return target is UnityEngine.Object o && o == null; } }

		// Applies the eased fraction k (1 at the end) of the tween's own time.
		internal virtual void Apply(float k)
		{
			if (apply == null) apply = setup();
			apply(k);
		}

		internal void Goto(float t)
		{
			if (t == last) return;
			last = t;
			Apply(t >= duration ? 1 : Eval(t / duration));
		}

		// Returns true when the tween has completed.
		internal bool Step(float dt)
		{
			pos += dt;
			if (pos >= duration && duration > 0 && (loops < 0 || ++done < loops)) pos %= duration;
			Goto(pos);
			return pos >= duration;
		}

		float Eval(float x)
		{
			switch (ease)
			{
				case Ease.InOutQuad: return Quad(x);
				case Ease.OutCubic: return 1 - (1 - x) * (1 - x) * (1 - x);
				// Touches 1 at 0.2, 0.6 and 1 with shrinking dips between.
				case Ease.OutBounce: return 1 - Mathf.Abs(Mathf.Cos(x * Mathf.PI * 2.5f)) * (1 - x) * (1 - x);
				// Growing wobble to the middle, then its mirror image.
				case Ease.InOutElastic: return x < .5f ? Wobble(2 * x) / 2 : 1 - Wobble(2 - 2 * x) / 2;
				// InOutQuad with two flickers.
				case Ease.InOutFlash: return Quad(x) * (.8f + .2f * Mathf.Cos(x * 4 * Mathf.PI));
			}
			return x;
		}

		static float Quad(float x) { return x < .5f ? 2 * x * x : 1 - 2 * (1 - x) * (1 - x); }
		static float Wobble(float u) { return u * u * u * Mathf.Cos(6 * Mathf.PI * u); }
	}

	public class Sequence : Tween
	{
		readonly List<Tween> items = new List<Tween>();
		float lastAt, lastTime;

		public Sequence Append(Tween t) { return Insert(duration, t); }
		public Sequence Join(Tween t) { return Insert(lastAt, t); }
		public Sequence AppendInterval(float interval) { duration += interval; return this; }

		public Sequence PrependInterval(float interval)
		{
			foreach (Tween t in items) t.at += interval;
			lastAt += interval;
			duration += interval;
			return this;
		}

		Sequence Insert(float at, Tween t)
		{
			DOTween.Drop(t);
			t.at = lastAt = at;
			items.Add(t);
			duration = Math.Max(duration, at + t.duration);
			return this;
		}

		// Children start (and read their start values) when the sequence reaches them; going back
		// (a loop restart) rewinds them last to first.
		internal override void Apply(float k)
		{
			float time = k * duration;
			foreach (Tween t in time < lastTime ? Enumerable.Reverse(items) : items)
				if (!t.Dead && (time >= t.at || t.last >= 0)) t.Goto(Mathf.Clamp(time - t.at, 0, t.duration));
			lastTime = time;
		}
	}

	public static class DOTween
	{
		static readonly List<Tween> tweens = new List<Tween>();

		public static void Init() { }

		public static Sequence Sequence() { return Add(new Sequence()); }

		public static bool IsTweening(object targetOrId) { return tweens.Exists(t => Match(t, targetOrId)); }

		// complete jumps to the end and fires OnComplete; otherwise a killed tween fires nothing.
		public static void Kill(object targetOrId, bool complete = false)
		{
			foreach (Tween t in tweens.FindAll(t => Match(t, targetOrId)))
			{
				Drop(t);
				if (complete && !t.Dead)
				{
					t.Goto(t.duration);
					t.onComplete?.Invoke();
				}
			}
		}

		static bool Match(Tween t, object targetOrId) { return targetOrId != null && (Equals(t.target, targetOrId) || Equals(t.id, targetOrId)); }

		static T Add<T>(T t) where T : Tween
		{
			t.running = true;
			tweens.Add(t);
			return t;
		}

		internal static void Drop(Tween t)
		{
			t.running = false;
			tweens.Remove(t);
		}

		// setup runs when the tween starts: it reads the start value and returns the setter of fraction k.
		internal static Tween To(object target, float duration, Func<Action<float>> setup)
		{
			return Add(new Tween { target = target, duration = duration, setup = setup });
		}

		// Called by the engine's frame loop after coroutines and Invokes, before LateUpdate.
		internal static void Update(float deltaTime, float unscaledDeltaTime)
		{
			foreach (Tween t in tweens.ToArray())
			{
				if (!t.running) continue;
				if (t.Dead) Drop(t);
				else if (t.Step(deltaTime))
				{
					Drop(t);
					t.onComplete?.Invoke();
				}
			}
		}
	}

	public static class ShortcutExtensions
	{
		public static Tween DOScale(this Transform t, float to, float duration) { return t.DOScale(new Vector3(to, to, to), duration); }

		public static Tween DOScale(this Transform t, Vector3 to, float duration)
		{
			return DOTween.To(t, duration, () => { Vector3 from = t.localScale; return k => t.localScale = Vector3.LerpUnclamped(from, to, k); });
		}

		public static Tween DOScaleX(this Transform t, float to, float duration)
		{
			return DOTween.To(t, duration, () => { float from = t.localScale.x; return k => t.localScale = new Vector3(from + (to - from) * k, t.localScale.y, t.localScale.z); });
		}

		public static Tween DOScaleY(this Transform t, float to, float duration)
		{
			return DOTween.To(t, duration, () => { float from = t.localScale.y; return k => t.localScale = new Vector3(t.localScale.x, from + (to - from) * k, t.localScale.z); });
		}

		public static Tween DOMoveX(this Transform t, float to, float duration)
		{
			return DOTween.To(t, duration, () => { float from = t.position.x; return k => t.position = new Vector3(from + (to - from) * k, t.position.y, t.position.z); });
		}

		// Decaying swings of punch around the start scale, vibrato of them; elasticity scales the
		// swings back past the start. Ends exactly at the start scale.
		public static Tween DOPunchScale(this Transform t, Vector3 punch, float duration, int vibrato, float elasticity)
		{
			int n = Math.Max(1, vibrato);
			return DOTween.To(t, duration, () =>
			{
				Vector3 from = t.localScale;
				return k =>
				{
					float s = Mathf.Sin(k * Mathf.PI * n);
					t.localScale = from + punch * ((s < 0 ? s * elasticity : s) * (1 - k));
				};
			});
		}

		// Wobbles the local position up to strength around the start, vibrato times, in random
		// directions; fadeOut shrinks it to nothing. Ends exactly at the start position.
		public static Tween DOShakePosition(this Transform t, float duration, float strength, int vibrato, float randomness, bool snapping, bool fadeOut)
		{
			return DOTween.To(t, duration, () =>
			{
				Vector3 from = t.localPosition;
				float a = UnityEngine.Random.Range(0, 2 * Mathf.PI), b = UnityEngine.Random.Range(0, 2 * Mathf.PI), w = 2 * Mathf.PI * vibrato;
				return k =>
				{
					float size = k >= 1 ? 0 : fadeOut ? strength * (1 - k) : strength;
					t.localPosition = from + new Vector3(Mathf.Sin(a + w * k), Mathf.Sin(b + w * k * 1.3f), 0) * size;
				};
			});
		}

		public static Tween DOColor(this SpriteRenderer r, Color to, float duration) { return ColorTo(r, () => r.color, c => r.color = c, to, duration); }
		public static Tween DOColor(this Graphic g, Color to, float duration) { return ColorTo(g, () => g.color, c => g.color = c, to, duration); }
		public static Tween DOColor(this Camera cam, Color to, float duration) { return ColorTo(cam, () => cam.backgroundColor, c => cam.backgroundColor = c, to, duration); }
		public static Tween DOFade(this SpriteRenderer r, float to, float duration) { return FadeTo(r, () => r.color, c => r.color = c, to, duration); }
		public static Tween DOFade(this Graphic g, float to, float duration) { return FadeTo(g, () => g.color, c => g.color = c, to, duration); }

		static Tween ColorTo(object target, Func<Color> get, Action<Color> set, Color to, float duration)
		{
			return DOTween.To(target, duration, () => { Color from = get(); return k => set(Color.LerpUnclamped(from, to, k)); });
		}

		// Only the alpha moves, so a colour tween on the same target keeps its hue.
		static Tween FadeTo(object target, Func<Color> get, Action<Color> set, float to, float duration)
		{
			return DOTween.To(target, duration, () =>
			{
				float from = get().a;
				return k => { Color c = get(); c.a = from + (to - from) * k; set(c); };
			});
		}

		public static void DOKill(this Component c) { DOTween.Kill(c); }
		public static bool DOIsTweening(this Component c) { return DOTween.IsTweening(c); }
	}
}
