/*
 * Shot state for a food item. Entry disables its collider, zeroes speed and seeds spin values. The
 * helpers turn euler angles into one angle and send the item back to FoodIdle once it is off
 * screen.
 */
using UnityEngine;

public class FoodShot : State<FoodController>
{
	public override void Enter(FoodController obstacle)
	{
		obstacle.cachedCollider.enabled = false;
		obstacle.speed = 0f;
		obstacle.rotateSpeed = 150f;
		obstacle.rotAngle = 70f;
		obstacle.dir = 1;
	}

	public override void Execute(FoodController obstacle)
	{
		
	}

	/// <summary>
	/// Combines the z and y euler angles into one angle. With y 0 and z 45 it gives 45; y 180 and z
	/// 45 gives 135; y 180 and z 300 gives 240; y 0 and z 300 gives 300. A z strictly between 90
	/// and 270, or a y other than 0 or 180, gives 0.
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

	public void checkVisibility(FoodController obstacle, float screenWidth, float screenHeight)
	{
		// The item counts as off screen when its y plus sprite height is below -screenHeight, or
		// its x plus sprite width is left of -screenWidth/2.
		if(obstacle.cachedTransform.position.y + obstacle.cachedSprite.size.y < -screenHeight
		   || obstacle.cachedTransform.position.x + obstacle.cachedSprite.size.x < -screenWidth/2)
		{
			restoreObstacle(obstacle, screenWidth, screenHeight);
			return;
		}
	}

	public void restoreObstacle(FoodController obstacle, float screenWidth, float screenHeight)
	{
		obstacle.cachedTransform.rotation = Quaternion.Euler(new Vector3(0f,0f,0f));	
		// Rotation is cleared and the item is parked just past the bottom-left corner. It then
		// enters FoodIdle, whose Enter hides it and starts Respawn.
		obstacle.cachedTransform.position = new Vector3(-screenWidth/2-obstacle.cachedSprite.size.x, -screenHeight-obstacle.cachedSprite.size.y, obstacle.cachedTransform.position.z);
		obstacle.stateMachine.ChangeState(Singleton<FoodIdle>.Instance);
	}
	
	public override void FixedExecute(FoodController obstacle)
	{

	}
	
	public override void Exit(FoodController obstacle)
	{
	}
}
