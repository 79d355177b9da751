/*
 * Entering disables the collider, zeroes speed and sets rotateSpeed 150, rotAngle 70 and dir 1.
 * checkVisibility calls restoreObstacle once the skull has left the screen below or to the left.
 * restoreObstacle clears the rotation, parks the skull just past the bottom-left corner and
 * returns it to SkullIdle.
 */
using UnityEngine;

public class SkullShot : State<SkullController> {

	public override void Enter( SkullController obstacle )
	{
		obstacle.cachedCollider.enabled=false;
		obstacle.speed=0;
		obstacle.rotateSpeed=150;
		obstacle.rotAngle=70;
		obstacle.dir=1;
	}
	
	public override void Execute( SkullController obstacle )
	{
	}
	
	/// <summary>
	/// Folds euler z and a y of 0 or 180 into one angle. With y 180, a z of 30 gives 150 and a z of
	/// 300 gives 240. Any z between 90 and 270, or any other y, gives 0.
	/// </summary>
	float ActualRotation(Transform transform)
	{
		float angle=0;
		
		if(transform.eulerAngles.z<=90 && transform.eulerAngles.y==0)
			angle=transform.eulerAngles.z;
		
		if(transform.eulerAngles.z<=90 && transform.eulerAngles.y==180)
			angle=180-transform.eulerAngles.z;
		
		if(transform.eulerAngles.z>=270 && transform.eulerAngles.y==180)
			angle=360-transform.eulerAngles.z+180;
		
		if(transform.eulerAngles.z>=270 && transform.eulerAngles.y==0)
			angle=transform.eulerAngles.z;
		return angle;
	}
	
	public void checkVisibility( SkullController obstacle, float screenWidth, float screenHeight )
	{
		// Adding the sprite size makes the test wait until the sprite's extent is past the edge,
		// not just its position.
		if( obstacle.cachedTransform.position.y + obstacle.cachedSprite.size.y < -screenHeight || 
			obstacle.cachedTransform.position.x + obstacle.cachedSprite.size.x < -screenWidth/2 )
		{
			restoreObstacle(obstacle, screenWidth, screenHeight);	
		}
	
			
	}
	
	public void restoreObstacle( SkullController obstacle, float screenWidth, float screenHeight )
	{	
		obstacle.cachedTransform.rotation=Quaternion.Euler( new UnityEngine.Vector3(0,0,0) );
		obstacle.cachedTransform.position = new Vector3(-screenWidth/2 - obstacle.cachedSprite.size.x,
								                   -screenHeight - obstacle.cachedSprite.size.y, obstacle.cachedTransform.position.z );
		
		obstacle.stateMachine.ChangeState( Singleton<SkullIdle>.Instance );
	}
	
	public override void FixedExecute( SkullController obstacle )
	{
	}
	
	public override void Exit( SkullController obstacle ) {
	}
}
