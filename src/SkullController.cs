/*
 * Drives a collectible skull through singleton states, SkullIdle, SkullMoving, SkullShot and
 * SkullCollected, all switched through stateMachine. Collected plays a short upward hop, fires two
 * particle effects, restores the height, moves to SkullCollected and adds 10 points to
 * cachedBull's score. TrySpawn picks the next spawn point. GetBounds and GetSpawnBounds return
 * same-sized boxes around the current and spawn positions.
 */
using System.Collections;
using UnityEngine;


public class SkullController : BaseEntity<SkullController> {
	
	public ParticleEmitter emitter;
	public ParticleEmitter effect1;
	public ParticleEmitter effect2;
	
	public bool moveToPlayer;

	public float moveSpeed=400;
	public float yMoveSpeed=400;

	public float rotaterSpeed=20;
	public bool oscillating=true;

	float m_RotateSpeed;
	float m_RotAngle;
	int m_Dir;

	public int dir
	{
		get{ return m_Dir;}
		set{ m_Dir=value;}
	}

	public float rotAngle
	{
		get{ return m_RotAngle;}
		set{ m_RotAngle=value;}
	}

	public float rotateSpeed 
	{
		get{ return m_RotateSpeed;}
		set{ m_RotateSpeed=value;}
	}

	void Awake()
	{
		Setup(this);
	}

	public void Collected()
	{
		StartCoroutine( coAnimatedStomping() );
	}

	/// <summary>
	/// t is clamped so the last step uses a fraction of exactly 1. Start and target are re-read
	/// from the current y every frame, so each step eases from wherever the previous frame left the
	/// skull.
	/// </summary>
	IEnumerator coAnimatedStomping() 
	{
		float t = 0f;
		float duration = 0.25f;
		float originalYPos= cachedTransform.localPosition.y;
		while (t < duration)
		{
			t += Time.deltaTime;
			
			if(t >= duration) t = duration;
			
			float val = tk2dEasing.Ease(cachedTransform.localPosition.y,cachedTransform.localPosition.y+50,t / duration);
			cachedTransform.localPosition = new Vector3(cachedTransform.localPosition.x, val, cachedTransform.localPosition.z);
			
			yield return 0;
		}

		// For the burst only, the effects sit at height 500 with a z of ten times the
		// grandparent's local z. They go back to 250 after emitting.
		effect1.transform.localPosition=new Vector3(0,500,cachedTransform.parent.parent.localPosition.z*10);
		effect2.transform.localPosition=new Vector3(0,500,cachedTransform.parent.parent.localPosition.z*10);
		effect1.Emit();
		effect2.Emit();

		cachedTransform.localPosition = new Vector3(cachedTransform.localPosition.x, originalYPos, cachedTransform.localPosition.z);
		effect1.transform.localPosition=new Vector3(0,250,0);
		effect2.transform.localPosition=new Vector3(0,250,0);
		
		stateMachine.ChangeState( Singleton<SkullCollected>.Instance );
		cachedBull.AddPointsToScore(10);
	}

	public override void Reset()
	{
		// Keeps the current x but uses the same height of 100 as TrySpawn, so SkullMoving.Enter
		// places the skull there.
		spawnPosition=new Vector3(cachedTransform.localPosition.x,100,0);
		stateMachine.ChangeState( Singleton<SkullMoving>.Instance );
	}

	public override Vector3 TrySpawn () 
	{

		// x is uniform in -500 to 500, while y is always 100 and z is 0.
		float randX=Random.Range(-500f,500f);
		
		spawnPosition=new Vector3( randX, 100, 0 );
		return spawnPosition;
	}
	
	public override Bounds GetBounds()
	{	
		Bounds bounds;
		
		Vector3 position = new Vector3( cachedTransform.position.x, cachedTransform.position.y, 0.0f );
		
		// The box is twice the sprite size plus 75 in height and flat in z, so a 40 by 30 sprite
		// gives 80 by 135.
		bounds = new Bounds( position, new Vector3( cachedSprite.size.x*2, (cachedSprite.size.y*2)+75, 0.0f) );
		
		return bounds;
	}
	
	
	public override Bounds GetSpawnBounds()
	{	
		Bounds bounds;
		
		Vector3 position = new Vector3( spawnPosition.x, spawnPosition.y, 0.0f );
		
		bounds = new Bounds( position, new Vector3( cachedSprite.size.x*2, (cachedSprite.size.y*2)+75, 0.0f) );
		
		return bounds;
	}
	
	public override bool Available()
	{
		return stateMachine.currentState == Singleton<SkullIdle>.Instance;
	}

	public override void SetIdle()
	{
		base.SetIdle();
		stateMachine.ChangeState(Singleton<SkullIdle>.Instance);
	}	

	public override void SetShot()
	{
		stateMachine.ChangeState( Singleton<SkullShot>.Instance );
	}

	public override void FadeOutOver( float duration)
	{
		cachedSprite.PlayColourAnimation(cachedSprite.color.r, 
											cachedSprite.color.g, 
											cachedSprite.color.b, 0, duration);
	}

}
