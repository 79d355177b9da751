/*
 * Idle state that hides the human, its shadow and, unless it may overlap, its collider, then
 * switches straight to HumanMoving.
 */
using UnityEngine;



public class HumanIdle : State<HumanController> 

{



    public override void Enter (HumanController obstacle)

    {



        obstacle.cachedRenderer.enabled = false;



        obstacle.cachedHuman.cachedShadowSprite.cachedRenderer.enabled = false;



        if(!obstacle.ShouldOverlap() && obstacle.cachedCollider)

        {

            obstacle.cachedCollider.enabled = false;

        }



        obstacle.stateMachine.ChangeState(Singleton<HumanMoving>.Instance);

    }



    public override void Execute (HumanController obstacle)

    {



    }



    public override void FixedExecute (HumanController obstacle)

    {



    }



    public override void Exit (HumanController obstacle)

    {

        // TrySpawn resets spawnPosition and starts the bull's respawn coroutine when the human
        // leaves idle.
        obstacle.TrySpawn ();

    }

}
