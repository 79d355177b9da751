/*
 * Places the pickup at its chosen spawn point on entry, then reveals it later.
 */
using UnityEngine;

public class PickUpMoving : SideToSideState<PickUpController>
{
	public override void Enter(PickUpController obstacle)
	{
		obstacle.cachedTransform.localPosition = obstacle.spawnPosition;
	}
	
	public override void Execute(PickUpController obstacle)
	{
		// Renderer and collider turn on once the great-grandparent's local z exceeds 5788.
		if (obstacle.cachedTransform.parent.parent.parent.transform.localPosition.z > 5788f)
		{
			obstacle.cachedRenderer.enabled = true;
			obstacle.cachedCollider.enabled = true;
		}
	}
	
	public override void FixedExecute(PickUpController obstacle)
	{
	}

	public override void Exit(PickUpController obstacle)
	{
	}
}
