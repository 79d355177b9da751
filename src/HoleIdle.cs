/*
 * Idle state for a hole. It hides the hole on entry and restores the renderer and collider on
 * exit; nothing in this state moves it out.
 */
using UnityEngine;

public class HoleIdle : State<HoleController>
{

	public override void Enter(HoleController obstacle)
	{
		obstacle.cachedRenderer.enabled = false;
		// The collider is skipped when ShouldOverlap is true or there is no collider.
		if(!obstacle.ShouldOverlap() && obstacle.cachedCollider)
		{
			obstacle.cachedCollider.enabled = false;
		}
	}

	public override void Execute(HoleController obstacle)
	{
	}
	
	public override void FixedExecute(HoleController obstacle)
	{

	}
	
	public override void Exit(HoleController obstacle)
	{
		obstacle.cachedRenderer.enabled = true;	
		if(!obstacle.ShouldOverlap() && obstacle.cachedCollider)
		{
			obstacle.cachedCollider.enabled = true;
		}
	}
}
