/*
 * Hidden waiting state for a food item. Entering hides it and starts the respawn coroutine;
 * leaving shows it again and rolls a new item and spawn position.
 */
using UnityEngine;

public class FoodIdle : State<FoodController>
{
	public override void Enter(FoodController obstacle)
	{
		obstacle.cachedRenderer.enabled = false;
		obstacle.cachedShadowSprite.enabled = false;
		// The collider is left alone when ShouldOverlap is true or there is no collider.
		if(!obstacle.ShouldOverlap() && obstacle.cachedCollider)
		{
			obstacle.cachedCollider.enabled = false;
		}
		
		obstacle.Respawn();
	}

	public override void Execute(FoodController obstacle)
	{
	}
	
	public override void FixedExecute(FoodController obstacle)
	{

	}
	
	public override void Exit(FoodController obstacle)
	{
		obstacle.cachedRenderer.enabled = true;	
		obstacle.cachedShadowSprite.enabled = true;	
		if(!obstacle.ShouldOverlap() && obstacle.cachedCollider)
		{
			obstacle.cachedCollider.enabled = true;
			// Re-enabled as a trigger, so contacts are reported without a physical push.
			obstacle.cachedCollider.isTrigger = true;
		}
		obstacle.TrySpawn();
	}
}
