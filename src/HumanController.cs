/*
 * Controls one human obstacle as a BaseEntity: it passes itself to Setup on Awake, drives its
 * behaviour through the HumanIdle, HumanMoving and HumanShot states, and supplies the spawn
 * position and bounds the base type asks for. Collected and the coHorseShoe coroutine both kill
 * the linked Human and add val to the bull's score. The horseshoe coroutine also hands the human
 * to the bull's respawn coroutine afterwards.
 */
using UnityEngine;

using System.Collections;

using System.Collections.Generic;



public class HumanController : BaseEntity<HumanController>

{

    public bool right;



    public ParticleEmitter emitter;

    public bool isAlive;

    Human human;

    

    public HumanType humanType;



    private float m_RotateSpeed;

    private float m_RotAngle;

    private int m_Dir;



    public int val;



    private tk2dSprite m_HorseShoeSprite;



    public float moveSpeed = 400.0f;

    public float yMoveSpeed = 400.0f;

    public float rotaterSpeed = 20.0f;

    public bool oscillating = true;

    public float zSpeed = 2.0f;





    void Awake()
    {

        Setup(this);

    }



    public void Collected()

    {



        cachedHuman.Died();

        cachedBull.AddPointsToScore(val);

    }



    public IEnumerator coHorseShoe()

    {

        cachedHorseShoeSprite.cachedRenderer.enabled = true;



        // The target is local y -1000. Each frame Lerp moves t/duration of the remaining gap, so
        // from a parked y of 10000 at t = 0.5 it lands at 10000 + 0.5 × -11000 = 4500. At t =
        // duration the factor is 1 and y reaches -1000, so the hit branch below runs by the last
        // step at the latest.
        Vector3 end = new Vector3(cachedHorseShoeSprite.cachedTransform.localPosition.x, -1000.0f, cachedHorseShoeSprite.cachedTransform.localPosition.z);

        float t = 0.0f;

        float duration = 1.0f;

        while (t < duration)

        {

            t += Time.deltaTime;

            if(t >= duration){

                t = duration;

            }



            // t is advanced once before this wait, so frames spent paused do not count toward the
            // 1 second.
            while(cachedBull.paused){

                yield return 0;

            }

            Vector3 value = Vector3.Lerp(cachedHorseShoeSprite.cachedTransform.localPosition,end,t / duration);

            cachedHorseShoeSprite.cachedTransform.localPosition = value;



            if(cachedHorseShoeSprite.cachedTransform.localPosition.y <= 0)

            {

                cachedHuman.Died();

                if(SoundManager.Current) SoundManager.Current.PlaySound(SoundManager.Current.cachedSoundBox.GetSoundForKey("horse-shoe-hit"));

                cachedBull.AddPointsToScore(val);

                break;

            }



            yield return 0;

        }



        yield return new WaitForSeconds(0.5f);



        StartCoroutine(cachedBull.coRespawnHuman(cachedHuman));



        cachedHorseShoeSprite.cachedRenderer.enabled = false;

        // Parks the hidden horseshoe at y 10000, well above the hit line, keeping its x and z.
        cachedHorseShoeSprite.cachedTransform.localPosition = new Vector3(cachedHorseShoeSprite.cachedTransform.localPosition.x, 10000.0f, cachedHorseShoeSprite.cachedTransform.localPosition.z);

    }











    #region implemented abstract members of BaseEntity



    public override void Reset ()

    {

        // Keeps the current x but resets y and z; HumanMoving.Enter then moves the transform to
        // this position.
        spawnPosition = new Vector3(cachedTransform.localPosition.x,-320,30);



        stateMachine.ChangeState(Singleton<HumanMoving>.Instance);

    }



    public override Vector3 TrySpawn ()

    {

        spawnPosition = new Vector3(0,-320,30);



        // The tutorial's bull carries TutorialBull, which runs its own respawn.
        if (cachedBull) StartCoroutine(cachedBull.coRespawnHuman(cachedHuman));
        else StartCoroutine(GameObject.Find("3DStuff/Bull").GetComponent<TutorialBull>().coRespawnHuman(cachedHuman));



        return spawnPosition;

    }



    public Human cachedHuman

    {

        get

        {

            if(human == null) { human = cachedTransform.GetComponent<Human>();}



            return human;



        }

    }



    public override Bounds GetBounds ()

    {

        Bounds tempBounds = new Bounds();



        Vector3 center = new Vector3(cachedTransform.position.x,cachedTransform.position.y,0);



        // The box is twice the sprite size plus 75 units of height with zero depth, centered at
        // world x,y with z dropped; a 40×60 sprite gives 80×195.
        tempBounds = new Bounds(center,new Vector3(cachedSprite.size.x*2,cachedSprite.size.y*2 + 75,0));



        return  tempBounds;

    }



    public override Bounds GetSpawnBounds ()

    {

        Bounds tempBounds = new Bounds();



        // Same box as GetBounds but centered on spawnPosition, so a spot can be tested before the
        // human moves there.
        Vector3 center = new Vector3(spawnPosition.x,spawnPosition.y,0);



        tempBounds = new Bounds(center,new Vector3(cachedSprite.size.x*2,cachedSprite.size.y*2 + 75,0));



        return  tempBounds;

    }



    public override bool Available ()

    {

        // Only an idle human counts as free to spawn.
        return stateMachine.currentState == Singleton<HumanIdle>.Instance;

    } 



    public override void SetIdle ()

    {

        base.SetIdle ();



        stateMachine.ChangeState(Singleton<HumanIdle>.Instance);

    }



    public override void SetShot (){

        stateMachine.ChangeState(Singleton<HumanShot>.Instance);

    }



    public override void FadeOutOver (float duration)

    {

        cachedSprite.PlayColourAnimation(cachedSprite.color.r,cachedSprite.color.g,cachedSprite.color.b,0,duration);

    }



    #endregion







    public int dir{

        get{ return m_Dir;}

        set{ m_Dir = value;}

    }



    public float rotAngle{

        get{ return m_RotAngle;}

        set{ m_RotAngle = value;}

    }



    public float rotateSpeed{

        get{ return m_RotateSpeed;}

        set{ m_RotateSpeed = value;}

    }



    public tk2dSprite cachedHorseShoeSprite

    {

        get

        {

            if(m_HorseShoeSprite == null)

            {

                // The child is named after this object plus HorseShoe, so an object called Man
                // looks for ManHorseShoe.
                m_HorseShoeSprite = cachedTransform.FindChild(cachedTransform.name + "HorseShoe").GetComponent<tk2dSprite>();

            }

            return m_HorseShoeSprite;

        }

    }

}
