using UnityEngine;

/// <summary>
/// Pins its object to the left or right screen edge, padding units in, each time it is enabled.
/// </summary>
public class tk2dPositionOnScreen : MonoBehaviour
{
	#region Public Variables
	public bool left = true;
	public float padding;
	#endregion

	#region Mono
	void OnEnable()
	{
		if (ScreenEdge.Current)
		{
			ScreenEdge.Current.SetOnEdge(transform, left, padding, transform.parent);
		}
	}
	#endregion
}
