/*
 * Pass-through state for a general obstacle. Entering hides it and switches it to moving; leaving
 * shows it and stores a new spawnPosition for GeneralObstacleMoving.Enter.
 */
using UnityEngine;

public class GeneralObstacleIdle : State<GeneralObstacleController>
{

	public override void Enter(GeneralObstacleController obstacle)
	{
		obstacle.cachedRenderer.enabled = false;
		// The collider is only touched when ShouldOverlap is false and a collider exists.
		if(!obstacle.ShouldOverlap() && obstacle.cachedCollider)
		{
			obstacle.cachedCollider.enabled = false;
		}
		obstacle.stateMachine.ChangeState(Singleton<GeneralObstacleMoving>.Instance);
	}

	public override void Execute(GeneralObstacleController obstacle)
	{
	}
	
	public override void FixedExecute(GeneralObstacleController obstacle)
	{
	}
	
	public override void Exit(GeneralObstacleController obstacle)
	{
		obstacle.cachedRenderer.enabled = true;
		if(!obstacle.ShouldOverlap() && obstacle.cachedCollider)
		{
			obstacle.cachedCollider.enabled = true;
		}
		obstacle.TrySpawn();
	}
}
