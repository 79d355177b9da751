/*
 * Checks tk2dEasing curves at their ends and midpoints, and runs a tk2dAnimColour fade through a
 * subclass that sets its colours and duration directly.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class TweenTests
{
	[Fact]
	public void EveryCurveStartsAtFromEndsAtToAndEasesInBetween()
	{
		// In, at t = 0.5, per family.
		var halfway = new Dictionary<EasingType, float> {
			{ EasingType.Lerp, 0.5f }, { EasingType.Quadratic, 0.25f }, { EasingType.Cubic, 0.125f },
			{ EasingType.Quartic, 0.0625f }, { EasingType.Quintic, 0.03125f }, { EasingType.Sinusoidal, 0.29289f },
			{ EasingType.Exponentional, 0.03125f }, { EasingType.Circular, 0.13397f }, { EasingType.Bounce, 0.234375f },
			{ EasingType.Elastic, -0.015625f } };
		// Power curves give 0.5^n (0.25, 0.125 and so on). Sinusoidal is 1 - cos 45° ≈ 0.29289 and
		// Circular is 1 - sqrt(0.75) ≈ 0.13397. Out at 0.5 mirrors In as 1 - value.
		foreach (var kv in halfway)
		{
			foreach (EasingDirection d in new[] { EasingDirection.In, EasingDirection.Out, EasingDirection.InOut })
			{
				Assert.Equal(-1400f, tk2dEasing.Ease(d, kv.Key, -1400f, 0f, 0f), 3);
				Assert.Equal(0f, tk2dEasing.Ease(d, kv.Key, -1400f, 0f, 1f), 3);
			}
			Assert.Equal(kv.Value, tk2dEasing.Ease(EasingDirection.In, kv.Key, 0f, 1f, 0.5f), 4);
			Assert.Equal(1f - kv.Value, tk2dEasing.Ease(EasingDirection.Out, kv.Key, 0f, 1f, 0.5f), 4);
		}
		// InOut Quadratic at t 0.25 is 2 * 0.25² = 0.125. The short form with t 2 still returns 1,
		// so t past the end gives the end value.
		Assert.Equal(0.125f, tk2dEasing.Ease(EasingDirection.InOut, EasingType.Quadratic, 0f, 1f, 0.25f), 4);
		Assert.Equal(1f, tk2dEasing.Ease(0f, 1f, 2f));
		Assert.Equal(0.5f, tk2dEasing.Ease(0f, 1f, 0.5f), 4);
	}

	class Fade : tk2dAnimColour
	{
		public void Set(Color from, Color to, float duration)
		{
			m_FromColour = from;
			m_ToColour = to;
			m_Duration = duration;
		}
		/// <summary>
		/// Exposes the protected enabled flag, which the final assertion expects to be cleared once
		/// the fade finishes.
		/// </summary>
		public bool running { get { return m_Enabled; } }
	}

	[Fact]
	public void AColourTweenReachesItsEndColourAndCompletes()
	{
		Engine.Reset(Harness.NewDataPath());
		GameObject go = new GameObject("Sprite");
		tk2dSprite sprite = go.AddComponent<tk2dSprite>();
		Fade fade = go.AddComponent<Fade>();
		bool completed = false;
		fade.Completed += a => completed = true;
		fade.Set(new Color(1, 1, 1, 1), new Color(1, 0, 0, 0), 0.5f);
		// At 60 steps a second, 15 steps reach halfway through the 0.5 second fade, so alpha sits
		// near 0.5. The 20 further steps pass the end.
		Engine.Step(15);
		Assert.InRange(sprite.color.a, 0.3f, 0.7f);
		Assert.False(completed);

		Engine.Step(20);
		Assert.Equal(new Color(1, 0, 0, 0), sprite.color);
		Assert.True(completed);
		Assert.False(fade.running);
	}
}
