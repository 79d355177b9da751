using UnityEngine;

/// <summary>
/// A building or fence block of the road. SetSize stretches it to 1 to 4 storeys; the UV methods
/// choose its rectangle in the building atlas (u, v, width, height of the front, then of the side).
/// </summary>
public class Cube : MonoBehaviour
{
	#region Public Variables
	public float storeyHeight = 1.0f;
	#endregion

	#region Private Variables
	private int m_Storeys = 1;
	private float[] m_UVs = new float[8];
	#endregion

	#region Methods
	public void SetSize(int storeys)
	{
		m_Storeys = Mathf.Clamp(storeys, 1, 4);
		transform.localScale = new Vector3(transform.localScale.x, storeyHeight * m_Storeys, transform.localScale.z);
	}

	/// <summary>
	/// The default layout of the first building atlas: the whole front, one storey tall a step.
	/// </summary>
	public void SetUVsForBuildings()
	{
		SetUVsForNewBuildings(0.0f, 0.0f, 1.0f, 0.25f, 0.0f, 0.0f, 0.0f, 0.0f);
	}

	public void SetUVsForNewBuildings(float frontU, float frontV, float frontWidth, float frontHeight, float sideU, float sideV, float sideWidth, float sideHeight)
	{
		m_UVs = new float[] { frontU, frontV, frontWidth, frontHeight * m_Storeys, sideU, sideV, sideWidth, sideHeight * m_Storeys };
	}
	#endregion
}
