using UnityEngine;

/// <summary>
/// Moves its object at velocity units a second and starts again from where it began once it has
/// gone distance units.
/// </summary>
public class Move : MonoBehaviour
{
	#region Public Variables
	public Vector3 velocity = new Vector3(-100.0f, 0.0f, 0.0f);
	public float distance = 400.0f;
	#endregion

	#region Private Variables
	private Vector3 m_Start;
	private bool m_HasStart;
	#endregion

	#region Mono
	void OnEnable()
	{
		if (!m_HasStart)
		{
			m_Start = transform.localPosition;
			m_HasStart = true;
		}
	}

	void Update()
	{
		transform.localPosition = transform.localPosition + velocity * Time.deltaTime;

		if (Vector3.Distance(transform.localPosition, m_Start) >= distance)
		{
			transform.localPosition = m_Start;
		}
	}
	#endregion
}
