/*
 * Moving state that places the human at its spawn position, sweeps it between x -200 and 200 while
 * advancing it toward negative z, and returns it to idle once it is far enough.
 */
using UnityEngine;



public class HumanMoving : SideToSideState<HumanController> 

{



    public override void Enter (HumanController obstacle)

    {



        obstacle.cachedTransform.localPosition = obstacle.spawnPosition;

    }



    public override void Execute (HumanController obstacle)

    {

        

        if(!obstacle.right){



            if(obstacle.cachedTransform.localPosition.x >= -200.0f){

                obstacle.cachedTransform.localPosition += new Vector3(-5.0f,0,0);

            }else{

                // Turning costs one call with no x step, and the bound can be passed by up to 5:
                // from -198 it steps to -203 before turning.
                obstacle.right = true;

            }

            

        }else{

            if(obstacle.cachedTransform.localPosition.x <= 200.0f){

                obstacle.cachedTransform.localPosition += new Vector3(5.0f,0,0);

            }else{

                obstacle.right = false;

            }

        }

        

        obstacle.cachedTransform.localPosition += new Vector3(0,0,-obstacle.zSpeed);

        

        if (obstacle.cachedTransform.localPosition.z < -800.0f) {



            obstacle.cachedCollider.enabled = obstacle.cachedRenderer.enabled = obstacle.cachedHuman.cachedShadowSprite.cachedRenderer.enabled = false;

        }



        // From spawn z 30 at the default zSpeed of 2, hiding starts after 416 calls (z -802) and
        // idle after 516 (z -1002).
        if(obstacle.cachedTransform.localPosition.z < -1000.0f){

            

            obstacle.stateMachine.ChangeState(Singleton<HumanIdle>.Instance);

            

        }

    }



    public override void FixedExecute (HumanController obstacle)

    {



    }



    public override void Exit (HumanController obstacle)

    {



    }

}
