/// <summary>
/// Enter places the skull at spawnPosition. On each frame, if moveToPlayer is set, the skull takes
/// the player's x and keeps its own y and z.
/// </summary>
public class SkullMoving : SideToSideState<SkullController> {

	public override void Enter( SkullController obstacle )
	{
		obstacle.cachedTransform.localPosition=obstacle.spawnPosition;
	}
	
	public override void Execute( SkullController obstacle )
	{

		if(obstacle.moveToPlayer)
			obstacle.cachedTransform.localPosition=new UnityEngine.Vector3(obstacle.cachedBull.cachedTransform.localPosition.x, 
			                                                               obstacle.cachedTransform.localPosition.y, 
			                                                               obstacle.cachedTransform.localPosition.z);


		// The sprite, collider and shadow show only once the great-grandparent's local z passes
		// 5788. Here the collider is enabled without SkullIdle's ShouldOverlap check.
		if(obstacle.cachedTransform.parent.parent.parent.transform.localPosition.z>5788)
		{
			obstacle.cachedRenderer.enabled=true;
			obstacle.cachedCollider.enabled=true;
			obstacle.cachedShadowSprite.cachedRenderer.enabled=true;
		}
			
	}
	
	public override void FixedExecute( SkullController obstacle )
	{
	}
	
	public override void Exit( SkullController obstacle ) {
		
	}
}
