/*
 * Stops a shot human and sets its rotation values. The helpers convert a rotation to a single
 * angle and send the human back to idle once it leaves the lower or left screen edge.
 */
using UnityEngine;




public class HumanShot : State<HumanController>{



    public override void Enter (HumanController obstacle)

    {



        obstacle.cachedCollider.enabled = false;

        obstacle.speed = 0.0f;

        obstacle.rotateSpeed = 150.0f;

        obstacle.rotAngle = 70.0f;

        obstacle.dir = 1;

    }



    public override void Execute (HumanController obstacle)

    {

    }



    private float ActualRotation(Transform transform){

        float rot = 0;

        // Compares y exactly. When y is 0, z is returned as is. When y is 180, z 30 gives 150 and
        // z 300 gives 540 - 300 = 240. Any other mix, such as z 120, returns 0.
        if(transform.eulerAngles.z <= 90.0f && transform.eulerAngles.y == 0.0f){

            rot =  transform.eulerAngles.z;

        }



        if(transform.eulerAngles.z <= 90.0f && transform.eulerAngles.y == 180.0f)

        {

            rot =  180 -transform.eulerAngles.z;

        }



        if(transform.eulerAngles.z >= 270.0f && transform.eulerAngles.y == 180.0f)

        {

            rot= 360-transform.eulerAngles.z + 180;

        }



        if(transform.eulerAngles.z >= 270.0f && transform.eulerAngles.y == 0.0f)

        {



            rot =  transform.eulerAngles.z;

        }



        return rot;

    }



    public void checkVisibility (HumanController obstacle, float screenWidth,float screenHeight){

        // Restores the human once the sprite's top is below -screenHeight or its right edge is
        // left of -screenWidth/2.
        if ((obstacle.cachedTransform.position.y+obstacle.cachedSprite.size.y < -screenHeight) || ((obstacle.cachedTransform.position.x+obstacle.cachedSprite.size.x) < -(screenWidth/2))) {

            restoreObstacle (obstacle,screenWidth, screenHeight);

        }

    }



    public void restoreObstacle(HumanController obstacle, float screenWidth, float screenHeight){ 

        // Resets the rotation and parks the sprite one sprite size beyond the left and bottom
        // edges, keeping z, before going idle.
        obstacle.cachedTransform.rotation = Quaternion.Euler (new Vector3 (0,0,0));
        
        obstacle.cachedTransform.position = new Vector3 (-screenWidth / 2 - obstacle.cachedSprite.size.x, -screenHeight - obstacle.cachedSprite.size.y, obstacle.cachedTransform.position.z); 

        obstacle.stateMachine.ChangeState(Singleton<HumanIdle>.Instance);

    }



    public override void FixedExecute (HumanController obstacle)

    {



    }



    public override void Exit (HumanController obstacle)

    {



    }

}
