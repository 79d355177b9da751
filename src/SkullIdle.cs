/*
 * Entering hides the sprite, the shadow and, unless ShouldOverlap is true, the collider, then
 * switches straight to SkullMoving. Exit turns the same parts back on under the same test and
 * calls TrySpawn for a new random spawn point.
 */
using UnityEngine;

public class SkullIdle : State<SkullController> {

	public override void Enter( SkullController obstacle )
	{
		obstacle.cachedRenderer.enabled=false;
		obstacle.cachedShadowSprite.cachedRenderer.enabled=false;

		if(!obstacle.ShouldOverlap() && obstacle.cachedCollider)
			obstacle.cachedCollider.enabled=false;

		obstacle.stateMachine.ChangeState(Singleton<SkullMoving>.Instance);
	}
	
	public override void Execute( SkullController obstacle )
	{
	}
	
	public override void FixedExecute( SkullController obstacle )
	{
	}
	
	public override void Exit( SkullController obstacle ) {
		obstacle.cachedRenderer.enabled=true;
		obstacle.cachedShadowSprite.cachedRenderer.enabled=true;
	
		if(!obstacle.ShouldOverlap() && obstacle.cachedCollider)
			obstacle.cachedCollider.enabled=true;

		obstacle.TrySpawn();
	}
}
