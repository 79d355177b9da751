/*
 * Pickup entity driven by singleton states: Reset and the idle state lead into PickUpMoving, which
 * places it at spawnPosition, and SetShot hands it to PickUpShot. TrySpawn only picks a new spawn
 * point; PickUpMoving's Enter is what moves the pickup there.
 */
using UnityEngine;

public class PickUpController : BaseEntity<PickUpController>
{
	public float moveSpeed = 400.0f;
	public float yMoveSpeed = 400.0f;
	public float rotaterSpeed = 20.0f;
	
	private float m_RotateSpeed;
	public bool oscillating = true;
    
	private float m_RotAngle;
    private int m_Dir;
	
	public ParticleEmitter emitter;
	public ParticleEmitter effect1;
	public ParticleEmitter effect2;
	
	public PickupType pickUpType;
	
    private void Awake()
    {
        Setup (this);
    }

	public override void Reset()
    {
        spawnPosition = new Vector3 (1260, 0, 0);
        stateMachine.ChangeState(Singleton<PickUpMoving>.Instance);
    }
	
	public override Vector3 TrySpawn()
    {	
        // Spawn x is drawn anywhere from 930 to 1600; y and z stay 0.
        float spawnX = UnityEngine.Random.Range (930f, 1600f);
        spawnPosition = new Vector3 (spawnX, 0, 0);
        return spawnPosition;
	}

    public void PickUpCollected(string name)
    {
    }
   
    /// <summary>
    /// Box centred on the pickup, twice the sprite's size with 75 extra height; a 40 by 30 sprite
    /// gives an 80 by 135 box.
    /// </summary>
    public override Bounds GetBounds()
    {
        Bounds bounds;
        Vector3 boundsPosition = new Vector3(cachedTransform.position.x, cachedTransform.position.y, 0);
		bounds = new Bounds(boundsPosition, new Vector3(cachedSprite.size.x * 2.0f, cachedSprite.size.y * 2.0f + 75, 0));
        return bounds;
    }
	
	/// <summary>
	/// Same box as GetBounds, centred on the pending spawn point instead of the current position.
	/// </summary>
	public override Bounds GetSpawnBounds()
    {
        Bounds bounds;
		Vector3 boundsPosition = new Vector3(spawnPosition.x, spawnPosition.y, 0);
		bounds = new Bounds(boundsPosition, new Vector3(cachedSprite.size.x * 2.0f, cachedSprite.size.y * 2.0f + 75, 0));
        return bounds;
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
	
	public override bool Available ()
	{
		return stateMachine.currentState == Singleton<PickUpIdle>.Instance;
	}
	
	public override void SetIdle ()
	{
		base.SetIdle();
		stateMachine.ChangeState(Singleton<PickUpIdle>.Instance);
	}
	
	public override void SetShot ()
	{
		stateMachine.ChangeState(Singleton<PickUpShot>.Instance);
	}
	
	/// <summary>
	/// Keeps the sprite's colour and animates only its alpha to zero over duration.
	/// </summary>
	public override void FadeOutOver(float duration)
	{
		cachedSprite.PlayColourAnimation(cachedSprite.color.r, cachedSprite.color.g, cachedSprite.color.b, 0.0f, duration);
	}
}
