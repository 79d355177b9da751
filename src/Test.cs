/*
 * On each frame, moves the object 0.1 along x and y and lowers its z rotation by 20 degrees.
 */
using UnityEngine;

public class Test : MonoBehaviour {

	void Update () {
		transform.localPosition+=new Vector3(0.1f, 0.1f, 0);
		transform.localEulerAngles-=new Vector3(0,0,20);
	}
}
