using UnityEngine;

/// <summary>
/// Spins its object by speed degrees a second around each axis.
/// </summary>
public class Rotate : MonoBehaviour
{
	#region Public Variables
	public Vector3 speed = new Vector3(0.0f, 0.0f, 10.0f);
	#endregion

	#region Mono
	void Update()
	{
		transform.Rotate(speed.x * Time.deltaTime, speed.y * Time.deltaTime, speed.z * Time.deltaTime);
	}
	#endregion
}
