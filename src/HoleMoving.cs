/*
 * Moving state for a hole. Enter does nothing; each frame, the renderer and collider are enabled
 * once the great-grandparent's local z exceeds 5788.
 */
using UnityEngine;

public class HoleMoving : OscillatingState<HoleController>
{

	public override void Enter(HoleController obstacle)
	{
	}

	public override void Execute(HoleController obstacle)
	{
		if(obstacle.cachedTransform.parent.parent.parent.localPosition.z > 5788f)
		{
			obstacle.cachedRenderer.enabled = true;
			obstacle.cachedCollider.enabled = true;
		}
	}

	public override void FixedExecute(HoleController obstacle)
	{
	}
	
	public override void Exit(HoleController obstacle)
	{
	}
}
