/// <summary>
/// Names five appear animations, from a fade-in to entries from either side.
/// </summary>
public enum AppearAnimationType {
	FadeIn,
	DropDown,	
	PopUp,
	ComeFromLeft,
	ComeFromRight
}
