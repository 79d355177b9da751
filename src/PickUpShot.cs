/*
 * State for a shot pickup: entry disables the collider, stops movement and sets spin values, and
 * restoreObstacle parks it off screen and returns it to PickUpIdle.
 */
using UnityEngine;

public class PickUpShot : State<PickUpController> {
	
	public override void Enter(PickUpController obstacle)
	{
		obstacle.cachedCollider.enabled = false;
		obstacle.speed = 0;
		obstacle.rotateSpeed = 150.0f;
		obstacle.rotAngle = 70.0f;
		obstacle.dir = 1;
	}

	public override void Execute (PickUpController obstacle)
	{	
	}
	
	/// <summary>
	/// Folds euler angles into one angle for y of 0 or 180: y 180 with z 30 gives 150, with z 300
	/// gives 240; any other pose gives 0.
	/// </summary>
	float ActualRotation (Transform transform)
	{
		float actualRot = 0.0f;
		//1st
		if (transform.eulerAngles.z <= 90 && transform.eulerAngles.y == 0)
		{
			actualRot = transform.eulerAngles.z;
		}
		//2nd
		if (transform.eulerAngles.z <= 90 && transform.eulerAngles.y == 180)
		{
			actualRot = 180 - transform.eulerAngles.z;
		}
		//3rd
		if (transform.eulerAngles.z >= 270 && transform.eulerAngles.y == 180)
		{
			actualRot = 360 - transform.eulerAngles.z + 180;
		}
		//4th
		if (transform.eulerAngles.z >= 270 && transform.eulerAngles.y == 0)
		{
			actualRot = transform.eulerAngles.z;
		}

		return actualRot;
    }	
	
	 public void checkVisibility(PickUpController obstacle, float screenWidth, float screenHeight)
    {
		// Restores once the sprite's top drops below minus screenHeight or its right edge passes
		// minus half screenWidth.
		if (obstacle.cachedTransform.position.y + obstacle.cachedSprite.size.y < -screenHeight || obstacle.cachedTransform.position.x + obstacle.cachedSprite.size.x < -screenWidth/2.0f)
			restoreObstacle(obstacle, screenWidth, screenHeight);
	}
	
	public void restoreObstacle(PickUpController obstacle, float screenWidth, float screenHeight)
	{
		obstacle.cachedTransform.rotation = Quaternion.Euler (new Vector3 (0, 0,0));		
		// Rotation is cleared and the pickup is parked just past both limits, so it sits out of
		// view.
		obstacle.cachedTransform.position = new Vector3(-screenWidth/2.0f - obstacle.cachedSprite.size.x, -screenHeight - obstacle.cachedSprite.size.y, obstacle.cachedTransform.position.z);
		obstacle.stateMachine.ChangeState(Singleton<PickUpIdle>.Instance);
    }

	public override void FixedExecute(PickUpController obstacle)
	{
	}

	public override void Exit (PickUpController obstacle)
	{
	}
}
