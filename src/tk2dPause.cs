/// <summary>
/// When triggerEvent happens, the animation pauses for pauseDuration seconds.
/// </summary>
[System.Serializable]
public class tk2dPause
{
	public TriggerEvent triggerEvent;
	public float pauseDuration;
}
