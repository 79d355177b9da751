/*
 * Starts billing setup and brings up the main menu after the splash. Start initialises the billing
 * plugin and runs coAnim, which loads the MainMenu scene additively, fades its menu in, hides the
 * splash background and destroys the ParentMenuScene object. Once billing reports support,
 * BillingSupported queries a fixed product list, initialises the Facebook and Twitter plugins and
 * unsubscribes itself. The inventory handler records an owned ad-removal purchase in PlayerPrefs.
 */
using System.Collections;
using UnityEngine;

public class SplashScreen : MonoBehaviour
{
	private Transform m_Transform;

	private tk2dSprite m_SplashScreen;
	
	private MainMenu m_MainMenu;

    public Transform cachedTransform
	{
        get { if ( m_Transform == null ) { m_Transform = transform; } return m_Transform; }
    }

	public tk2dSprite cachedSplashScreen
	{
        get { if ( m_SplashScreen == null ) m_SplashScreen = cachedTransform.GetComponent<tk2dSprite>(); return m_SplashScreen; }
    }
    private void Start ()
	{
		GoogleIAB.init( "YOUR_GOOGLE_PLAY_PUBLIC_KEY" );
		
		GoogleIABManager.billingSupportedEvent += BillingSupported;
		
		StartCoroutine ( coAnim () );
	}
	
	void BillingSupported ()
	{
		// Eight product ids; the last is the ad-removal product checked in the inventory handler.
		string[] skus = new string[]
		{ "uk.co.solvofen.bullhit.20000coinsandroid",
		  "uk.co.solvofen.bullhit.50000coinsandroid",
		  "uk.co.solvofen.bullhit.100000coinsandroid",
		  "uk.co.solvofen.bullhit.250000coinsandroid",
		  "uk.co.solvofen.bullhit.500000coinsandroid",
		  "uk.co.solvofen.bullhit.750000coinsandroid",
		  "uk.co.solvofen.bullhit.1000000coinsandroid",
		  "uk.co.solvofen.bullhit.removeads"
		};
		
		Debug.Log ( skus.Length + ( " SKUS" ));
		GoogleIAB.queryInventory( skus );
		
		GoogleIABManager.queryInventorySucceededEvent += HandleGoogleIABManagerqueryInventorySucceededEvent;
		
		// The social plugins are initialised only here, so only after billing support is reported.
		FacebookAndroid.init ( true );
		TwitterAndroid.init  ( "YOUR_TWITTER_CONSUMER_KEY", "YOUR_TWITTER_CONSUMER_SECRET" );
		
		GoogleIABManager.billingSupportedEvent -= BillingSupported;
	}

	void HandleGoogleIABManagerqueryInventorySucceededEvent (System.Collections.Generic.List<GooglePurchase> arg1, System.Collections.Generic.List<GoogleSkuInfo> arg2)
	{
		Debug.Log ( "There are " + arg2.Count + " items available" );
		Debug.Log ( "You have already purchased " + arg1.Count + " items" );
		
		foreach ( GooglePurchase p in arg1 )
		{
			if ( p.productId == "uk.co.solvofen.bullhit.removeads" )
			{
				Debug.Log ( "Already bought remove ads" );
				// Only the ad-removal product is recorded, as this fixed value under RemoveAds;
				// other owned products are just logged.
				PlayerPrefs.SetInt ( "RemoveAds", 91764536 );
				PlayerPrefs.Save();
			}
			else
			{
				Debug.Log ( "Already purchased " + p.productId );
			}
		}
	}

    IEnumerator coAnim ()
    {	
        yield return Resources.UnloadUnusedAssets();

        {
			// Loaded additively so the splash stays on screen while the menu scene arrives.
			yield return Application.LoadLevelAdditiveAsync( "MainMenu" );
			
			yield return new WaitForSeconds(0.5f);
			
			// Needs an object named MainMenu with a MainMenu component in the loaded scene.
			m_MainMenu = GameObject.Find ( "MainMenu" ).GetComponent<MainMenu>();
			
			yield return StartCoroutine ( coAnimPerform() );

			Destroy ( GameObject.Find ( "ParentMenuScene" ) );
        }

        yield return Resources.UnloadUnusedAssets();
    }

	public IEnumerator coAnimPerform ()
	{
		tk2dSprite bg = cachedTransform.FindChild ( "BG" ).GetComponent<tk2dSprite>();
		
		m_MainMenu.menuSpritesAnimationType = AppearAnimationType.FadeIn;
		m_MainMenu.AppearAndEnable ();
		
		bg.renderer.enabled = false;

		yield return new WaitForSeconds ( 1f );
		
		yield return Resources.UnloadUnusedAssets ();
	}
	
	IEnumerator SetAnimation ()
	{
		// The int Range excludes its upper bound, so rand is 1 or 2, one case each.
		int rand = Random.Range ( 1, 3 );
		
		switch ( rand )
		{	case 1:
					m_MainMenu.menuSpritesAnimationType = AppearAnimationType.FadeIn;
				break;
			case 2:
					m_MainMenu.menuSpritesAnimationType = AppearAnimationType.ComeFromLeft;
				break;
		}
		
		yield return 0;
	}
	
}
