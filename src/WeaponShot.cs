/*
 * Shot state for a weapon: entering disables its collider, stops it and sets the spin settings on
 * the controller. checkVisibility calls restoreObstacle once the weapon passes below the bottom
 * edge or left past half the given width. restoreObstacle zeroes the rotation, parks the weapon
 * just past the bottom-left corner and switches to WeaponIdle to respawn.
 */
using UnityEngine;

public class WeaponShot : State<WeaponController>
{
	public override void Enter(WeaponController obstacle)
	{
		obstacle.cachedCollider.enabled = false;
	    obstacle.speed = 0f;
	    obstacle.rotateSpeed = 150f;
	    obstacle.rotAngle = 70f;
	    obstacle.dir = 1;
	}

    public override void Execute(WeaponController obstacle)
    {
    }

    /// <summary>
    /// Maps Euler angles to one angle. With y at 0, z up to 90 or from 270 is returned as is. With
    /// y at 180, z up to 90 gives 180 minus z (30 gives 150), and z from 270 gives 540 minus z (300
    /// gives 240). Other cases return 0.
    /// </summary>
    private float ActualRotation(Transform transform)
    {
	    float rotAngle = 0;
	    // 90 to 0
	    if (transform.eulerAngles.z <= 90f)
	    {
	        if (transform.eulerAngles.y == 0)
	        {
	            rotAngle = transform.eulerAngles.z;
	        }
	    }

        if (transform.eulerAngles.z <= 90f)
        {
            if (transform.eulerAngles.y == 180f)
            {
                rotAngle = 180 - transform.eulerAngles.z;
            }
        }

        if (transform.eulerAngles.z >= 270f)
        {
            if (transform.eulerAngles.y == 180f)
            {
                rotAngle = 360 - transform.eulerAngles.z + 180;
            }
        }

        if (transform.eulerAngles.z >= 270f)
        {
            if (transform.eulerAngles.y == 0)
            {
                rotAngle = transform.eulerAngles.z;
            }
        }

	    return rotAngle;
	}

	public void checkVisibility(WeaponController obstacle, float screenWidth, float screenHeight)
	{
		if (obstacle.cachedTransform.position.y + obstacle.cachedSprite.size.y < -screenHeight || obstacle.cachedTransform.position.x + obstacle.cachedSprite.size.x < -(screenWidth/2f)) 
		{
			restoreObstacle(obstacle, screenWidth, screenHeight);
		}
	}

	public void restoreObstacle(WeaponController obstacle, float screenWidth, float screenHeight)
	{
		obstacle.cachedTransform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
		// Offsetting by the sprite size puts the weapon fully outside the view.
		obstacle.cachedTransform.position = new Vector3(-screenWidth/2f-obstacle.cachedSprite.size.x, -screenHeight-obstacle.cachedSprite.size.y, obstacle.cachedTransform.position.z);
		obstacle.stateMachine.ChangeState(Singleton<WeaponIdle>.Instance);
	}

    public override void FixedExecute(WeaponController obstacle)
    {
    }

    public override void Exit(WeaponController obstacle)
    {
    }
}
