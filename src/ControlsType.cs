/*
 * Declares two control options, Tilt and Swipe, numbered 0 and 1.
 */
using UnityEngine;

public enum ControlsType {
	Tilt,
	Swipe
}
