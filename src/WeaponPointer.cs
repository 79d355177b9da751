/*
 * Places an off-screen indicator at the screen edge nearest the weapon it tracks. Each FixedUpdate
 * hides it when there is no target or the target lies inside the camera's view rectangle.
 * Otherwise it clamps the target position into that rectangle with edge margins and shows it
 * there. Camera values are fetched lazily and cached, with float.MaxValue marking a height or
 * width not yet computed.
 */
using System;
using UnityEngine;

public class WeaponPointer : MonoBehaviour
{
    private Transform m_Transform = null;
    public Transform cachedTransform { get { if (m_Transform == null) m_Transform = transform; return m_Transform; } }
    
    private Renderer m_Renderer = null;
    public Renderer cachedRenderer { get { if (m_Renderer == null) m_Renderer = renderer; return m_Renderer; } }
    
    private Camera m_Camera = null;
    public Camera cachedCamera { get { if (m_Camera == null) m_Camera = Camera.main; return m_Camera; } }
    
    private Transform m_CameraTrans = null;
    public Transform cachedCameraTrans { get { if (m_CameraTrans == null) m_CameraTrans = cachedCamera.transform; return m_CameraTrans; } }
    
    private tk2dSprite m_Sprite = null;
    public tk2dSprite cachedSprite { get { if (m_Sprite == null) m_Sprite = GetComponent<tk2dSprite>(); return m_Sprite; } }
    
    private float m_CameraHeight = float.MaxValue;
    /// <summary>
    /// Cached once, so later changes to orthographicSize are not picked up.
    /// </summary>
    public float cachedCameraHeight { get { if (m_CameraHeight == float.MaxValue) m_CameraHeight = cachedCamera.orthographicSize; return m_CameraHeight; } }
    
    private float m_CameraWidth = float.MaxValue;
    /// <summary>
    /// Half-width: ScreenEdge's value when nonzero, otherwise half-height times aspect.
    /// </summary>
    public float cachedCameraWidth { get { if (m_CameraWidth == float.MaxValue) m_CameraWidth = ScreenEdge.Current.screenWidth != 0 ? ScreenEdge.Current.screenWidth : cachedCamera.orthographicSize * cachedCamera.aspect; return m_CameraWidth; } }

    public Transform target;
    public float xPos;
    public float yPos;
    public float angle;

    void FixedUpdate()
    {
        if (target == null)
        {
			cachedRenderer.enabled = false;
            return;
        }

        // The rectangle spans the camera center plus or minus the half-width and the half-height.
        if (new Rect(cachedCameraTrans.position.x - cachedCameraWidth, cachedCameraTrans.position.y - cachedCameraHeight, cachedCameraWidth * 2, cachedCameraHeight * 2).Contains(target.position))
        {
			cachedRenderer.enabled = false;
            return;
        }

        // The second branches read m_CameraTrans directly; it is already filled by
        // cachedCameraTrans in the condition. With the camera at the origin, half sizes 1000 and
        // 700, and a target at (1500, 650): xPos = 850 and yPos = min(222, 650) = 222.
        xPos = target.position.x < cachedCameraTrans.position.x ? Mathf.Max(cachedCameraTrans.position.x - cachedCameraWidth + 150, target.position.x) : Mathf.Min(m_CameraTrans.position.x + cachedCameraWidth - 150, target.position.x);
        yPos = target.position.y < cachedCameraTrans.position.y ? Mathf.Max(cachedCameraTrans.position.y - cachedCameraHeight + 150, target.position.y) : Mathf.Min(m_CameraTrans.position.y + cachedCameraHeight - 478, target.position.y);
        cachedTransform.localPosition = new Vector3(xPos, yPos, cachedTransform.localPosition.z);
        cachedRenderer.enabled = true;
    }
}
