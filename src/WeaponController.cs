/*
 * Drives one falling weapon hazard through the states held in its state machine. Entering
 * WeaponIdle hides the object and starts coRespawn. coRespawn picks a weapon look and collider,
 * places the object to one side at (±1500, 650) and waits a random 5 to 15 seconds. For the last 3
 * seconds it aims the WeaponPointer at the object, then switches to WeaponMoving. WeaponMoving
 * clears the pointer, moves and spins the object each frame, and returns it to WeaponIdle once it
 * leaves the screen vertically, counting it as avoided. SetShot hands it to WeaponShot instead.
 */
using UnityEngine;
using System.Collections;

public class WeaponController : BaseEntity<WeaponController> {

    public WeaponPointer weaponPointer;
    public WeaponType obstacleType;

	/// <summary>
	/// Scale factor chosen per weapon in GetNewWeapon and applied by GetPosition. Its sign also
	/// flips the sprite: the knife uses -0.5, so a right spawn gets scale (-0.5, -0.5, 1).
	/// </summary>
	public float size;
	/// <summary>
	/// Horizontal and vertical velocities in units per second, before WeaponMoving's multiplier;
	/// GetPosition overwrites both on every spawn.
	/// </summary>
	public float moveSpeed = 400f;
	public float yMoveSpeed = 400f;
	/// <summary>
	/// Degrees added to the z angle on each WeaponMoving update, not scaled by frame time.
	/// </summary>
	public float  rotaterSpeed = 20f;
	/// <summary>
	/// Backing fields for the rotation settings that WeaponShot.Enter writes through the properties
	/// at the end of the class.
	/// </summary>
	private float m_RotateSpeed;
	private float m_RotAngle;
	private int m_Dir;

	public enum WeaponType { Invalid, Spear, Dagger, Machete, StabbyMan};
    public bool oscillating = true;
	/// <summary>
	/// While true, WeaponMoving sends the object back to idle only through the top edge and does
	/// not count it as avoided.
	/// </summary>
	public bool stabbyHit = false;
	public bool isStabby = false;
	public ParticleEmitter emitter;
    public bool isTutorial = false;
    /// <summary>
    /// Avoided count during tutorial play, kept here instead of in the GameManager stats.
    /// </summary>
    public int weaponAvoidedTutorial = 0;

    void Awake()
    {
            Setup(this);
    }

	public void Respawn()
	{
		// Cleared before the coroutine starts, so the next run uses the normal exit checks in
		// WeaponMoving.
		stabbyHit = false;
		StartCoroutine(coRespawn());
	}

	/// <summary>
	/// Applies sprite, object name, collider box and size for the given choice and returns its
	/// type. isStabby is reset first, so only case 4 leaves it true; any unlisted value returns
	/// Invalid and changes nothing else.
	/// </summary>
	WeaponType GetNewWeapon(int i)
	{
		WeaponType weaponType = WeaponType.Invalid;
        isStabby = false;
		switch(i)
		{
		    case 1:
				weaponType = WeaponType.Dagger;
				cachedSprite.spriteId = cachedSprite.GetSpriteIdByName("BH-Knife");
				cachedTransform.name = "Knife";
                cachedSprite.boxCollider.center = new Vector3(-100, -85, -0.0005f);
                cachedSprite.boxCollider.size = new Vector3(430f, 180f, 0.001f);
				size = -0.5f;
				break;
			case 2:
				weaponType = WeaponType.Machete;
				cachedSprite.spriteId = cachedSprite.GetSpriteIdByName("BH-Meat-kleaver");
				cachedTransform.name = "Meat Kleaver";
			    cachedSprite.boxCollider.center = new Vector3(-53, -66, -0.0005f);
                cachedSprite.boxCollider.size = new Vector3(380, 345, 0.001f);
				size = 0.5f;
				break;
			case 3:
				weaponType = WeaponType.Spear;
				cachedSprite.spriteId = cachedSprite.GetSpriteIdByName("BH-Spear");
				cachedTransform.name = "Spear";
				cachedTransform.localEulerAngles = new Vector3(0, 0, 0);
                cachedSprite.boxCollider.center = new Vector3(-300f, -195, -0.0005f);
                cachedSprite.boxCollider.size = new Vector3(300f, 160f, 0.001f);
				size = 0.7f;
				break;
			case 4:
				weaponType = WeaponType.StabbyMan;
				cachedSprite.spriteId = cachedSprite.GetSpriteIdByName("Character-2-f1");
				// The name "Spear" makes WeaponMoving skip the spin, so this figure stays at the
				// zero angle set next.
				cachedTransform.name = "Spear";
				cachedTransform.localEulerAngles = new Vector3(0, 0, 0);
                cachedSprite.boxCollider.center = new Vector3(0, 0, -0.0005f);
                cachedSprite.boxCollider.size = new Vector3(295, 450f, 0.001f);
			    isStabby = true;
				size = 0.7f;
				break;
			case 5:
				weaponType = WeaponType.Spear;
				cachedSprite.spriteId = cachedSprite.GetSpriteIdByName("BH-Spear");
				cachedTransform.name = "Spear";
				cachedTransform.localEulerAngles = new Vector3(0, 0, 0);
                cachedSprite.boxCollider.center = new Vector3(-300f, -195, -0.0005f);
                cachedSprite.boxCollider.size = new Vector3(300f, 160f, 0.001f);
				size = 0.7f;
				break;
		}
		return weaponType;
	}

	IEnumerator coRespawn()
	{
		// Must run before TrySpawn, because GetPosition reads the size set here.
		obstacleType = GetNewWeapon(Random.Range(1, 5));
        cachedTransform.position = TrySpawn();

		float t = 0f;
		// Duration runs from 5 to 15 seconds, so the 3-second warning window always fits; for
		// example, 8.2 sets the pointer once t reaches 5.2.
		float duration = Random.Range(5f, 15f);
		bool canTarget = true;
		while(t < duration)
		{
			t += Time.deltaTime;
			// Clamping lets the last pass see t equal to duration, so the warning check still
			// holds on that frame.
			if(t >= duration) t = duration;
		    if (cachedBull)
            {
                // While the bull is paused the countdown halts; only the deltaTime already added
                // for this frame counts.
                while (cachedBull.paused)
                {
                    yield return 0;
                }
		    }
            // canTarget makes this block run once, setting the pointer and playing the appear
            // sound; WeaponMoving clears the target on its first update.
            if (canTarget && t >= duration - 3f)
		    {
                weaponPointer.target = cachedTransform;
			    if (SoundManager.Current)
                    SoundManager.Current.PlaySound(SoundManager.Current.cachedSoundBox.GetSoundForKey("weapon-appear"));
                canTarget = false;
			}

			yield return 0;
		}

	    // call scary sound
        if (isStabby) {
	        if (SoundManager.Current)
                SoundManager.Current.PlaySound(SoundManager.Current.cachedSoundBox.GetSoundForKey("StabbyManScream"), 0.4f);
        }

        // The object becomes visible when WeaponIdle exits here.
        stateMachine.ChangeState(Singleton<WeaponMoving>.Instance);
	}

    /// <summary>
    /// Returns a start point and sets velocities toward the opposite side and downward, mirroring
    /// the sprite for the left side. For example, i = 1 with a spear gives (-1500, 650), speeds
    /// (400, -400) and scale (-0.7, 0.7, 1). Any other index behaves like 0.
    /// </summary>
    Vector3 GetPosition(int i)
    {
		Vector3 pos = Vector3.zero;
        switch(i)
        {
        case 0: //spawn right
			pos = new Vector3(1500f, 650f, cachedTransform.localPosition.z);
			moveSpeed = -400f;
			yMoveSpeed = -400;
			cachedTransform.localScale = new Vector3(size,size, 1);
			break;
        case 1: //spawn left
			pos = new Vector3(-1500f, 650f, cachedTransform.localPosition.z);
			moveSpeed = 400f;
			yMoveSpeed = -400;
			cachedTransform.localScale = new Vector3(-size,size,1);
            break;
        default:
			pos = new Vector3(1500f, 650, cachedTransform.localPosition.z);
			moveSpeed = -400f;
			yMoveSpeed = -400f;
			cachedTransform.localScale = new Vector3(size, size, 1);
            break;
        }
        return pos;
    }

    public override void Reset()
    {
        stateMachine.ChangeState(Singleton<WeaponMoving>.Instance);
    }

	/// <summary>
	/// Stores the point in spawnPosition, which GetSpawnBounds centers on.
	/// </summary>
	public override Vector3 TrySpawn()
	{
		spawnPosition = GetPosition(Random.Range(0, 2));
		return spawnPosition;
	}

	/// <summary>
	/// Box at the current position with z zeroed; the dagger uses a fixed size, and other weapons
	/// use twice the sprite size plus 75 in height.
	/// </summary>
	public override Bounds GetBounds()
	{
		Bounds bound;

		switch(obstacleType)
		{
		case WeaponType.Dagger:
			bound = new Bounds(new Vector3(cachedTransform.position.x,cachedTransform.position.y, 0), new Vector3(1200f, 530f, -280f));
			break;
		default:
			bound = new Bounds(new Vector3(cachedTransform.position.x,cachedTransform.position.y, 0), new Vector3(cachedSprite.size.x*2, cachedSprite.size.y*2+75, 0));
			break;
		}
		return bound;
	}

	/// <summary>
	/// Same sizes as GetBounds, but centered on the last spawn point.
	/// </summary>
	public override Bounds GetSpawnBounds()
	{
		Bounds bound;
		
		switch(obstacleType)
		{
		case WeaponType.Dagger:
			bound = new Bounds(new Vector3(spawnPosition.x, spawnPosition.y, 0), new Vector3(1200f, 530f, -280f));
			break;
		default:
			bound = new Bounds(new Vector3(spawnPosition.x, spawnPosition.y, 0), new Vector3(cachedSprite.size.x*2, cachedSprite.size.y*2+75, 0));
			break;
		}
		return bound;
	}

	/// <summary>
	/// Ready only while idle, which includes the respawn wait.
	/// </summary>
	public override bool Available()
	{
		return (stateMachine.currentState == Singleton<WeaponIdle>.Instance);    
	}

    public override void SetIdle()
    {
        base.SetIdle();
        stateMachine.ChangeState(Singleton<WeaponIdle>.Instance);
    }

	public override void SetShot()
	{
		stateMachine.ChangeState(Singleton<WeaponShot>.Instance);
	}

	/// <summary>
	/// Keeps the current RGB and animates alpha to 0 over duration.
	/// </summary>
	public override void FadeOutOver(float duration)
	{
		cachedSprite.PlayColourAnimation(cachedSprite.color.r, cachedSprite.color.g, cachedSprite.color.b, 0f, duration);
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
}

/// <summary>
/// Hidden waiting state: entering hides the object and starts a respawn, and leaving shows it
/// again.
/// </summary>
public class WeaponIdle : State<WeaponController>
{
    public override void Enter(WeaponController obstacle)
    {
        obstacle.cachedRenderer.enabled = false;
        // The collider is toggled only when ShouldOverlap is false and a collider exists.
        if (!obstacle.ShouldOverlap() && obstacle.cachedCollider)
        {
            obstacle.cachedCollider.enabled = false;
        }

        obstacle.Respawn();
    }

    public override void Execute(WeaponController obstacle)
    {
    }

    public override void FixedExecute(WeaponController obstacle)
    {
    }

    public override void Exit(WeaponController obstacle)
    {
        obstacle.cachedRenderer.enabled = true;
        if (!obstacle.ShouldOverlap() && obstacle.cachedCollider)
        {
            obstacle.cachedCollider.enabled = true;
        }
    }
}

public class WeaponMoving : OscillatingState<WeaponController>
{
    public override void Enter(WeaponController obstacle)
    {
    }

    public override void Execute(WeaponController obstacle)
    {
        // Clearing the target on every update hides the pointer as soon as the weapon starts
        // moving.
        obstacle.weaponPointer.target = null;
        // The exit bound is the orthographic half-height plus a 300-unit margin.
        float screenHeight = obstacle.cachedMainCam.orthographicSize + 300f;
		if(obstacle.isStabby)
		{
			// StabbyMan moves at four times the set speeds and the others at twice; a speed of
			// -400 gives -1600 or -800 units per second.
			obstacle.cachedTransform.position += new Vector3(obstacle.moveSpeed*Time.deltaTime*4, obstacle.yMoveSpeed*Time.deltaTime*4, 0);
		}else{
			obstacle.cachedTransform.position += new Vector3(obstacle.moveSpeed*Time.deltaTime*2, obstacle.yMoveSpeed*Time.deltaTime*2, 0);
		}

		if(obstacle.cachedTransform.name != "Spear")
		{
			obstacle.cachedTransform.localEulerAngles += new Vector3(0, 0, obstacle.rotaterSpeed);
		}
		
		if(obstacle.stabbyHit == false)
		{
			if (obstacle.cachedTransform.position.y + obstacle.cachedSprite.size.y < -screenHeight)
			{
                if (!obstacle.isTutorial) {
                    GameManager.Current.WEAPONS_AVOIDED += 1;
                    GameManager.Current.IncreaseStat("WEAPONS_AVOIDED", GameManager.Current.WEAPONS_AVOIDED);
                    // The achievement check receives the value read from PlayerPrefs under the
                    // stat key, not the in-memory counter.
                    GameManager.Current.CheckAchievements(AchievementType.Weapon, PlayerPrefs.GetInt("WEAPONS_AVOIDED"));
                } else {
                    obstacle.weaponAvoidedTutorial++;
                }
				obstacle.stateMachine.ChangeState(Singleton<WeaponIdle>.Instance);
			}
			else if (obstacle.cachedTransform.position.y + obstacle.cachedSprite.size.y > screenHeight)
			{
                if (!obstacle.isTutorial) {
				    GameManager.Current.WEAPONS_AVOIDED += 1;
				    GameManager.Current.IncreaseStat("WEAPONS_AVOIDED", GameManager.Current.WEAPONS_AVOIDED);
				    GameManager.Current.CheckAchievements(AchievementType.Weapon, PlayerPrefs.GetInt("WEAPONS_AVOIDED"));
				} else {
				    obstacle.weaponAvoidedTutorial++;
				}
				obstacle.stateMachine.ChangeState(Singleton<WeaponIdle>.Instance);
			}
		}
		//Stabby has hit bull
		else{
			// After a hit, only the top edge ends the run, and nothing is counted.
			if (obstacle.cachedTransform.position.y + obstacle.cachedSprite.size.y > screenHeight)
			{
				obstacle.stateMachine.ChangeState(Singleton<WeaponIdle>.Instance);
			}
		}
    }

    public override void FixedExecute(WeaponController obstacle)
    {
    }

    public override void Exit(WeaponController obstacle)
    {
    }
}
