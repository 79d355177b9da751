/*
 * Shows a short score flash from a plain class that is not a MonoBehaviour. It clones the scene
 * object named ScoreFlash and picks a sprite by name on the clone's ScoreSprite child. It then
 * runs the flash coroutine on that sprite, because the class cannot host coroutines itself. The
 * coroutine eases the sprite from y -1000 up toward 0 while fading it out, then destroys the
 * clone.
 */
using UnityEngine;
using System.Collections;

public class ScreenFlash
{
	#region duration for each part of screenflash
	private float m_Part1Duration = 0.25f;
	private float m_Part2Duration = 0.25f;
	private float m_PauseDuration = 0.2f;
	private float m_EndDuration = 0.2f;
	#endregion
	
	public GameObject m_FlashPrefab;
	
	private tk2dSprite m_FlashSprite;
	
	#region constructors
	/// <summary>
	/// Constructs a separate instance with the field defaults of 0.25, 0.25, 0.2 and 0.2 seconds,
	/// and that instance runs the flash.
	/// </summary>
	public ScreenFlash() {
		new
		ScreenFlash(m_Part1Duration,
			m_Part2Duration,
			m_PauseDuration,
			m_EndDuration,
			string.Empty
			);
	}
	
	public ScreenFlash (string spriteName) {
		new
		ScreenFlash(m_Part1Duration,
			m_Part2Duration,
			m_PauseDuration,
			m_EndDuration,
			spriteName
			);
	}		
	
	public ScreenFlash(float part1Duration, float part2Duration, float pauseDuration, float endDuration, string name) {
		m_Part1Duration = part1Duration;
		m_Part2Duration = part2Duration;
		m_PauseDuration = pauseDuration;
		m_EndDuration = endDuration;
		
		if(!m_FlashPrefab)
			m_FlashPrefab = GameObject.Find("ScoreFlash").gameObject;

		// The scene object acts as the template, and only the clone is moved and later destroyed.
		Transform t = ((GameObject)GameObject.Instantiate(m_FlashPrefab)).transform;
		
		m_FlashSprite = t.FindChild("ScoreSprite").GetComponent<tk2dSprite>();
		m_FlashSprite.spriteId = m_FlashSprite.GetSpriteIdByName(name);
		m_FlashSprite.StartCoroutine(coScreenFlash());		
	}
	#endregion
	
	private IEnumerator coScreenFlash () {
		
		m_FlashSprite.cachedRenderer.enabled = true;
		m_FlashSprite.cachedTransform.localPosition = new Vector3(m_FlashSprite.cachedTransform.localPosition.x,
		                                                          -1000,
		                                                          m_FlashSprite.cachedTransform.localPosition.z);
		
		m_FlashSprite.color = new Color(1,1,1, 1);
		
		float t = 0;
		// t is not clamped here, so with the default total of 0.5 s, a t of 0.48 plus a 0.03 s
		// frame gives a last fraction of 1.02.
		while(t < m_Part1Duration + m_Part2Duration) {
			t += Time.deltaTime;
			
			float val = tk2dEasing.Ease(
				m_FlashSprite.cachedTransform.localPosition.y,
				0,
				t / (m_Part1Duration + m_Part2Duration)
				);
			
			float val2 = tk2dEasing.Ease(
				1,
				0,
				t / (m_Part1Duration + m_Part2Duration)
				);
			
			m_FlashSprite.cachedTransform.localPosition = new Vector3(m_FlashSprite.cachedTransform.localPosition.x,
				val,
				m_FlashSprite.cachedTransform.localPosition.z);
			
			m_FlashSprite.color = new Color(1,1,1, val2);
			
			yield return 0;
		}
		
		// The sprite's parent is taken to be the clone's root, so this removes the whole clone.
		GameObject.Destroy(m_FlashSprite.cachedTransform.parent.gameObject);
	}
}
