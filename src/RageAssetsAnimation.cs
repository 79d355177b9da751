/*
 * Animates a decorative asset after a random delay of 1 to 4 seconds. Animate chooses either a
 * one-shot lightening flash or, for other types, a loop that runs while animate is true. Each pass
 * of the loop is two one-second phases: clouds swap frames while spinning, and fire fades out
 * while rising. Sprite and transform are fetched once and cached.
 */
using UnityEngine;
using System.Collections;

public class RageAssetsAnimation : MonoBehaviour 
{
	tk2dSprite m_Sprite;
	Transform m_Transform;
	public AssetType assetType;
	public bool animate;
	
	public void Animate()
	{
		if(assetType != AssetType.Lightening)
			StartCoroutine(coAnimate());
		else
			StartCoroutine(coAnimateLightening());
	}
	
	IEnumerator coAnimateLightening()
	{
		// Float Random.Range, so the delay can be any value from 1 to 4 seconds.
		yield return new WaitForSeconds(Random.Range(1f, 4f));
		cachedSprite.cachedRenderer.enabled = true;
		var t = 0f;
		var duration = 0.5f;
		while(t < duration)
		{
			t += Time.deltaTime;
			
			// t is clamped so the last step uses exactly the full duration.
			if(t >= duration)
				t = duration;
			
			cachedSprite.spriteId = cachedSprite.GetSpriteIdByName("Lightening-1");				
			// Frame 1 for the first 0.25 seconds, then frame 2 until 0.5.
			if(t > 0.25f)
				cachedSprite.spriteId = cachedSprite.GetSpriteIdByName("Lightening-2");				

			yield return 0;
		}
		
		t = 0f;
		// The second half-second keeps the sprite hidden, so the flash ends hidden and does not
		// repeat.
		while(t < duration)
		{
			t += Time.deltaTime;
			
			if(t >= duration)
				t = duration;
			
			cachedSprite.cachedRenderer.enabled = false;

			yield return 0;
		}
		
	}
	
	IEnumerator coAnimate()
	{
		yield return new WaitForSeconds(Random.Range(1f, 4f));
		// animate is checked only between full two-second passes, so clearing it stops the loop
		// after the current pass.
		while(animate)
		{
			var t = 0f;
			var duration = 1f;
			while(t < duration)
			{
				t += Time.deltaTime;
				
				if(t >= duration)
					t = duration;
				
				// Types other than Cloud and Fire only wait out the phase.
				switch(assetType)
				{						
					case AssetType.Cloud:
						cachedSprite.spriteId = cachedSprite.GetSpriteIdByName("Fire-cloud-1");
						// The rotation is 10 degrees per frame, so the spin speed follows the
						// frame rate.
						cachedTransform.Rotate(0f, 0f, 10f);
						break;					
					case AssetType.Fire:
						// Both phases run the same fire curve, so the fire returns to alpha 1 and
						// y 162 every second.
						var easedAlpha = tk2dEasing.Ease(1f, 0f, t / duration);
						var easedScale = tk2dEasing.Ease(162f, 400f, t / duration);
						
						cachedSprite.color = new Color(cachedSprite.color.r, cachedSprite.color.g, cachedSprite.color.b, easedAlpha);
						// The value named easedScale is written to the local y position, not to
						// the scale.
						cachedTransform.localPosition = new Vector3(cachedTransform.localPosition.x, easedScale, cachedTransform.localPosition.z);
						break;
				}
				yield return 0;
			}
			
			t = 0f;
			while(t < duration)
			{
				t += Time.deltaTime;
				
				if(t >= duration)
					t = duration;
				
				switch(assetType)
				{						
				case AssetType.Cloud:
					cachedSprite.spriteId = cachedSprite.GetSpriteIdByName("Fire-cloud-2");	
					cachedTransform.Rotate(0f, 0f, 10f);					
					break;		
				case AssetType.Fire:
					var easedAlpha = tk2dEasing.Ease(1f, 0f, t / duration);
					var easedScale = tk2dEasing.Ease(162f, 400f, t / duration);
					
					cachedSprite.color = new Color(cachedSprite.color.r, cachedSprite.color.g, cachedSprite.color.b, easedAlpha);
					cachedTransform.localPosition = new Vector3(cachedTransform.localPosition.x, easedScale, cachedTransform.localPosition.z);
					break;
				}
				yield return 0;
			}					
		}
	}

	public Transform cachedTransform
	{
		get {
			if(m_Transform == null)
			{
				m_Transform = transform;
			}
			return m_Transform;
		}
	}	
	
	public tk2dSprite cachedSprite
	{
		get {
			if(m_Sprite == null)
			{
				m_Sprite = cachedTransform.GetComponent<tk2dSprite>();
			}
			return m_Sprite;
		}
	}
}
