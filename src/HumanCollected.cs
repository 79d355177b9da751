/*
 * Collecting a human hides it, disables its collider unless ShouldOverlap is true, and switches to
 * HumanMoving. Leaving this state calls TrySpawn for a fresh spawn position.
 */
using UnityEngine;

public class HumanCollected : State<HumanController>
{

	public override void Enter(HumanController obstacle)
	{
		obstacle.cachedRenderer.enabled = false;
		if(!obstacle.ShouldOverlap() && obstacle.cachedCollider)
		{
			obstacle.cachedCollider.enabled = false;
		}
		obstacle.stateMachine.ChangeState(Singleton<HumanMoving>.Instance);
	}

	public override void Execute(HumanController obstacle)
	{
	}
	
	public override void FixedExecute(HumanController obstacle)
	{

	}
	
	public override void Exit(HumanController obstacle)
	{
		obstacle.TrySpawn();
	}
}
