/*
 * Shot state. Entering it stops the weapon, turns off its collider and sets the spin values read
 * through rotateSpeed, rotAngle and dir. Its per-frame methods are empty. checkVisibility and
 * restoreObstacle are public helpers that send the weapon back to idle once it passes below or
 * left of the screen.
 */
using UnityEngine;

public class ATWeaponShot : State<ATWeaponController>
{
	public override void Enter (ATWeaponController obstacle)
	{
		obstacle.cachedCollider.enabled = false;
		obstacle.speed = 0f;
		obstacle.rotateSpeed = 150f;
		obstacle.rotAngle = 70f;
		obstacle.dir = 1;
	}
	
	public override void Execute (ATWeaponController obstacle)
	{
	}
	
	/// <summary>
	/// Turns the euler angles into one angle. y 0 keeps z; y 180 with z up to 90 gives 180 - z (45
	/// gives 135); y 180 with z from 270 gives 540 - z (300 gives 240). Any other mix, or a y not
	/// exactly 0 or 180, gives 0.
	/// </summary>
	float ActualRotation(Transform transform)
	{		
		var rot = 0f;
		if(transform.eulerAngles.z <= 90)
		{
			if(transform.eulerAngles.y == 0)
			{
				rot = transform.eulerAngles.z;
			}						
		}
		
		if(transform.eulerAngles.z <= 90)
		{
			if(transform.eulerAngles.y == 180)
			{
				rot = 180 - transform.eulerAngles.z;
			}						
		}
		
		if(transform.eulerAngles.z >= 270)
		{
			if(transform.eulerAngles.y == 180)
			{
				rot = 360 - transform.eulerAngles.z + 180;
			}						
		}

		if(transform.eulerAngles.z >= 270)
		{
			if(transform.eulerAngles.y == 0)
			{
				rot = transform.eulerAngles.z;
			}						
		}
				
		return rot;
	}
	
	public void checkVisibility(ATWeaponController obstacle, float screenWidth, float screenHeight)
	{
		// The left limit here is half the width passed in.
		if(obstacle.cachedTransform.position.y + obstacle.cachedSprite.size.y < -screenHeight ||
            obstacle.cachedTransform.position.x + obstacle.cachedSprite.size.x < -screenWidth/2f)
		{
			restoreObstacle(obstacle, screenWidth, screenHeight);
		}
	}	

	public void restoreObstacle(ATWeaponController obstacle, float screenWidth, float screenHeight)
	{
		obstacle.cachedTransform.rotation = Quaternion.Euler (new Vector3(0f, 0f, 0f));
		obstacle.cachedTransform.position = new Vector3(
			-screenWidth/2f - obstacle.cachedSprite.size.x, 
			-screenHeight - obstacle.cachedSprite.size.y, 
			obstacle.cachedTransform.position.z);
		obstacle.stateMachine.ChangeState(Singleton<ATWeaponIdle>.Instance);
	}
	
	public override void FixedExecute(ATWeaponController obstacle)
	{
	}
	
	public override void Exit(ATWeaponController obstacle)
	{
	}	
}
