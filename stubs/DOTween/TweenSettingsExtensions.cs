// Replacement for DOTween's settings chain (SetEase, SetLoops, SetDelay, SetRelative, OnComplete, SetLookAt); each returns the tween it was given.
using UnityEngine;

namespace DG.Tweening
{
	public static class TweenSettingsExtensions
	{
		public static T SetEase<T> (this T t, Ease ease) where T : Tween
		{
			t.ease = ease;
			t.curve = null;
			return t;
		}

		// the curve is evaluated on the normalized time of each loop
		public static T SetEase<T> (this T t, AnimationCurve curve) where T : Tween
		{
			t.curve = curve;
			return t;
		}

		// loops: -1 plays forever
		public static T SetLoops<T> (this T t, int loops, LoopType loopType = LoopType.Restart) where T : Tween
		{
			t.loops = loops;
			t.loopType = loopType;
			return t;
		}

		// played once before the first loop; inside a sequence it is a gap before the tween
		public static T SetDelay<T> (this T t, float delay) where T : Tween
		{
			t.delay = delay;
			return t;
		}

		// the end value (the path points) is added to the value read at start
		public static T SetRelative<T> (this T t, bool isRelative = true) where T : Tween
		{
			t.isRelative = isRelative;
			return t;
		}

		public static T OnComplete<T> (this T t, TweenCallback action) where T : Tween
		{
			t.onComplete = action;
			return t;
		}

		// orientation along the path is not simulated
		public static T SetLookAt<T> (this T t, float lookAhead) where T : Tween
		{
			return t;
		}
	}
}
