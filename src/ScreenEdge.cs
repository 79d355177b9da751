/*
 * Keeps two edge anchors at minus and plus screenWidth and lets callers snap a transform's x to
 * either edge. The instance survives scene loads and is reached through Current. SetValues must
 * run before SetOnEdge for the anchors to sit at the edges.
 */
using UnityEngine;

public class ScreenEdge : MonoBehaviour
{
    public float screenWidth;  
    public float screenHeight;
    public Transform leftSide;
    public Transform rightSide;
    private static ScreenEdge s_Inst = null;
    public static ScreenEdge Current
    {        
        get { return s_Inst; }
    }
    void Awake()
    {
        s_Inst = this;
        DontDestroyOnLoad( gameObject );
    }
    public void SetValues( Camera cameraToUse )
    {
        screenWidth = cameraToUse.orthographicSize * cameraToUse.aspect;
        screenWidth = 1152.0f;
        screenHeight = cameraToUse.orthographicSize;
        leftSide.localPosition = new Vector3( -screenWidth, 0.0f, 0.0f );
        rightSide.localPosition = new Vector3( screenWidth, 0.0f, 0.0f );
    }

    public void SetValues( float orthoSize, float aspect )
    {
        // An orthographic size of 5 with aspect 1.6 gives 8, so the anchors sit at x = -8 and x =
        // 8.
        screenWidth = orthoSize * aspect;
        screenHeight = orthoSize;
        leftSide.localPosition = new Vector3( -screenWidth, 0.0f, 0.0f );
        rightSide.localPosition = new Vector3( screenWidth, 0.0f, 0.0f );
    }

    public void SetOnEdge( Transform transformToSet, bool left, float padding, Transform originalParent )
    {
        if ( left )
        {
            transformToSet.parent = leftSide;
        }
        else
        {
            transformToSet.parent = rightSide;
        }
        // Parenting to the anchor first means padding is measured from that edge in the anchor's
        // space. The transform is then handed back to originalParent, and Unity's parent setter
        // keeps its world position.
        transformToSet.localPosition = new Vector3( 0.0f + padding, transformToSet.localPosition.y, transformToSet.localPosition.z );
        transformToSet.parent = originalParent;
    }
}
