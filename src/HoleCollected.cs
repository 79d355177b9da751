/*
 * Collecting a hole hides it and disables its collider, then switches to HoleMoving, which shows
 * it again once its great-grandparent passes z 5788.
 */
using UnityEngine;

public class HoleCollected : State<HoleController>
{
	public override void Enter(HoleController obstacle)
	{
		obstacle.cachedRenderer.enabled = false;
		obstacle.cachedCollider.enabled = false;
		obstacle.stateMachine.ChangeState(Singleton<HoleMoving>.Instance);
	}

	public override void Execute(HoleController obstacle)
	{
	}
	
	public override void FixedExecute(HoleController obstacle)
	{
	}
	
	public override void Exit(HoleController obstacle)
	{
	}
}
