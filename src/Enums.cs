/*
 * Declares easing curve kinds and the direction each curve is applied in.
 */
using UnityEngine;

public enum EasingType {
	None,
	Lerp,
	Quadratic,
	Cubic,
	Quartic,
	Quintic,
	Sinusoidal, 
	Exponentional,
	Circular,
	Bounce,
	Elastic
}

public enum EasingDirection {
	None,
	In,
	Out,
	InOut
}
