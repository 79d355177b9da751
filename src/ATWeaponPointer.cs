/*
 * Places an edge marker for an off-screen target on each physics step. With no target, or with the
 * target inside the camera's rectangle, the renderer is hidden. Otherwise the marker is clamped
 * inside the view edges on the target's side and shown. Camera size values are read once and
 * cached.
 */
using UnityEngine;

public class ATWeaponPointer : MonoBehaviour 
{
	Transform m_Transform;
	Renderer m_Renderer;
	Camera m_Camera;
	Transform m_CameraTrans;
	public Transform target;
	tk2dSprite m_Sprite;
	
	/// <summary>
	/// float.MaxValue marks these values as not yet read; once set, they never refresh, even if the
	/// camera size changes.
	/// </summary>
	float m_CameraHeight = float.MaxValue;
	float m_CameraWidth = float.MaxValue;
	
	public float xPos;
	public float yPos;	
	public float angle;

	void FixedUpdate ()
	{
		if(target == null)
		{
			cachedRenderer.enabled = false;
			return;	
		}
						
		// Rect centred on the camera, with the cached values as half-extents.
		var offCameraArea = new Rect(
			cachedCameraTrans.position.x - cachedCameraWidth, 
			cachedCameraTrans.position.y - cachedCameraHeight, 
			cachedCameraWidth * 2f, 
			cachedCameraHeight * 2f);
		var onCamera = offCameraArea.Contains(target.position);
		if(onCamera)
		{
			cachedRenderer.enabled = false;
			return;
		}
		// The Min branches read m_CameraTrans directly, which works because the condition has
		// already filled it through cachedCameraTrans. Example: camera at (0, 0), half sizes 1024
		// by 768, target at (-1500, 650) gives xPos max(-874, -1500) = -874.
		xPos = (target.position.x < cachedCameraTrans.position.x) ? Mathf.Max(cachedCameraTrans.position.x - cachedCameraWidth + 150, target.position.x) : Mathf.Min(m_CameraTrans.position.x + cachedCameraWidth - 150, target.position.x);
		// The top inset is 478, against 150 on the other sides; the same example gives yPos
		// min(290, 650) = 290.
		yPos = (target.position.y < cachedCameraTrans.position.y) ? Mathf.Max(cachedCameraTrans.position.y - cachedCameraHeight + 150, target.position.y) : Mathf.Min(m_CameraTrans.position.y + cachedCameraHeight - 478, target.position.y);
		
		cachedTransform.localPosition = new Vector3(xPos, yPos, cachedTransform.localPosition.z);
		cachedRenderer.enabled = true;
	}
	
	public Transform cachedTransform
	{
		get {
			if(m_Transform == null)
			{
				m_Transform = transform;
			}
			return m_Transform;
		}
	}
	
	public Renderer cachedRenderer
	{
		get {
			if(m_Renderer == null)
			{
				m_Renderer = renderer;
			}
			return m_Renderer;
		}
	}	
	public Camera cachedCamera
	{
		get {
			if(m_Camera == null)
			{
				m_Camera = Camera.main;
			}
			return m_Camera;
		}
	}	
	
	public Transform cachedCameraTrans
	{
		get {
			if(m_CameraTrans == null)
			{
				m_CameraTrans = cachedCamera.transform;
			}
			return m_CameraTrans;
		}
	}
	
	public tk2dSprite cachedSprite
	{
		get {
			if(m_Sprite == null)
			{
				m_Sprite = GetComponent<tk2dSprite>();
			}
			return m_Sprite;
		}
	}

	public float cachedCameraHeight
	{
		get {
			if(m_CameraHeight == float.MaxValue)
			{
				m_CameraHeight = cachedCamera.orthographicSize;
			}
			return m_CameraHeight;
		}
	}
	
	public float cachedCameraWidth
	{
		get {
			if(m_CameraWidth == float.MaxValue)
			{
				// A nonzero ScreenEdge width wins; otherwise the camera's half-width is used.
				m_CameraWidth = (ScreenEdge.Current.screenWidth != 0) ? ScreenEdge.Current.screenWidth : cachedCamera.orthographicSize * cachedCamera.aspect;
			}
			return m_CameraWidth;
		}
	}
}
