/*
 * Shows a modal alert over the scene. While it is up, every box collider that was enabled is
 * switched off, so only the alert's backing button takes input. Hiding it switches those same
 * colliders back on. An instance registers itself in Awake and is reached through Current. The two
 * ToggleAlertView overloads differ only in where a press on the backing is sent; the short one
 * sends it back to DismissAlert, which hides the alert.
 */
using System.Collections.Generic;
using UnityEngine;

public class Alert : MonoBehaviour
{
    public tk2dButton alertBacking;
    public tk2dTextMesh alertText;
    public FourVertexGradient fade;
    public List<BoxCollider> listOfEnabledButtons = new List<BoxCollider>();
    /// <summary>
    /// Set by the most recent Awake; Current logs when no instance exists yet but still returns
    /// null.
    /// </summary>
    private static Alert s_Inst = null;
    public static Alert Current
    {
        get
        {
            if (s_Inst == null)
                Debug.Log( "Error! No Existing Alert!" );
            return s_Inst;
        }
    }
    void Awake()
    {
        s_Inst = this;
    }

    public void ToggleAlertView( bool on, string text, float yTextPos)
    {
        fade.gameObject.SetActive(on);

        if ( on )
        {
            // Runs before the disable loop, so the snapshot also includes the alert's own backing
            // collider; the final assignment below turns that one back on.
            BoxCollider[] scripts = (BoxCollider[])(FindObjectsOfType( typeof(BoxCollider) ));

            foreach ( BoxCollider bc in scripts )
            {
                if ( bc.enabled )
                {
                    listOfEnabledButtons.Add( bc );
                }
            }
        }

        // On hide this re-enables exactly the colliders recorded while shown; ones destroyed
        // meanwhile are skipped by the null check. The record is emptied only then, so an alert
        // shown over another keeps the first one's colliders.
        foreach ( BoxCollider bc in listOfEnabledButtons )
        {
            if ( bc != null )
                bc.enabled = !on;
        }
        if ( !on )
            listOfEnabledButtons.Clear();

        alertText.text = text;
        alertText.Commit();
        // Only the height changes: text at (10, 5, 0) with yTextPos 40 moves to (10, 40, 0).
        alertText.cachedTransform.localPosition = new Vector3( alertText.cachedTransform.localPosition.x, yTextPos, alertText.cachedTransform.localPosition.z );
        // Points the backing press at this object's DismissAlert, so tapping the backing hides the
        // alert.
        alertBacking.targetObject = gameObject;
        alertBacking.messageName = "DismissAlert";
        alertText.cachedRenderer.enabled = alertBacking.collider.enabled = alertBacking.enabled = fade.cachedRenderer.enabled = alertBacking.cachedRenderer.enabled = on;
    }

    public void ToggleAlertView( bool on, string text, GameObject targetObject, string dismissMessage, float yTextPos)
    {
        fade.gameObject.SetActive(on);

        if ( on )
        {
            BoxCollider[] scripts = (BoxCollider[])(FindObjectsOfType( typeof(BoxCollider) ));

            foreach ( BoxCollider bc in scripts )
            {
                if ( bc.enabled )
                {
                    listOfEnabledButtons.Add( bc );
                }
            }
        }

        foreach ( BoxCollider bc in listOfEnabledButtons )
        {
            if ( bc != null )
                bc.enabled = !on;
        }
        if ( !on )
            listOfEnabledButtons.Clear();

        alertText.text = text;
        alertText.Commit();
        alertText.cachedTransform.localPosition = new Vector3( alertText.cachedTransform.localPosition.x, yTextPos, alertText.cachedTransform.localPosition.z );
        // Here the caller decides what a press on the backing does; the recorded colliders come
        // back only once ToggleAlertView is called with false.
        alertBacking.targetObject = targetObject;
        alertBacking.messageName = dismissMessage;
        alertText.cachedRenderer.enabled = alertBacking.collider.enabled = alertBacking.enabled = fade.cachedRenderer.enabled = alertBacking.cachedRenderer.enabled = on;
    }

    public void DismissAlert()
    {
        ToggleAlertView( false, string.Empty, 0.0f );       
    }
}
