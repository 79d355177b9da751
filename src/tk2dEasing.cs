/*
 * Maps a progress t through a curve picked by type and direction, then scales the result onto
 * from..to. In holds only the accelerating form of each curve, and Out and InOut are built from it
 * by mirroring, so a new curve needs just a case in In.
 */
using UnityEngine;

/// <summary>
/// Penner easing over EasingType and EasingDirection: from at t = 0, to at t = 1, t clamped to 0..1.
/// None and Lerp are linear.
/// </summary>
public static class tk2dEasing
{
	#region Methods
	public static float Ease(EasingDirection direction, EasingType type, float from, float to, float t)
	{
		t = Mathf.Clamp01(t);
		float f;

		if (type == EasingType.None || type == EasingType.Lerp || direction == EasingDirection.None)
		{
			f = t;
		}
		else if (direction == EasingDirection.In)
		{
			f = In(type, t);
		}
		else if (direction == EasingDirection.Out)
		{
			// Out mirrors In: Quadratic at t = 0.25 gives 1 - 0.75² = 0.4375.
			f = 1f - In(type, 1f - t);
		}
		else
		{
			// InOut runs In over each half at double speed: Quadratic at t = 0.25 gives 0.5² × 0.5
			// = 0.125, and at t = 0.75 gives 1 - 0.125 = 0.875.
			f = t < 0.5f ? In(type, t * 2f) * 0.5f : 1f - In(type, 2f - t * 2f) * 0.5f;
		}

		return from + (to - from) * f;
	}

	/// <summary>
	/// The default curve: in and out, sinusoidal.
	/// </summary>
	public static float Ease(float from, float to, float t)
	{
		return Ease(EasingDirection.InOut, EasingType.Sinusoidal, from, to, t);
	}

	static float In(EasingType type, float t)
	{
		switch (type)
		{
			case EasingType.Quadratic: return t * t;
			case EasingType.Cubic: return t * t * t;
			case EasingType.Quartic: return t * t * t * t;
			case EasingType.Quintic: return t * t * t * t * t;
			case EasingType.Sinusoidal: return 1f - Mathf.Cos(t * Mathf.PI * 0.5f);
			case EasingType.Exponentional: return t == 0f ? 0f : Mathf.Pow(2f, 10f * (t - 1f));
			case EasingType.Circular: return 1f - Mathf.Sqrt(1f - t * t);
			case EasingType.Bounce: return 1f - BounceOut(1f - t);
			case EasingType.Elastic:
				// The ends are returned exactly, because at t = 0 the formula gives a small
				// nonzero value instead of 0.
				if (t == 0f || t == 1f)
				{
					return t;
				}
				return -Mathf.Pow(2f, 10f * (t - 1f)) * Mathf.Sin((t - 1.075f) * 2f * Mathf.PI / 0.3f);
			default: return t;
		}
	}

	static float BounceOut(float t)
	{
		if (t < 1f / 2.75f)
		{
			return 7.5625f * t * t;
		}
		if (t < 2f / 2.75f)
		{
			t -= 1.5f / 2.75f;
			return 7.5625f * t * t + 0.75f;
		}
		if (t < 2.5f / 2.75f)
		{
			t -= 2.25f / 2.75f;
			return 7.5625f * t * t + 0.9375f;
		}
		t -= 2.625f / 2.75f;
		return 7.5625f * t * t + 0.984375f;
	}
	#endregion
}
