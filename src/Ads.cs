using UnityEngine;
using ChartboostSDK;

/// <summary>
/// Shows the ad network's interstitial, unless remove-ads was bought ("RemoveAds" holds 91764536,
/// the value the menu checks).
/// </summary>
public class Ads : MonoBehaviour
{
	#region Singleton
	public static Ads Current;
	#endregion

	#region Private Variables
	private const int REMOVE_ADS = 91764536;
	private bool m_AdsRemoved;
	#endregion

	#region Mono
	void Awake()
	{
		Current = this;
		DontDestroyOnLoad(gameObject);
		CheckAds();
	}
	#endregion

	#region Methods
	public void ShowAd()
	{
		if (m_AdsRemoved)
		{
			Debug.Log("Ads removed: no interstitial");
			return;
		}
		Chartboost.showInterstitial(CBLocation.Default);
	}

	public void CheckAds()
	{
		m_AdsRemoved = PlayerPrefs.GetInt("RemoveAds") == REMOVE_ADS;
	}
	#endregion
}
