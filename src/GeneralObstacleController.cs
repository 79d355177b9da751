/*
 * Runs one obstacle that enters from the right edge of the orthographic camera view and travels
 * left. It moves through the GeneralObstacleIdle, GeneralObstacleMoving and GeneralObstacleShot
 * states. TrySpawn picks a random height and, for the weapon type, an x just past the right edge.
 * The Moving state reads spawnPosition and moveSpeed, and the two bounds methods build boxes
 * around the current position or the spawn position.
 */
using UnityEngine;

public class GeneralObstacleController : BaseEntity<GeneralObstacleController>
{
	public enum GeneralObstacleType
	{
		GeneralObstacleInvalid = 0,
		GeneralObstacleWeapon = 1,
		GeneralObstacleSkull = 2,
		GeneralObstacleFood = 3
	}
	
	
	private float m_RotateSpeed;
	private float m_RotAngle;
	private int m_Dir;
	
	public GeneralObstacleType obstacleType;
	/// <summary>
	/// Units per second that the Moving state subtracts from x.
	/// </summary>
	public float moveSpeed = 400;
	public bool oscillating = true;
	public ParticleEmitter emitter;
	
	private void Awake()
	{
		Setup(this);
	}
	
	public override void Reset ()
	{
		// Reset goes straight to moving, using whatever spawnPosition is already stored.
		stateMachine.ChangeState(Singleton<GeneralObstacleMoving>.Instance);
	}
	
	public override Vector3 TrySpawn ()
	{
		// Full view width: orthographic size is half the view height, times aspect gives half the
		// width, then doubled. For example, size 320 and aspect 1.5 give 960.
		float screenWidth = cachedMainCam.orthographicSize * cachedMainCam.aspect*2;
		// The int Random.Range gives 20 to 159, so the vertical band shrinks by a random amount on
		// each spawn.
		float screenHeight = cachedMainCam.orthographicSize-Random.Range(20, 160);
		float yMin = -screenHeight;
		// The band is inset by the sprite height at both ends. For example, size 320 and a roll of
		// 100 give ±220; a sprite height of 50 then keeps yPos between -170 and 170.
		float yPos = Random.Range(yMin + cachedSprite.size.y, screenHeight - cachedSprite.size.y);
		switch(obstacleType)
		{
		// Only the weapon type sets spawnPosition here; other types keep the last one.
		case GeneralObstacleType.GeneralObstacleWeapon:
			{
				spawnPosition = new Vector3(screenWidth/2+cachedSprite.size.x, yPos, -100);
				break;
			}
		}
		return spawnPosition;
	}
	
	public override Bounds GetBounds ()
	{
		Bounds b;
		
		Vector3 cachedPosition = new Vector3(cachedTransform.position.x, cachedTransform.position.y, 0);
		
		switch(obstacleType)
		{
		case GeneralObstacleType.GeneralObstacleWeapon:
			// The box is twice the sprite size, plus 75 in height. The default branch gives the
			// same box, because its Vector2 becomes a Vector3 with z 0.
			b = new Bounds(cachedPosition, new Vector3(cachedSprite.size.x*2, cachedSprite.size.y*2+75, 0));
			break;
			
		default:
			b = new Bounds(cachedPosition, new Vector2(cachedSprite.size.x*2, cachedSprite.size.y*2+75));
			break;
		}
		return b;
	}
	
	public override Bounds GetSpawnBounds ()
	{
		Bounds b;
		
		Vector3 cachedSpawnPosition = new Vector3(spawnPosition.x, spawnPosition.y, 0);
		
		switch(obstacleType)
		{
		case GeneralObstacleType.GeneralObstacleWeapon:
			// Same size rule as GetBounds, centred on spawnPosition with z 0.
			b = new Bounds(cachedSpawnPosition, new Vector3(cachedSprite.size.x*2, cachedSprite.size.y*2+75, 0));
			break;
			
		default:
			b = new Bounds(cachedSpawnPosition, new Vector2(cachedSprite.size.x*2, cachedSprite.size.y*2+75));
			break;
		}
		return b;
	}
	
	public override bool Available ()
	{
		// Only the GeneralObstacleIdle state counts as available.
		return (stateMachine.currentState == Singleton<GeneralObstacleIdle>.Instance);
	}
	
	public override void SetIdle ()
	{
		base.SetIdle ();
		stateMachine.ChangeState(Singleton<GeneralObstacleIdle>.Instance);
	}
	
	public override void SetShot ()
	{
		stateMachine.ChangeState(Singleton<GeneralObstacleShot>.Instance);
	}
	
	public override void FadeOutOver (float duration)
	{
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
