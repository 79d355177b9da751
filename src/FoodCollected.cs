/*
 * Collected state for food. Entering it hides the sprite, its shadow and, unless overlap is
 * allowed, the collider, sets scaleSpeed to 0.02 and hands over at once to the moving state.
 * Leaving it shows everything again and calls TrySpawn, discarding the returned position.
 */
using UnityEngine;

public class FoodCollected : State<FoodController>
{
	public override void Enter (FoodController obstacle)
	{					
		obstacle.cachedRenderer.enabled = false;
		obstacle.cachedShadowSprite.enabled = false;
 		if(!obstacle.ShouldOverlap() && obstacle.cachedCollider)
			obstacle.cachedCollider.enabled = false;

		obstacle.scaleSpeed = 0.02f;
		obstacle.stateMachine.ChangeState(Singleton<FoodMoving>.Instance);
	}
	
	public override void Execute (FoodController obstacle)
	{
	}
	
	public override void FixedExecute(FoodController obstacle)
	{
	}
	
	public override void Exit (FoodController obstacle)
	{		
		obstacle.cachedSprite.cachedRenderer.enabled = true;
		obstacle.cachedRenderer.enabled = true;
		obstacle.cachedShadowSprite.enabled = true;
		if(!obstacle.ShouldOverlap() && obstacle.cachedCollider)
			obstacle.cachedCollider.enabled = true;
				
		obstacle.TrySpawn();		
	}	
}
