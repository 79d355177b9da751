using UnityEngine;

public class PluginCalls : MonoBehaviour
{
	public static void SendEmail ( string subject, string body ) {}
}
