/*
 * Controls a hole that spawns high on the left or the right and moves through the HoleIdle,
 * HoleMoving, HoleShot and HoleCollected states. TrySpawn chooses the side through GetPosition,
 * which also sets the speeds and mirrors the scale. Respawn places the hole and waits before
 * switching it to moving.
 */
using UnityEngine;
using System.Collections;

public class HoleController : BaseEntity<HoleController>
{
	private float m_RotateSpeed;
	private float m_RotAngle;
	private int m_Dir;
	
	/// <summary>
	/// Used as the uniform scale; GetPosition negates the x scale for the left side.
	/// </summary>
	public float size;
	public float moveSpeed = 400;
	public float yMoveSpeed = 400;
	public float rotaterSpeed = 20;
	public bool oscillating = true;
	public ParticleEmitter emitter;
	
	private void Awake()
	{
		Setup(this);
	}
	
	public void Respawn()
	{
		StartCoroutine(coRespawn());	
	}
	
	IEnumerator coRespawn()
	{
		// The hole is placed first, then held for a random 5 to 15 seconds before moving.
		cachedTransform.position = TrySpawn();
		yield return new WaitForSeconds(Random.Range (5f,15f));
		stateMachine.ChangeState(Singleton<HoleMoving>.Instance);
	}
	
	/// <summary>
	/// Index 0 and any unlisted value give x 1500, moveSpeed -400 and an unmirrored scale. Index 1
	/// gives x -1500, moveSpeed 400 and an x scale of -size. All cases use y 650 and yMoveSpeed
	/// -400, and keep the current local z.
	/// </summary>
	Vector3 GetPosition(int i)
	{
		Vector3 v = Vector3.zero;
		switch(i)
		{
			case 0:
				v = new Vector3(1500f, 650 ,cachedTransform.localPosition.z);
				moveSpeed = -400;
				yMoveSpeed = -400;
				cachedTransform.localScale = new Vector3(size, size, 1f);
				break;
			
			case 1:
				v = new Vector3(-1500f, 650 , cachedTransform.localPosition.z);
				moveSpeed = 400;
				yMoveSpeed = -400;
				cachedTransform.localScale = new Vector3(-size, size, 1f);
				break;
			
			default:
				v = new Vector3(1500f, 650, cachedTransform.localPosition.z);
				moveSpeed = -400;
				yMoveSpeed = -400;
				cachedTransform.localScale = new Vector3(size, size, 1f);
				break;
		}
		return v;
	}
	
	public override void Reset ()
	{
		stateMachine.ChangeState(Singleton<HoleMoving>.Instance);
	}
	
	public override Vector3 TrySpawn ()
	{
		// The int overload excludes 2, so this picks 0 or 1.
		spawnPosition = GetPosition(Random.Range(0,2));
		return spawnPosition;
	}
	
	public override bool Available ()
	{
		// Only the HoleIdle state counts as available.
		return (stateMachine.currentState == Singleton<HoleIdle>.Instance);
	}
	
	public override void SetIdle ()
	{
		base.SetIdle ();
		stateMachine.ChangeState(Singleton<HoleIdle>.Instance);
	}
	
	public override void SetShot ()
	{
		stateMachine.ChangeState(Singleton<HoleShot>.Instance);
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
