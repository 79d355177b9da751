/// <summary>
/// Hides the skull's sprite, its shadow and, unless ShouldOverlap is true, its collider, then hands
/// over to SkullMoving at once; leaving this state calls TrySpawn to pick a fresh spawn position.
/// </summary>
public class SkullCollected : State<SkullController> {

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
		obstacle.TrySpawn();
	}
}
