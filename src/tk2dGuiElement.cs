using UnityEngine;

/// <summary>
/// The common base of the GUI elements: sprites, texts, buttons, sliders and scroll views. Each
/// cached getter fetches its component once and answers null where the object has none.
/// </summary>
public class tk2dGuiElement : MonoBehaviour, tk2dRuntime.ISpriteCollectionForceBuild
{
	#region Private Variables
	private Transform m_CachedTransform;
	private Renderer m_CachedRenderer;
	private Camera m_CachedCamera;
	private tk2dSprite m_CachedSprite;
	private tk2dTextMesh m_CachedText;
	private tk2dButton m_CachedButton;
	private tk2dSlider m_CachedSlider;
	#endregion

	#region Accessors
	public Transform cachedTransform { get { if (m_CachedTransform == null) m_CachedTransform = transform; return m_CachedTransform; } }
	public Renderer cachedRenderer { get { if (m_CachedRenderer == null) m_CachedRenderer = GetComponent<Renderer>(); return m_CachedRenderer; } }
	public tk2dSprite cachedSprite { get { if (m_CachedSprite == null) m_CachedSprite = GetComponent<tk2dSprite>(); return m_CachedSprite; } }
	public tk2dTextMesh cachedText { get { if (m_CachedText == null) m_CachedText = GetComponent<tk2dTextMesh>(); return m_CachedText; } }
	public tk2dButton cachedButton { get { if (m_CachedButton == null) m_CachedButton = GetComponent<tk2dButton>(); return m_CachedButton; } }
	public tk2dSlider cachedSlider { get { if (m_CachedSlider == null) m_CachedSlider = GetComponent<tk2dSlider>(); return m_CachedSlider; } }

	/// <summary>
	/// The camera that renders the element: its own, else the main camera.
	/// </summary>
	public Camera cachedCamera { get { if (m_CachedCamera == null) m_CachedCamera = GetComponent<Camera>() ?? Camera.main; return m_CachedCamera; } }
	#endregion

	#region ISpriteCollectionForceBuild
	public virtual bool UsesSpriteCollection(tk2dSpriteCollectionData spriteCollection)
	{
		return false;
	}

	public virtual void ForceBuild()
	{
	}
	#endregion
}
