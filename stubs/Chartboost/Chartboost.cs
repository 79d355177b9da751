// Stand-in for the Chartboost ad network SDK: shows no ad, logs that an interstitial was shown.
using UnityEngine;

namespace ChartboostSDK
{
	public sealed class CBLocation
	{
		readonly string m_Name;
		CBLocation(string name) { m_Name = name; }
		public static readonly CBLocation Default = new CBLocation("Default");
		public override string ToString() { return m_Name; }
	}

	public static class Chartboost
	{
		public static void showInterstitial(CBLocation location)
		{
			Engine.Log("Chartboost: interstitial shown at " + location);
		}
	}
}
