/*
 * Moves a general obstacle left at moveSpeed, with optional oscillation, and sends it to idle once
 * it has fully left the view on the left.
 */
using UnityEngine;

public class GeneralObstacleMoving : OscillatingState<GeneralObstacleController>
{

	public override void Enter(GeneralObstacleController obstacle)
	{
		obstacle.cachedTransform.position = obstacle.spawnPosition;
		if(obstacle.oscillating)
		{
			RestartOscillation(obstacle);
		}
	}

	public override void Execute(GeneralObstacleController obstacle)
	{
		float screenWidth = obstacle.cachedMainCam.orthographicSize * obstacle.cachedMainCam.aspect*2;
		// Scaled by frame time: at 400 units per second and 60 frames per second, that is about
		// 6.7 units a frame.
		obstacle.cachedTransform.position -= new Vector3(obstacle.moveSpeed * Time.deltaTime, 0, 0);
		
		if(obstacle.oscillating)
		{
			Oscillation(obstacle);
		}
		
		// Goes idle once x plus sprite width is past -screenWidth/2. Idle switches straight back
		// to moving, so the obstacle cycles.
		if(obstacle.cachedTransform.position.x + obstacle.cachedSprite.size.x < -screenWidth/2)
			obstacle.stateMachine.ChangeState(Singleton<GeneralObstacleIdle>.Instance);
	}

	public override void FixedExecute(GeneralObstacleController obstacle)
	{
	}
	
	public override void Exit(GeneralObstacleController obstacle)
	{
	}
}
