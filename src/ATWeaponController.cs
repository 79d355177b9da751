/*
 * Drives one weapon obstacle through a cycle of respawning, moving and idling, using a state
 * machine of singleton states. When the idle state is entered, Respawn picks a random weapon look
 * and collider box. It then picks a random edge start point, which also sets the velocity, the
 * scale signs and the tilt. The off-screen pointer aims at the weapon, and after three seconds the
 * weapon switches to the moving state. GetNewWeapon has to run before GetPosition, because the
 * scale set there is built from size; the shot state's values are held here through dir, rotAngle
 * and rotateSpeed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ATWeaponController : BaseEntity<ATWeaponController>
{
	/// <summary>
	/// Horizontal velocity. GetPosition overwrites it on each spawn, and the moving state applies
	/// it times deltaTime times 2, so -400 moves 800 units per second to the left.
	/// </summary>
	public float moveSpeed = 400f;
	/// <summary>
	/// Vertical velocity, overwritten by GetPosition. Its sign also decides which of the top or
	/// bottom exits the moving state checks.
	/// </summary>
	public float yMoveSpeed = 400f;
	/// <summary>
	/// Degrees added to the z angle every frame while moving, for every weapon not named ATSpear.
	/// </summary>
	public float rotaterSpeed = 20f;
	public bool oscillating = true;
	/// <summary>
	/// Given this transform as its target during the wait after a respawn; the moving state clears
	/// it every frame.
	/// </summary>
	public ATWeaponPointer weaponPointer;
	/// <summary>
	/// Set by GetNewWeapon on every respawn and read by both bounds methods.
	/// </summary>
	public ATWeaponType obstacleType;
	public enum ATWeaponType
	{
		Invalid = 0,
		Spear = 1,
		Dagger = 2,
		Machete = 3
	}
	/// <summary>
	/// Counted up by the moving state each time this weapon leaves the screen.
	/// </summary>
	public int weaponsAvoided = 0;
	/// <summary>
	/// Scale magnitude used by GetPosition. The dagger's -0.5 flips the sign of both scale axes
	/// compared with the other weapons.
	/// </summary>
	public float size = 0;
	public ParticleEmitter emitter;
	
	/// <summary>
	/// Backing fields for rotateSpeed, rotAngle and dir, which the shot state sets on entry.
	/// </summary>
	float m_RotateSpeed;
	float m_RotAngle;
	int m_Dir;
	
	/// <summary>
	/// Hands this instance to the base class's Setup as soon as the component wakes.
	/// </summary>
	void Awake()
	{
		Setup(this);
	}
	
	public void Respawn()
	{
		StartCoroutine(coRespawn());
	}

	/// <summary>
	/// Maps 1 to dagger, 2 to machete and 3 or 4 to spear, and swaps the sprite, object name,
	/// collider box and size to match. Any other value changes nothing and returns Invalid.
	/// </summary>
	ATWeaponType GetNewWeapon (int i)
	{
		var obstacleType = ATWeaponType.Invalid;
		switch (i)
		{
			case 1:
				obstacleType = ATWeaponType.Dagger;
				cachedSprite.spriteId = cachedSprite.GetSpriteIdByName("BH-Knife");
				cachedTransform.name = "ATKnife";
				cachedSprite.boxCollider.center = new Vector3 (-100f, -85f, -0.0005f);
				cachedSprite.boxCollider.size = new Vector3 (430f, 180f, 0.001f);
				
				size = -0.5f;
				break;		
			case 2:
				obstacleType = ATWeaponType.Machete;
				cachedSprite.spriteId = cachedSprite.GetSpriteIdByName("BH-Meat-kleaver");
				cachedTransform.name = "ATMeat Kleaver";
				cachedSprite.boxCollider.center = new Vector3 (-53f, -66f, -0.0005f);
				cachedSprite.boxCollider.size = new Vector3 (380f, 345f, 0.001f);
				
				size = 0.5f;
				break;
			case 3:			
				obstacleType = ATWeaponType.Spear;
				cachedSprite.spriteId = cachedSprite.GetSpriteIdByName("BH-Spear");
				cachedTransform.name = "ATSpear";
				// Only the spear resets its tilt here; GetPosition sets the tilt again for every
				// weapon.
				cachedTransform.localEulerAngles = new Vector3 (0f, 0f, 0f);
				cachedSprite.boxCollider.center = new Vector3 (-300f, -195f, -0.0005f);
				cachedSprite.boxCollider.size = new Vector3 (300f, 160f, 0.001f);
				
				size = 0.7f;
				break;
			case 4:			
				obstacleType = ATWeaponType.Spear;
				cachedSprite.spriteId = cachedSprite.GetSpriteIdByName("BH-Spear");
				cachedTransform.name = "ATSpear";
				cachedTransform.localEulerAngles = new Vector3 (0f, 0f, 0f);
				cachedSprite.boxCollider.center = new Vector3 (-300f, -195f, -0.0005f);
				cachedSprite.boxCollider.size = new Vector3 (300f, 160f, 0.001f);
				
				size = 0.7f;
				break;
		}
		
		return obstacleType;
	}
	
	IEnumerator coRespawn()
	{
		// Integer Random.Range leaves out its upper bound, so this draws 1 to 3 and case 4 of
		// GetNewWeapon is never chosen here.
		obstacleType = GetNewWeapon(Random.Range(1,4));
		cachedTransform.position = TrySpawn();
		// The pointer marks the incoming weapon only during the three-second wait below, because
		// the moving state clears target every frame.
		weaponPointer.target = cachedTransform;
		yield return new WaitForSeconds(3f);
		if(SoundManager.Current)
			SoundManager.Current.PlaySound(SoundManager.Current.cachedSoundBox.GetSoundForKey("weapon-appear"));
		stateMachine.ChangeState(Singleton<ATWeaponMoving>.Instance);
	}
	
	/// <summary>
	/// Picks one of eight off-screen start points. Cases 0 to 3 are the corners at x ±1500, y ±650,
	/// moving diagonally inward; 4 and 5 sit below and above centre at y ±1200 and move vertically;
	/// 6 and 7 sit at the sides at y 0 and move horizontally at 1000. Each case negates scale x
	/// when moving right and scale y when moving up. Example: case 2 with the spear's size 0.7
	/// starts at (-1500, -650), moves right and up at 400 and gets scale (-0.7, -0.7, 1).
	/// </summary>
	Vector3 GetPosition(int i)
	{
		Vector3 position = Vector3.zero;
			
		switch (i)
		{
			case 0:
				
				position = new Vector3(1500.0f, 650.0f, cachedTransform.localPosition.z);
				moveSpeed = -400f;
				yMoveSpeed = -400f;
				
				cachedTransform.localScale = new Vector3 (size, size, 1f);
				
				cachedTransform.localEulerAngles = new Vector3 (0f, 0f, 0f);
				break;
			case 1:
				position = new Vector3(-1500.0f, 650.0f, cachedTransform.localPosition.z);
				moveSpeed = 400f;
				yMoveSpeed = -400f;
				
				cachedTransform.localScale = new Vector3 (-size, size, 1f);

				cachedTransform.localEulerAngles = new Vector3 (0f, 0f, 0f);
				break;
			case 2:
				position = new Vector3(-1500.0f, -650.0f, cachedTransform.localPosition.z);
				moveSpeed = 400f;
				yMoveSpeed = 400f;
				
				cachedTransform.localScale = new Vector3 (-size, -size, 1f);
				
				cachedTransform.localEulerAngles = new Vector3 (0f, 0f, 0f);
				break;
			case 3:
				position = new Vector3(1500.0f, -650.0f, cachedTransform.localPosition.z);
				moveSpeed = -400f;
				yMoveSpeed = 400f;
				
				cachedTransform.localScale = new Vector3 (size, -size, 1f);
				
				cachedTransform.localEulerAngles = new Vector3 (0f, 0f, 0f);
				break;
			case 4:
				position = new Vector3(0.0f, -1200.0f, cachedTransform.localPosition.z);
				moveSpeed = 0f;
				yMoveSpeed = 400f;
				
				cachedTransform.localScale = new Vector3 (size, -size, 1f);
				
				cachedTransform.localEulerAngles = new Vector3 (0f, 0f, 300f);
				break;
			case 5:
				position = new Vector3(0.0f, 1200.0f, cachedTransform.localPosition.z);
				moveSpeed = 0f;
				yMoveSpeed = -400f;
				
				cachedTransform.localScale = new Vector3 (size, size, 1f);
				
				cachedTransform.localEulerAngles = new Vector3 (0f, 0f, 60f);
				break;
			case 6:
				position = new Vector3(1500.0f, 0.0f, cachedTransform.localPosition.z);
				moveSpeed = -1000f;
				yMoveSpeed = 0f;
				
				cachedTransform.localScale = new Vector3 (size, size, 1f);
				
				cachedTransform.localEulerAngles = new Vector3 (0f, 0f, 330f);
				break;
			case 7:
				position = new Vector3(-1500.0f, 0.0f, cachedTransform.localPosition.z);
				moveSpeed = 1000f;
				yMoveSpeed = 0f;
				
				cachedTransform.localScale = new Vector3 (-size, size, 1f);
				
				cachedTransform.localEulerAngles = new Vector3 (0f, 0f, 30f);
				break;
			// Not reached from TrySpawn, which draws 0 to 7; it repeats case 0.
			default:
				position = new Vector3(1500.0f, 650.0f, cachedTransform.localPosition.z);
				moveSpeed = -400f;
				yMoveSpeed = -400f;
				
				cachedTransform.localScale = new Vector3 (size, size, 1f);
				
				cachedTransform.localEulerAngles = new Vector3 (0f, 0f, 0f);
				break;
		}
			
		return position;
	}	
	
	/// <summary>
	/// Jumps straight to the moving state, skipping the respawn and its three-second wait.
	/// </summary>
	public override void Reset()
	{
		stateMachine.ChangeState(Singleton<ATWeaponMoving>.Instance);
	}
	
	public int dir
	{
		get { return m_Dir; }
		set { m_Dir = value; }
	}
		
	public float rotAngle
	{
		get { return m_RotAngle; }
		set { m_RotAngle = value; }
	}
	
	public float rotateSpeed
	{
		get { return m_RotateSpeed; }
		set { m_RotateSpeed = value; }
	}
	
	/// <summary>
	/// Hides the weapon and turns off its collider when the component is disabled; the renderer
	/// comes back on when the idle state is left.
	/// </summary>
	void OnDisable ()
	{
		cachedRenderer.enabled = false;
		cachedCollider.enabled = false;
	}
	
	/// <summary>
	/// Stores the chosen point in spawnPosition as well as returning it, so GetSpawnBounds can use
	/// it later.
	/// </summary>
	public override Vector3 TrySpawn ()
	{
		spawnPosition = GetPosition (Random.Range (0, 8));
		return spawnPosition;
	}
	
	/// <summary>
	/// Boxes the current x and y at z 0. The dagger uses a fixed size; the machete and every other
	/// type use twice the sprite size plus 75 in height, so a sprite size of (100, 50) gives (200,
	/// 175, 0).
	/// </summary>
	public override Bounds GetBounds ()
	{
		var bounds = new Bounds();
		var pos = new Vector3(cachedTransform.position.x, cachedTransform.position.y, 0f);
		switch (obstacleType)
		{
		case ATWeaponType.Dagger:
			bounds = new Bounds (pos, new Vector3 (1200f, 530f, -280f));
			break;
		case ATWeaponType.Machete:
			bounds = new Bounds (pos, new Vector3 (cachedSprite.size.x * 2f, cachedSprite.size.y * 2f + 75f, 0f));
			break;
		default:
			bounds = new Bounds (pos, new Vector3 (cachedSprite.size.x * 2f, cachedSprite.size.y * 2f + 75f, 0f));
			break;
		}
		return bounds;					
	}

	/// <summary>
	/// Uses the same sizes as GetBounds, centred on the last spawnPosition instead of the current
	/// position.
	/// </summary>
	public override Bounds GetSpawnBounds ()
	{
		var bounds = new Bounds();
		var pos = new Vector3(spawnPosition.x, spawnPosition.y, 0f);
		switch (obstacleType)
		{
		case ATWeaponType.Dagger:
			bounds = new Bounds (pos, new Vector3 (1200f, 530f, -280f));
			break;
		case ATWeaponType.Machete:
			bounds = new Bounds (pos, new Vector3 (cachedSprite.size.x * 2f, cachedSprite.size.y * 2f + 75f, 0f));
			break;
		default:
			bounds = new Bounds (pos, new Vector3 (cachedSprite.size.x * 2f, cachedSprite.size.y * 2f + 75f, 0f));
			break;
		}
		return bounds;					
	}
	
	/// <summary>
	/// True only while idle, which includes the three-second wait before the weapon moves.
	/// </summary>
	public override bool Available ()
	{
		return stateMachine.currentState == Singleton<ATWeaponIdle>.Instance;
	}
	
	/// <summary>
	/// Runs the base behaviour first, then enters idle, whose entry starts a respawn.
	/// </summary>
	public override void SetIdle ()
	{
		base.SetIdle ();
		stateMachine.ChangeState(Singleton<ATWeaponIdle>.Instance);
	}
	
	public override void SetShot ()
	{
		stateMachine.ChangeState(Singleton<ATWeaponShot>.Instance);
	}
	
	/// <summary>
	/// Fades only alpha to 0 over duration, keeping the current RGB.
	/// </summary>
	public override void FadeOutOver (float duration)
	{
		cachedSprite.PlayColourAnimation(cachedSprite.color.r, cachedSprite.color.g, cachedSprite.color.b, 0f, duration);
	}	
}
