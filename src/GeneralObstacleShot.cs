/*
 * Shot state for a general obstacle. Entry disables its collider, zeroes speed and sets spin
 * values on the controller. The helpers derive one angle from euler angles and send the obstacle
 * back to GeneralObstacleIdle once it is off screen.
 */
using UnityEngine;

public class GeneralObstacleShot : State<GeneralObstacleController>
{
	public override void Enter(GeneralObstacleController obstacle)
	{
		obstacle.cachedCollider.enabled = false;
		obstacle.speed = 0f;
		obstacle.rotateSpeed = 150f;
		obstacle.rotAngle = 70f;
		obstacle.dir = 1;
	}

	public override void Execute(GeneralObstacleController obstacle)
	{
		
	}

	/// <summary>
	/// Returns z as is when y is 0 and z is at most 90 or at least 270. With y 180 it returns 180
	/// minus z for small z, or 540 minus z for large z; for example, z 30 gives 150 and z 330 gives
	/// 210. Anything else gives 0.
	/// </summary>
	private float ActualRotation(Transform transform)
	{
		float finalRotaiton = 0;
		if(transform.eulerAngles.z <= 90)
		{
			if(transform.eulerAngles.y == 0)
			{
				finalRotaiton = transform.eulerAngles.z;	
			}
		}
		if(transform.eulerAngles.z <= 90)
		{
			if(transform.eulerAngles.y == 180)
			{
				finalRotaiton = 180 - transform.eulerAngles.z;
			}
		}
		
		if(transform.eulerAngles.z >= 270)
		{
			if(transform.eulerAngles.y == 180)
			{
				finalRotaiton = (360 - transform.eulerAngles.z) + 180;
			}
		}
		if(transform.eulerAngles.z >= 270)
		{
			if(transform.eulerAngles.y == 0)
			{
				finalRotaiton = transform.eulerAngles.z;
			}
		}
		return finalRotaiton;
	}

	public void checkVisibility(GeneralObstacleController obstacle, float screenWidth, float screenHeight)
	{
		// The obstacle counts as off screen when its y plus sprite height is below -screenHeight,
		// or its x plus sprite width is left of -screenWidth/2.
		if(obstacle.cachedTransform.position.y + obstacle.cachedSprite.size.y < -screenHeight
		   || obstacle.cachedTransform.position.x + obstacle.cachedSprite.size.x < -screenWidth/2)
		{
			restoreObstacle(obstacle, screenWidth, screenHeight);
			return;
		}
	}

	public void restoreObstacle(GeneralObstacleController obstacle, float screenWidth, float screenHeight)
	{
		obstacle.cachedTransform.rotation = Quaternion.Euler(new Vector3(0f,0f,0f));	
		// Rotation is cleared and the obstacle is parked just past the bottom-left corner before
		// it returns to idle.
		obstacle.cachedTransform.position = new Vector3(-screenWidth/2-obstacle.cachedSprite.size.x, -screenHeight-obstacle.cachedSprite.size.y, obstacle.cachedTransform.position.z);
		obstacle.stateMachine.ChangeState(Singleton<GeneralObstacleIdle>.Instance);
	}
	
	public override void FixedExecute(GeneralObstacleController obstacle)
	{

	}
	
	public override void Exit(GeneralObstacleController obstacle)
	{
	}
}
