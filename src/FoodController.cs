/*
 * Drives one pickup item (burger, steak, crate or rubbish bag) through the FoodIdle, FoodMoving,
 * FoodShot and FoodCollected states, using the state machine held by the base entity. GetNewItem
 * maps an index to a type and swaps the sprite, object name, parent scale, collider box and shadow
 * placement to match it. TrySpawn uses GetNewItem to roll a random type and also picks a random x.
 * FoodIdle.Enter calls Respawn, whose coroutine waits, re-enables the collider, places the item
 * and hands it to FoodMoving. Collected plays two particle effects, switches to FoodCollected and
 * adds score to the shared cachedBull.
 */
using UnityEngine;
using System.Collections;

public class FoodController : BaseEntity<FoodController>
{
	/// <summary>
	/// Invalid is returned only when GetNewItem gets an index outside 1 to 4.
	/// </summary>
	public enum FoodType
	{
		Invalid = 0,
		Steak = 1,
		Burger = 2,
		Crate = 3,
		RubbishBag = 4
	}
	
	/// <summary>
	/// Backing fields for dir, rotAngle and rotateSpeed, which FoodShot.Enter sets to 1, 70 and
	/// 150.
	/// </summary>
	private float m_RotateSpeed;
	private float m_RotAngle;
	private int m_Dir;
	
	public FoodType obstacleType;
	public float moveSpeed = 3.0f;
	public float scaleSpeed = 0.02F;
	public bool oscillating = true;
	
	/// <summary>
	/// FoodMoving.Execute reads this every frame; when true, the item's x follows the bull instead
	/// of keeping its spawn x.
	/// </summary>
	public bool moveToPlayer;
	public ParticleEmitter emitter;
	public ParticleEmitter effect1;
	public ParticleEmitter effect2;
	public tk2dSprite shadow;
	
	private void Awake()
	{
		Setup(this);
	}
	 
	public void Collected()
	{
		effect1.Emit();
		effect2.Emit();
		stateMachine.ChangeState(Singleton<FoodCollected>.Instance);
		// Each collection adds a fixed 100 points, whatever the item type.
		cachedBull.AddPointsToScore(100);
	}
	
	/// <summary>
	/// Eases only the local x toward the bull's local x over one second, one step per frame, and
	/// keeps y and z.
	/// </summary>
	public IEnumerator coAttract()
	{
		float t = 0;
        float duration = 1f;
       
        while(t < duration)
        {
          t += Time.deltaTime;
          // Clamping makes the last frame pass a fraction of exactly 1 before the loop ends. For
          // example, at t 0.98 with a 0.05 frame, t becomes 1, not 1.03.
          if(t >= duration)
               	t = duration;
			// The start argument is the current x, read again each frame, so each step eases from
			// wherever the previous step left the item.
			float val = tk2dEasing.Ease(cachedTransform.localPosition.x, cachedBull.cachedTransform.localPosition.x, t / duration);
			cachedTransform.localPosition = new Vector3(val, cachedTransform.localPosition.y, cachedTransform.localPosition.z);	
			yield return 0;
        }
	}
	
	public override void Reset ()
	{
		// Index 1 maps to Burger, so a reset always sets the item up as a burger.
		obstacleType = GetNewItem(1);
	}
	
	public void Respawn()
	{
		StartCoroutine(coRespawn());	
	}
	
	/// <summary>
	/// Mapping is 1 Burger, 2 Steak, 3 Crate, 4 RubbishBag; any other index changes nothing and
	/// returns Invalid. The index order differs from the enum values, where Steak is 1 and Burger
	/// is 2.
	/// </summary>
	FoodType GetNewItem(int i)
	{
		FoodType ft = FoodType.Invalid;
	    switch(i)
		{
			case 1 :
				ft = FoodType.Burger;
				cachedSprite.spriteId = cachedSprite.GetSpriteIdByName("BH-burger");
				cachedTransform.name = "Burger";
				// Parent scale has z 0. Crate and rubbish bag use much smaller parent scales than
				// burger and steak, paired with larger collider boxes and shadow values.
				cachedTransform.parent.localScale = new Vector3(1.0f/1100, 1, 0);
				cachedSprite.boxCollider.center = new Vector3(0,0,0);
				cachedSprite.boxCollider.size = new Vector3(575f, 610f, 10f);
				shadow.cachedTransform.localPosition = new Vector3(shadow.cachedTransform.localPosition.x, -80, shadow.cachedTransform.localPosition.z);
				shadow.cachedTransform.localScale = new Vector3(0.23f, 0.27f, 1f);
				break;
			
			case 2 :
				ft = FoodType.Steak;
				cachedSprite.spriteId = cachedSprite.GetSpriteIdByName("BH-steak");
				cachedTransform.name = "Steak";
				cachedTransform.parent.localScale = new Vector3(1.0f/1100, 1, 0);
				cachedSprite.boxCollider.center = new Vector3(0,0,0);
				cachedSprite.boxCollider.size = new Vector3(390f, 638f, 10f);
				shadow.cachedTransform.localPosition = new Vector3(shadow.cachedTransform.localPosition.x, -80, shadow.cachedTransform.localPosition.z);
				shadow.cachedTransform.localScale = new Vector3(0.23f, 0.27f, 1f);
				break;
			
			case 3 :
				ft = FoodType.Crate;
				cachedSprite.spriteId = cachedSprite.GetSpriteIdByName("BH-Crate");
				cachedTransform.name = "Crate";
				cachedTransform.parent.localScale = new Vector3(1.0f/10000, 0.1f, 0);
				cachedSprite.boxCollider.center = new Vector3(0,0,0);
				cachedSprite.boxCollider.size = new Vector3(1578, 1468, 10f);
				shadow.cachedTransform.localPosition = new Vector3(shadow.cachedTransform.localPosition.x, -995, shadow.cachedTransform.localPosition.z);
				shadow.cachedTransform.localScale = new Vector3(3f, 3f, 1f);
				break;
			case 4 :
				ft = FoodType.RubbishBag;
				cachedSprite.spriteId = cachedSprite.GetSpriteIdByName("BH-Rubbish-bag");
				cachedTransform.name = "RubbishBag";
				cachedTransform.parent.localScale = new Vector3(0.000155f, .17f, 0);
				cachedSprite.boxCollider.center = new Vector3(0,0,0);
				cachedSprite.boxCollider.size = new Vector3(390f, 638f, 10f);
				shadow.cachedTransform.localPosition = new Vector3(shadow.cachedTransform.localPosition.x, -112, shadow.cachedTransform.localPosition.z);
				shadow.cachedTransform.localScale = new Vector3(3f, 3f, 1f);
				break;
						
		}
		return ft;
	}

	IEnumerator coRespawn()
	{
		// Waits one second before the item becomes live again.
		yield return new WaitForSeconds(1);
		cachedCollider.enabled = true;
		// Sets the world position here; FoodMoving.Enter then assigns spawnPosition as the local
		// position.
		cachedTransform.position = TrySpawn();
		stateMachine.ChangeState(Singleton<FoodMoving>.Instance);
	}
	
	public override Vector3 TrySpawn ()
	{
		// The int overload of Random.Range excludes its upper bound, so this yields 1, 2 or 3,
		// which gives Burger, Steak or Crate.
		obstacleType = GetNewItem(Random.Range(1,4));
		// For example, rand 40 gives a crate a spawnPosition of (40, 340, 0), and a steak or
		// burger (40, 0, 0). A type without a case keeps the previous spawnPosition.
		float rand = Random.Range(-165f,165f);
		switch(obstacleType)
		{
			case FoodType.Steak :
				spawnPosition = new Vector3(rand, 0, 0);
				break;
		
			case FoodType.Burger :
				spawnPosition = new Vector3(rand, 0, 0);
				break;
			case FoodType.Crate :
				spawnPosition = new Vector3(rand, 340, 0);
				break;
		}
		return spawnPosition;
	}
	
	/// <summary>
	/// Every branch builds the same box around the world position: size x 66, y -0.37 and a random
	/// z between -0.5 and 0.5. The item type does not change the result.
	/// </summary>
	public override Bounds GetBounds ()
	{
		Bounds b;
		float bounceInset = Random.Range(-0.5f,0.5f);
		
		Vector3 cachedPosition = new Vector3(cachedTransform.position.x, cachedTransform.position.y, cachedTransform.position.z);
		switch(obstacleType)
		{
			case FoodType.Steak:
				b = new Bounds(cachedPosition, new Vector3(66f, -0.37f, bounceInset));
				break;
		
			case FoodType.Burger:
				b = new Bounds(cachedPosition, new Vector3(66f, -0.37f, bounceInset));
				break;
				
			case FoodType.Crate:
				b = new Bounds(cachedPosition, new Vector3(66f, -0.37f, bounceInset));
				break;
			
			default:
				b = new Bounds(cachedPosition, new Vector3(66f, -0.37f, bounceInset));
				break;
		}
		return b;
	}
	
	/// <summary>
	/// Same box as GetBounds, but centred on spawnPosition with z fixed at 66.
	/// </summary>
	public override Bounds GetSpawnBounds ()
	{
		
		Bounds b;
		float bounceInset = Random.Range(-0.5f,0.5f);
		
		Vector3 cachedPosition = new Vector3(spawnPosition.x, spawnPosition.y, 66);
		switch(obstacleType)
		{
			case FoodType.Steak:
				b = new Bounds(cachedPosition, new Vector3(66f, -0.37f, bounceInset));
				break;
		
			case FoodType.Burger:
				b = new Bounds(cachedPosition, new Vector3(66f, -0.37f, bounceInset));
				break;
			case FoodType.Crate:
				b = new Bounds(cachedPosition, new Vector3(66f, -0.37f, bounceInset));
				break;
			
			default:
				b = new Bounds(cachedPosition, new Vector3(66f, -0.37f, bounceInset));
				break;
		}
		return b;
	}
	
	public override bool Available ()
	{
		// Only the FoodIdle state counts as available.
		return (stateMachine.currentState == Singleton<FoodIdle>.Instance);
	}
	
	public override void SetIdle ()
	{
		base.SetIdle ();
		stateMachine.ChangeState(Singleton<FoodIdle>.Instance);
	}
	
	public override void SetShot ()
	{
		stateMachine.ChangeState(Singleton<FoodShot>.Instance);
	}
	
	public override void FadeOutOver (float duration)
	{
		// Keeps the current RGB and animates alpha to 0 over duration.
		cachedSprite.PlayColourAnimation(cachedSprite.color.r, cachedSprite.color.g, cachedSprite.color.b, 0f, duration);
	}
	
	public int dir
	{
		get
		{
			return m_Dir;
		}
		set
		{
			m_Dir = value;
		}
	}
	
	public float rotAngle
	{
		get
		{
			return m_RotAngle;
		}
		set
		{
			m_RotAngle = value;
		}
	}
	
	public float rotateSpeed
	{
		get
		{
			return m_RotateSpeed;
		}
		set
		{
			m_RotateSpeed = value;
		}
	}

}
