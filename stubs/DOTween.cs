// Stand-in for DOTween, not the library: tweens that move or turn a transform linearly over their duration,
// driven frame by frame by a MonoBehaviour of the stand-in's own.
using System;
using System.Collections.Generic;
using UnityEngine;
using N = System.Numerics;

namespace DG.Tweening {
	public class Tweener {
		internal Action<float> apply;
		internal float duration, elapsed;
	}

	public static class DOTween {
		internal static readonly List<Tweener> running = new ();
		static GameObject driver;

		internal static Tweener Start (float duration, Action<float> apply) {
			// Scene loads clear the driver, and it is only remade when a tween starts, so running
			// tweens pause until then; DOTween's own driver survives scene loads.
			if (driver == null || !driver.inScene) {
				driver = new GameObject ("DOTween");
				driver.AddComponent<TweenDriver> ();
			}
			Tweener t = new Tweener { duration = duration, apply = apply };
			running.Add (t);
			return t;
		}
		public static bool IsTweening (Tweener tween) {
			return running.Contains (tween);
		}
		public static Tweener DOMove (this Transform transform, Vector3 endValue, float duration) {
			Vector3 start = transform.position;
			return Start (duration, k => transform.position = start + (endValue - start) * k);
		}
		public static Tweener DORotateQuaternion (this Transform transform, Quaternion endValue, float duration) {
			N.Quaternion start = transform.rotation.q;
			return Start (duration, k => transform.rotation = new Quaternion (N.Quaternion.Slerp (start, endValue.q, k)));
		}
	}

	class TweenDriver : MonoBehaviour {
		void Update () {
			foreach (Tweener t in DOTween.running.ToArray ()) {
				t.elapsed += Time.deltaTime;
				t.apply (Math.Min (1, t.elapsed / t.duration));
				if (t.elapsed >= t.duration) {
					DOTween.running.Remove (t);
				}
			}
		}
	}
}
