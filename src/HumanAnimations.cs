/*
 * Swaps the body sprite between two frames named in the inspector at random intervals, and holds
 * still while the Base on the same object is paused. Frame ids are resolved on enable, which also
 * restarts the one blink loop.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class HumanAnimations : MonoBehaviour
{
	
	private Transform m_Transform;
	
	private Base m_Appliance;
	private tk2dSprite m_Body;
	
	public string mouthOpen;
	public string mouthClosed;
	
	private int m_MouthOpenId = -1;
	private int m_MouthClosedId = -1;
	
	#region Cached
	public Transform cachedTransform
	{
		get
		{
			if (m_Transform == null)
				m_Transform = transform;
			return m_Transform;
		}
	}
	
	public Base cachedAppliance
	{
		get
		{
			if (m_Appliance == null)
				m_Appliance = GetComponent<Base>();
			return m_Appliance;
		}
	}
	public tk2dSprite cachedBody
	{
		get
		{
			if (m_Body == null)
			{
				Transform bodyTransform = cachedTransform.FindChild("Body");
				if (bodyTransform)
					m_Body = bodyTransform.GetComponent<tk2dSprite>();
			}
			return m_Body;
		}
	}
	#endregion
	
	private void OnEnable()
	{
		// Ids are looked up once per component from the names set in the inspector. Each enable
		// starts the blink loop again, in place of one left waiting from before.
		if (m_MouthOpenId == -1)
			cachedBody.TryGetSpriteIdByName(mouthOpen, out m_MouthOpenId);
		if (m_MouthClosedId == -1)
			cachedBody.TryGetSpriteIdByName(mouthClosed, out m_MouthClosedId);
		
		StopCoroutine("coBlink");
		StartCoroutine("coBlink");
	}
	
	/// <summary>
	/// Loops while this component stays enabled: it waits 1 to 4.5 seconds, waits out any pause,
	/// then toggles on a coin flip, since Range(0, 10) returns 0 to 9 and five of those pass.
	/// </summary>
	private IEnumerator coBlink()
	{
		while (enabled)
		{
			yield return new WaitForSeconds(UnityEngine.Random.Range(1.0f, 4.5f));
			while (cachedAppliance.isPaused)
				yield return null;
			if (UnityEngine.Random.Range(0, 10) < 5)
			{
				// A body showing neither frame is switched to the open one.
				if (cachedBody.spriteId == m_MouthOpenId)
					cachedBody.spriteId = m_MouthClosedId;
				else
					cachedBody.spriteId = m_MouthOpenId;
			}
			while (cachedAppliance.isPaused)
				yield return null;
		}
	}
}
