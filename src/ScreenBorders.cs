using UnityEngine;

/// <summary>
/// The left and right borders that hide the playfield edges on wide screens. When enabled they sit
/// on the screen edges that ScreenEdge measured.
/// </summary>
public class ScreenBorders : MonoBehaviour
{
	#region Private Variables
	private tk2dSprite m_BorderLeft;
	private tk2dSprite m_BorderRight;
	#endregion

	#region Mono
	void OnEnable()
	{
		if (ScreenEdge.Current)
		{
			ScreenEdge.Current.SetOnEdge(cachedBorderLeft.transform, true, 0.0f, transform);
			ScreenEdge.Current.SetOnEdge(cachedBorderRight.transform, false, 0.0f, transform);
		}
	}
	#endregion

	#region Accessors
	public tk2dSprite cachedBorderLeft { get { if (m_BorderLeft == null) m_BorderLeft = transform.FindChild("BorderLeft").GetComponent<tk2dSprite>(); return m_BorderLeft; } }
	public tk2dSprite cachedBorderRight { get { if (m_BorderRight == null) m_BorderRight = transform.FindChild("BorderRight").GetComponent<tk2dSprite>(); return m_BorderRight; } }
	#endregion
}
