using UnityEngine;

/// <summary>
/// A quad whose four corners take their own colours, used as the dark fade behind dialogs and as
/// the full-screen fade. Setting color gives all four corners that colour.
/// </summary>
[RequireComponent(typeof(MeshRenderer))]
public class FourVertexGradient : tk2dGuiElement
{
	#region Public Variables
	public Color topLeft = Color.black;
	public Color topRight = Color.black;
	public Color bottomLeft = Color.black;
	public Color bottomRight = Color.black;
	#endregion

	#region Accessors
	public Color color
	{
		get { return topLeft; }
		set { topLeft = topRight = bottomLeft = bottomRight = value; }
	}
	#endregion
}
