using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A timed tween of one property of the sprite on the same object. Update drives Animate and
/// FixedUpdate drives FixedAnimate; m_FixedAnimate says which of the two a subclass advances.
/// OnLoop and OnComplete raise Looped and Completed.
/// </summary>
public abstract class tk2dAnimation : MonoBehaviour
{
	#region Private Variables
	[SerializeField] protected float m_Duration = 1f;
	[SerializeField] protected EasingType m_EasingType = EasingType.Lerp;
	[SerializeField] protected EasingDirection m_EasingDirection = EasingDirection.In;
	[SerializeField] protected LoopType m_LoopType = LoopType.Once;
	[SerializeField] protected bool m_FixedAnimate;
	[SerializeField] protected List<tk2dPause> m_Pauses = new List<tk2dPause>();
	protected float m_Time;
	protected float m_PauseTime;
	protected bool m_AnimateForward = true;
	protected bool m_Enabled = true;
	protected tk2dSprite m_CachedSprite;
	#endregion

	#region Events
	public event System.Action<tk2dAnimation> Looped;
	public event System.Action<tk2dAnimation> Completed;
	#endregion

	#region Mono
	protected virtual void Awake()
	{
		m_CachedSprite = GetComponent<tk2dSprite>();
	}

	void Update()
	{
		Animate();
	}

	void FixedUpdate()
	{
		FixedAnimate();
	}
	#endregion

	#region Methods
	/// <summary>
	/// Copies the timing of another animation onto this one.
	/// </summary>
	public virtual void CopyState(GameObject parent, tk2dAnimation other)
	{
		m_Duration = other.m_Duration;
		m_EasingType = other.m_EasingType;
		m_EasingDirection = other.m_EasingDirection;
		m_LoopType = other.m_LoopType;
		m_FixedAnimate = other.m_FixedAnimate;
		m_Pauses = new List<tk2dPause>(other.m_Pauses);
		m_Time = other.m_Time;
		m_PauseTime = other.m_PauseTime;
		m_AnimateForward = other.m_AnimateForward;
		m_Enabled = other.m_Enabled;
	}

	/// <summary>
	/// Back to the start, running forward.
	/// </summary>
	public virtual void Reset()
	{
		m_Time = 0f;
		m_PauseTime = 0f;
		m_AnimateForward = true;
		m_Enabled = true;
	}

	public virtual void SetAnimationPercentage(float percentage)
	{
		m_Time = Mathf.Clamp01(percentage) * m_Duration;
	}

	public virtual void Animate()
	{
	}

	public virtual void FixedAnimate()
	{
	}

	protected void OnLoop()
	{
		if (Looped != null)
		{
			Looped(this);
		}
	}

	protected void OnComplete()
	{
		if (Completed != null)
		{
			Completed(this);
		}
	}
	#endregion
}
