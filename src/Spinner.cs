/*
 * Shows a modal busy overlay: ToggleSpinner shows or hides a fade, a text and a rotating sprite,
 * and while on it disables every BoxCollider that was enabled at switch-on, re-enabling that same
 * list on switch-off. FixedUpdate turns the sprite while spin is set; NativeCall hides for the
 * text "Off" and shows any other text.
 */
using UnityEngine;
using System.Collections.Generic;

public class Spinner : MonoBehaviour
{
	public tk2dSprite spinner;
	public tk2dTextMesh spinnerText;
	public tk2dSlicedSprite whiteFade;

	public bool spin;
	public float spinSpeed;

	public List<BoxCollider> listOfEnabledButtons = new List<BoxCollider>();

	//Singleton Method
	private static Spinner s_Inst = null;
	public static Spinner Current{
		get{
			if(s_Inst == null){
				Debug.Log("Error! No Existing Spinner!");
			}
			return s_Inst;
		}
	}
	void Awake(){
		s_Inst = this;
	}

	// Toggle the Spinner and the Text.
	public void ToggleSpinner(bool on, string text){
		// Handle the GameObject
		whiteFade.gameObject.SetActive(on);

		// Find All Box Colliders in the level and NOT Disable
		if(on){
			listOfEnabledButtons.Clear();
			BoxCollider[] colliders = FindObjectsOfType(typeof(BoxCollider)) as BoxCollider[];
			foreach(BoxCollider thisCollider in colliders){
				if(thisCollider.enabled){
					listOfEnabledButtons.Add(thisCollider);
				}
			}
		}

		// Disable Colliders
		foreach(BoxCollider thisCollider in listOfEnabledButtons){
			// With on false this re-enables only colliders recorded by the last on call.
			thisCollider.enabled = !on;
		}

		// Text
		spinnerText.text = text;
		spinnerText.Commit();

		// Keep Array of Renderers
		Renderer[] spinnerRenderers = {spinnerText.renderer};

		spin = on;
		// Toggle Renderers
		for(int i = 0; i < spinnerRenderers.Length; i++){
			whiteFade.renderer.enabled = on;
			spinner.renderer.enabled = on;
			spinnerRenderers[i].enabled = on;
		}
	}

	// Spin!
	void FixedUpdate(){
		if(spin){
			// Rotation is per physics step, so spinSpeed 5 at a 0.02 s step gives 250 degrees per
			// second.
			spinner.transform.Rotate(0,0,spinSpeed);
		}
	}

	public void NativeCall(string message){
		if(message == "Off"){
			ToggleSpinner(false, message);
		} else {
			ToggleSpinner(true, message);
		}
	}
}
