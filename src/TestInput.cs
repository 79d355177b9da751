/*
 * Logs the device accelerometer's three axes every frame, but only outside the Mac and Windows
 * editors; the values are joined without separators.
 */
using UnityEngine;

public class TestInput : MonoBehaviour {

	void Update() {
		
		if(Application.platform != RuntimePlatform.OSXEditor
		   && Application.platform != RuntimePlatform.WindowsEditor) {
			Debug.Log("Acceleration X => " + Input.acceleration.x 
			          + "Acceleration Y => " + Input.acceleration.y 
			          + "Acceleration Z => " + Input.acceleration.z);
		}
	}
}
