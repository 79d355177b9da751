/*
 * Shows a yes/no dialog that blocks the rest of the interface. On show it records every enabled
 * tk2dButton and tk2dScrollView and disables them, then enables its own two buttons. Both buttons
 * are aimed at the caller's object, with separate yes and no messages. Calling ShowGameDialog with
 * false re-enables whatever the last show recorded. DismissGameDialog only hides the dialog's
 * visuals and buttons and does not touch the recorded controls.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameDialog : MonoBehaviour
{

    public tk2dSprite dialogBacking;
    public tk2dTextMesh dialogText;
    public tk2dButton dialogYesButton;
    public tk2dButton dialogNoButton;
    public tk2dSprite yesSprite;
    public tk2dSprite noSprite;
    private static GameDialog s_Inst = null;
    public FourVertexGradient fade;
    public List<tk2dButton> listOfEnabledButtons = new List<tk2dButton>();
    public List<tk2dScrollView> listOfEnabledScrolls = new List<tk2dScrollView>();
    public static GameDialog Current
    {
        get
        {
            if (s_Inst == null)
                Debug.Log( "Error! No Existing GameDialog!" );
            return s_Inst;
        }
    }
    void Awake()
    {
        s_Inst = this;        
    }

    public void ShowGameDialog( bool on, string text, GameObject targetObject, string yesMessageName, string noMessageName )
    {
        if ( on )
        {
            { //  First turn off the other buttons.
                // The record is reset only here, when showing, so a later hide restores the
                // controls captured by the most recent show.
                listOfEnabledButtons.Clear();
                listOfEnabledScrolls.Clear();
                tk2dButton[] buttons = ( tk2dButton[] )( FindObjectsOfType( typeof( tk2dButton ) ) );
                tk2dScrollView[] scrolls = ( tk2dScrollView[] )( FindObjectsOfType( typeof( tk2dScrollView ) ) );

                foreach ( tk2dButton b in buttons )
                {
                    if ( b.enabled )
                    {
                        listOfEnabledButtons.Add( b );
                    }
                }

                foreach ( tk2dScrollView b in scrolls )
                {
                    if ( b.enabled )
                    {
                        listOfEnabledScrolls.Add( b );
                    }
                } 
            }
        }

        foreach ( tk2dButton b in listOfEnabledButtons )
        {
            // Unity's bool conversion on b also skips buttons destroyed since they were recorded.
            if ( b )
                b.enabled = !on;
        }

        foreach ( tk2dScrollView b in listOfEnabledScrolls )
        {
            if ( b )
                b.enabled = !on;
        }

        dialogText.text = text;
        dialogText.Commit();
        dialogYesButton.targetObject = dialogNoButton.targetObject = targetObject;
        dialogYesButton.messageName = yesMessageName;
        dialogNoButton.messageName = noMessageName;
        // This is assigned after the disable loops because the dialog's own buttons were captured
        // and switched off there if they were enabled; this line turns them back on when showing.
        dialogText.cachedRenderer.enabled = noSprite.cachedRenderer.enabled = yesSprite.cachedRenderer.enabled = dialogNoButton.enabled = dialogYesButton.enabled = fade.cachedRenderer.enabled = dialogBacking.cachedRenderer.enabled = on;
    }

    public void DismissGameDialog()
    {
        dialogText.cachedRenderer.enabled = noSprite.cachedRenderer.enabled = yesSprite.cachedRenderer.enabled = dialogNoButton.enabled = dialogYesButton.enabled = fade.cachedRenderer.enabled = dialogBacking.cachedRenderer.enabled = false;
    }
}
