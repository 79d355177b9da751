/*
 * Drives a character sprite that alternates its facing while its controller reports it alive, and
 * switches body, shadow and collider off on death and back on at respawn. OnEnable resolves the
 * sprite IDs and starts the RunAnimation coroutine by name, Died stops it by the same name, and
 * Respawn starts it again. Components are looked up lazily through the cached properties and kept
 * in fields afterwards.
 */
using UnityEngine;

using System.Collections;



public class Human : MonoBehaviour

{

    Transform m_Transform;

    tk2dSprite m_Sprite;

    tk2dSprite m_Shadow;

    Collider m_Collider;



    public string rightLook;

    public string rightBack;

    public string leftLook;

    public string leftBack;

    public float size;



    /// <summary>
    /// Sprite IDs start at -1 so OnEnable looks each name up only while its ID still holds that
    /// value; later enables reuse the stored ID.
    /// </summary>
    private int m_leftBackID = -1;

    private int m_leftLookID = -1;

    private int m_rightBackID = -1;

    private int m_rightLookID = -1;



    HumanController controller;



    public ParticleEmitter bloodEffect;



    void OnEnable(){

        cachedBodySprite.cachedRenderer.enabled = true;

        if(m_leftBackID == -1){

            cachedBodySprite.TryGetSpriteIdByName(leftBack,out m_leftBackID);

        }



        if(m_leftLookID == -1){

            cachedBodySprite.TryGetSpriteIdByName(leftLook,out m_leftLookID);

        }



        if(m_rightBackID == -1){

            cachedBodySprite.TryGetSpriteIdByName(rightBack,out m_rightBackID);

        }



        if(m_rightLookID == -1){

            cachedBodySprite.TryGetSpriteIdByName(rightLook,out m_rightLookID);

        }



        // Started by string so that StopCoroutine with the same name in Died can end it.
        StartCoroutine("RunAnimation");

    }



    public IEnumerator RunAnimation(){

        // One cycle takes 0.3 seconds: 0.15 facing left at positive x scale, then 0.15 mirrored
        // with a negative x scale; isAlive is checked only at the top of each cycle.
        while(cachedController.isAlive){

            cachedTransform.localScale = new Vector3(size,size,size);



            cachedBodySprite.spriteId = m_leftLookID;



            yield return new WaitForSeconds(0.15f);



            cachedTransform.localScale = new Vector3(-size,size,size);



            cachedBodySprite.spriteId = m_rightLookID;



            yield return new WaitForSeconds(0.15f);



            cachedBodySprite.spriteId = m_leftBackID;

        }

    }



    public void Died(){
        cachedController.isAlive = false;
        // The chained assignment sets isTrigger first, then the collider, shadow and body, all to
        // false.
        cachedBodySprite.cachedRenderer.enabled = cachedShadowSprite.cachedRenderer.enabled = cachedCollider.enabled = cachedCollider.isTrigger = false;

        if(GameManager.Current.isBloodOn)
        {
            bloodEffect.Emit();
        }

        StopCoroutine("RunAnimation");

    }



    public void Respawn(){
        cachedController.isAlive = true;

        // Places the respawned human at z 2400 while keeping its x and y.
        float z = 2400.0f;
        cachedTransform.localPosition = new Vector3(cachedTransform.localPosition.x,cachedTransform.localPosition.y,z);
        
        cachedBodySprite.cachedRenderer.enabled = cachedShadowSprite.cachedRenderer.enabled = cachedCollider.enabled = cachedCollider.isTrigger = true;

        StartCoroutine("RunAnimation");

    }



    public Transform cachedTransform

    {

        get

        {

            if(m_Transform == null) { m_Transform = transform;}

            return m_Transform;

        }

    }



    public HumanController cachedController

    {

        get

        {

            if(controller == null) { controller = cachedTransform.GetComponent<HumanController>();}

            return controller;

        }

    }



    public Collider cachedCollider

    {

        get

        {

            if(m_Collider == null) { m_Collider = cachedTransform.GetComponent<Collider>();}

            return m_Collider;

        }

    }



    public tk2dSprite cachedBodySprite

    {

        get

        {

            // Body is expected as a direct child and the shadow as a child of Body, and the path
            // lookup in cachedShadowSprite depends on that layout.
            if(m_Sprite == null) { m_Sprite = cachedTransform.FindChild("Body").GetComponent<tk2dSprite>();}

            return m_Sprite;

        }

    }



    public tk2dSprite cachedShadowSprite

    {

        get

        {

            if(m_Shadow == null) { m_Shadow = cachedTransform.FindChild("Body/Shadow").GetComponent<tk2dSprite>();}

            return m_Shadow;

        }

    }

}
