// Stand-in for 2D Toolkit's button (the project's edited copy: it derives from the game's
// tk2dGuiElement and adds toggles, blocking and sprite ids). A press does what a touch does.
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class tk2dButton : tk2dGuiElement
{
	public delegate void ButtonHandlerDelegate(tk2dButton source);

	public GameObject targetObject;
	public string messageName = "";
	public string buttonUpSprite = "", buttonDownSprite = "", buttonPressedSprite = "";
	public Color color = Color.white;
	public bool isBlockable;
	public bool isToggled { get; private set; }
	bool m_IsToggle;
	int m_UpId = -1, m_DownId = -1, m_PressedId = -1;

	public event ButtonHandlerDelegate ButtonPressedEvent;
	public event ButtonHandlerDelegate ButtonDownEvent;
	public event ButtonHandlerDelegate ButtonUpEvent;

	public BoxCollider cachedCollider { get { return GetComponent<BoxCollider>(); } }

	/// <summary>Makes this a toggle button in the given state.</summary>
	public void SetToggled(bool on)
	{
		m_IsToggle = true;
		isToggled = on;
	}

	public void UnToggle() { isToggled = false; }

	public void SetUpID(int id) { m_UpId = id; }
	public void SetDownID(int id) { m_DownId = id; }
	public void SetPressedID(int id) { m_PressedId = id; }

	/// <summary>
	/// What a touch on the button does: down, pressed (with the message to the target), up. A toggle
	/// raises its events before it flips. A disabled or hidden button, or one whose collider
	/// a modal screen switched off, ignores it.
	/// </summary>
	public bool Press()
	{
		BoxCollider box = GetComponent<BoxCollider>();
		if (!enabled || !gameObject.activeInHierarchy || box != null && !box.enabled)
		{
			Engine.Log("Button " + name + " ignores the press (disabled)");
			return false;
		}
		ShowSprite(m_DownId, buttonDownSprite);
		if (ButtonDownEvent != null) ButtonDownEvent(this);
		ShowSprite(m_PressedId, buttonPressedSprite);
		if (ButtonPressedEvent != null) ButtonPressedEvent(this);
		if (targetObject != null && !string.IsNullOrEmpty(messageName))
			targetObject.SendMessage(messageName, this);
		ShowSprite(m_UpId, buttonUpSprite);
		if (ButtonUpEvent != null) ButtonUpEvent(this);
		if (m_IsToggle) isToggled = !isToggled;
		return true;
	}

	void ShowSprite(int id, string spriteName)
	{
		tk2dBaseSprite sprite = GetComponent<tk2dBaseSprite>();
		if (sprite == null) return;
		if (id >= 0) sprite.spriteId = id;
		else if (!string.IsNullOrEmpty(spriteName)) sprite.spriteId = sprite.GetSpriteIdByName(spriteName);
	}
}
