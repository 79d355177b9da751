/// <summary>
/// Names five exit animations, in the same order as the appear animation kinds.
/// </summary>
public enum DissappearAnimationType {
	FadeOut,
	DropDown,	
	PopUp,
	ExitToLeft,
	ExitToRight
}
