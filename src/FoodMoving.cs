/*
 * Places a food item at its spawn position. Each frame it can keep the item's x lined up with the
 * bull, and it reveals the item once the grandparent transform has moved far enough along z.
 */
using UnityEngine;

public class FoodMoving : State<FoodController>
{
	public override void Enter(FoodController obstacle)
	{
		obstacle.cachedTransform.localPosition = obstacle.spawnPosition;
	}

	public override void Execute(FoodController obstacle)
	{
		if(obstacle.moveToPlayer)
		{
			// Crates use four times the bull's x plus 20; other items use half of it. For example,
			// a bull x of 10 gives a crate x of 60 and any other item an x of 5.
			if(obstacle.obstacleType == FoodController.FoodType.Crate)
				obstacle.cachedTransform.localPosition = new Vector3(obstacle.cachedBull.cachedTransform.localPosition.x * 4 + 20, obstacle.cachedTransform.localPosition.y, obstacle.cachedTransform.localPosition.z);
			else
				obstacle.cachedTransform.localPosition = new Vector3(obstacle.cachedBull.cachedTransform.localPosition.x / 2f, obstacle.cachedTransform.localPosition.y, obstacle.cachedTransform.localPosition.z);
		}
		
		
		// Beyond z 5788, the renderer, collider and shadow renderer are enabled again on every
		// frame.
		if(obstacle.cachedTransform.parent.parent.localPosition.z > 5788f)
		{
			obstacle.cachedRenderer.enabled = true;
			obstacle.cachedCollider.enabled = true;
			obstacle.cachedShadowSprite.cachedRenderer.enabled = true;
		}
	}

	public override void FixedExecute(FoodController obstacle)
	{
	}
	
	public override void Exit(FoodController obstacle)
	{
	}
}
