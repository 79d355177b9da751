using UnityEngine;

/// <summary>
/// A stepped slider with numberOfMarkers markers. A touch on a marker selects it (0-based) and
/// raises SliderChangedEvent; SetSelectedNum only places the knob. acceptInput false freezes it.
/// </summary>
public class tk2dSlider : tk2dGuiElement
{
	public delegate void SliderChangedDelegate(tk2dSlider sender);

	#region Public Variables
	public int numberOfMarkers = 10;
	public int selectedNum;
	public bool acceptInput = true;
	public event SliderChangedDelegate SliderChangedEvent;
	#endregion

	#region Methods
	public void SetSelectedNum(int num)
	{
		selectedNum = Mathf.Clamp(num, 0, numberOfMarkers - 1);
	}

	/// <summary>
	/// What a touch on a marker does.
	/// </summary>
	public bool Select(int marker)
	{
		if (!acceptInput || !enabled || !gameObject.activeInHierarchy)
		{
			return false;
		}

		SetSelectedNum(marker);

		if (SliderChangedEvent != null)
		{
			SliderChangedEvent(this);
		}
		return true;
	}
	#endregion
}
