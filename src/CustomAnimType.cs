/// <summary>
/// Names nine custom animation kinds, with None as the default value 0.
/// </summary>
public enum CustomAnimType {
	None,
	Fade,
	FlashImages,
	Flicker,
	Move,
	Oscilate,
	Rotate,
	Scale,
	FlickerOther,
}
