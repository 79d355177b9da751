/*
 * Shot state for a hole. Entry disables its collider, zeroes speed and sets spin values. The
 * helpers compute one angle from euler angles and send the hole to HoleIdle once it is off screen.
 */
using UnityEngine;

public class HoleShot : State<HoleController>
{
	public override void Enter(HoleController obstacle)
	{
		obstacle.cachedCollider.enabled = false;
		obstacle.speed = 0f;
		obstacle.rotateSpeed = 150f;
		obstacle.rotAngle = 70f;
		obstacle.dir = 1;
	}

	public override void Execute(HoleController obstacle)
	{
	}

	/// <summary>
	/// With y 0, any z of at most 90 or at least 270 is returned unchanged. With y 180, z 60 gives
	/// 120 and z 300 gives 240. A z strictly between 90 and 270, or any other y, gives 0.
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

	public void checkVisibility(HoleController obstacle, float screenWidth, float screenHeight)
	{
		// The hole counts as off screen when its y plus sprite height is below -screenHeight, or
		// its x plus sprite width is left of -screenWidth/2.
		if(obstacle.cachedTransform.position.y + obstacle.cachedSprite.size.y < -screenHeight
		   || obstacle.cachedTransform.position.x + obstacle.cachedSprite.size.x < -screenWidth/2)
		{
			restoreObstacle(obstacle, screenWidth, screenHeight);
			return;
		}
	}

	public void restoreObstacle(HoleController obstacle, float screenWidth, float screenHeight)
	{
		obstacle.cachedTransform.rotation = Quaternion.Euler(new Vector3(0f,0f,0f));	
		// Rotation is reset and the hole is parked past the bottom-left corner before HoleIdle
		// hides it.
		obstacle.cachedTransform.position = new Vector3(-screenWidth/2-obstacle.cachedSprite.size.x, -screenHeight-obstacle.cachedSprite.size.y, obstacle.cachedTransform.position.z);
		obstacle.stateMachine.ChangeState(Singleton<HoleIdle>.Instance);
	}
	
	public override void FixedExecute(HoleController obstacle)
	{

	}
	
	public override void Exit(HoleController obstacle)
	{
	}
}
