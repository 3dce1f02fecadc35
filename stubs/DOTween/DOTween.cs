// Small working replacement for DOTween (DG.Tweening), which NuGet does not serve: the tweens that
// src/ calls, linear over their duration after the delay, ticked each frame by a hidden behaviour.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening {
	public delegate void TweenCallback ();

	public class Tween {
		readonly float start = Time.time, duration;
		readonly Func<Action<float>> begin;
		float delay;
		Action<float> apply;
		TweenCallback onComplete;

		/// <summary>
		/// begin reads the start value when the tween starts and returns what applies a progress
		/// from 0 to 1.
		/// </summary>
		internal Tween (float duration, Func<Action<float>> begin) {
			this.duration = duration;
			this.begin = begin;
			DOTween.Add (this);
		}

		public Tween SetDelay (float delay) { this.delay = delay; return this; }

		// There is no time scale here, so unscaled time is the same time.
		public Tween SetUpdate (bool isIndependentUpdate) { return this; }

		public Tween OnComplete (TweenCallback action) { onComplete = action; return this; }

		// Returns true once the tween has ended.
		internal bool Tick () {
			if (Time.time < start + delay)
				return false;
			apply ??= begin ();
			bool ended = Time.time >= start + delay + duration;
			apply (ended ? 1 : (Time.time - start - delay) / duration);
			if (ended)
				onComplete?.Invoke ();
			return ended;
		}
	}

	public static class DOTween {
		class Runner : MonoBehaviour {
			public List<Tween> tweens = new List<Tween> ();

			void Update () {
				foreach (var t in tweens.ToArray ())
					if (t.Tick ())
						tweens.Remove (t);
			}
		}

		static Runner runner;

		internal static void Add (Tween t) {
			if (runner == null || runner.gameObject.destroyed)
				runner = new GameObject ("[DOTween]").AddComponent<Runner> ();
			runner.tweens.Add (t);
		}

		internal static Tween Float (Func<float> getter, Action<float> setter, float endValue, float duration) =>
			new Tween (duration, () => {
				float from = getter ();
				return p => setter (from + (endValue - from) * p);
			});

		public static Tween To (Func<int> getter, Action<int> setter, int endValue, float duration) =>
			Float (() => getter (), v => setter ((int)Math.Round (v)), endValue, duration);
	}

	public static class ShortcutExtensions {
		public static Tween DOFade (this Graphic target, float endValue, float duration) =>
			DOTween.Float (() => target.color.a, a => target.color = new Color (target.color.r, target.color.g, target.color.b, a), endValue, duration);

		public static Tween DOMoveY (this Transform target, float endValue, float duration) =>
			DOTween.Float (() => target.position.y, y => target.position = new Vector3 (target.position.x, y, target.position.z), endValue, duration);

		public static Tween DOLocalMoveX (this Transform target, float endValue, float duration) =>
			DOTween.Float (() => target.localPosition.x, x => target.localPosition = new Vector3 (x, target.localPosition.y, target.localPosition.z), endValue, duration);

		public static Tween DOLocalMoveY (this Transform target, float endValue, float duration) =>
			DOTween.Float (() => target.localPosition.y, y => target.localPosition = new Vector3 (target.localPosition.x, y, target.localPosition.z), endValue, duration);
	}
}
