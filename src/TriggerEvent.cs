/*
 * Names twelve trigger points, from lifecycle calls to loop and completion.
 */
using UnityEngine;

public enum TriggerEvent {
	None,
	Start,
	Stop,
	Reset,
	Pause,
	Resume,
	OnEnable,
	OnDisable,
	Update,
	FixedUpdate,
	
	OnLoop,
	OnComplete
}
