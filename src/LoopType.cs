/*
 * Declares five loop modes, with Once as the default value 0.
 */
using UnityEngine;

public enum LoopType {
	Once,
	Reset,
	Bounce,
	ResetIgnore,
	BounceIgnore
}
