using UnityEngine;

public class PickUpIdle : State<PickUpController>
{	
	/// <summary>
	/// Hands over to PickUpMoving straight away, then hides the pickup until the moving state
	/// shows it. The collider stays on when the pickup may overlap others.
	/// </summary>
	public override void Enter(PickUpController obstacle)
	{
		obstacle.stateMachine.ChangeState(Singleton<PickUpMoving>.Instance);
		
		obstacle.cachedRenderer.enabled = false;
		
		if (!obstacle.ShouldOverlap() && obstacle.cachedCollider)
			obstacle.cachedCollider.enabled = false;
	}
	
	public override void Execute(PickUpController obstacle)
	{	
	}

	public override void FixedExecute (PickUpController obstacle)
	{
	}
	
	public override void Exit(PickUpController obstacle)
	{
		// Shows the pickup again and draws a new spawn x.
		obstacle.cachedRenderer.enabled = true;
		
		if (!obstacle.ShouldOverlap() && obstacle.cachedCollider)
			obstacle.cachedCollider.enabled = true;
		
		obstacle.TrySpawn();
	}
}
