using UnityEngine;

public class PluginCalls : MonoBehaviour
{
	/// <summary>
	/// Opens a new mail with this subject and body in the device's mail app.
	/// </summary>
	public static void SendEmail ( string subject, string body )
	{
		// Both parts are percent-escaped, so '&', '=' or spaces in them cannot split the mailto
		// query.
		Application.OpenURL ( "mailto:?subject=" + System.Uri.EscapeDataString ( subject ) + "&body=" + System.Uri.EscapeDataString ( body ) );
	}
}
