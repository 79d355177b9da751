/*
 * Runs the in-run HUD and overlay screens of the game: the pause menu with its high-score,
 * settings and objectives/stats panels, the continue-or-game-over flow after death, the attack
 * zone mode, and a coin shop whose real-money packs go through the GoogleIAB plugin. Each UI piece
 * is reached through a lazily cached property at the end of the class, which finds a child by path
 * under this transform once and keeps it. Screens are shown and hidden by flipping renderer and
 * button enabled flags on those cached arrays. Buttons call methods by their messageName string,
 * so many handlers rewrite messageName to route the next press of a shared button, and
 * GameManager.Current.backID is zeroed at the start of a transition and set to a screen code at
 * its end. Coins, scores, lives and settings persist in PlayerPrefs.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Globalization;

/// <summary>
/// The m_ fields below back the cached properties in the Cache and IAP regions. Each is filled on
/// first read and reused afterwards; for single components Unity's overloaded null check also
/// reports a destroyed object as null, so the lookup runs again, while the arrays are filled once
/// and never refreshed.
/// </summary>
public class CustomGUI : MonoBehaviour {
	
	private Transform m_Transform;

	private tk2dButton m_PauseButton;

	private Transform m_LowerLeftTrans;
	private Transform m_LowerRightTrans;
	private Transform m_UpperLeftTrans;
	private Transform m_UpperRightTrans;
	private tk2dGuiElement[] m_PauseAssets;
	private tk2dGuiElement[] m_GeneralAssets;
	private CloudTiler m_CloudTiler;
	private TestBullMover m_Bull;
	private TutorialBull m_TutorialBull;
	private tk2dGuiElement[] m_UIAssets;
	private tk2dTextMesh m_ScoreText;
	private tk2dTextMesh m_MultiplierText;
	private tk2dTextMesh m_HumansKilledText;
	private tk2dGuiElement[] m_GameOverAssets;
	private tk2dGuiElement[] m_ContinuePlayingAssets;
	private tk2dGuiElement[] m_DoubleUpAssets;
	private tk2dGuiElement[] m_ShopDialogAssets;
	private tk2dTextMesh m_TotalCoins;
	private tk2dGuiElement[] m_BuyMoreCoinsAssets;
	private tk2dGuiElement[] m_BuyMoreCoinsAssetsShop;
	private tk2dGuiElement[] m_PuchaseFeedbackAssets;
	private tk2dGuiElement[] m_HighScoreSprites;
	private tk2dGuiElement[] m_SettingsSprites;
	private tk2dButton m_BackButton;
	private tk2dButton m_SoundButton;

	/// <summary>
	/// Gate ItemPressed and CoinPackPressed. BuyMoreCoins opens the coin packs (coins true, items
	/// false), DoneBuyingCoins swaps them back, ToggleIAPAssets sets canPressItem, and
	/// CoinPackPressed clears canPressCoins until HideFeedback sets it again.
	/// </summary>
	private bool canPressItem = true;
	private bool canPressCoins = true;
	private tk2dGuiElement[] m_AttackZoneAssets;
	private AttackZoneBull m_WeaponCollider;
	private TiledAttackZoneController m_AttackZoneController;
	private tk2dButton m_BloodButton;
	private tk2dButton m_VibrateButton;
	private tk2dTextMesh m_BloodText;
	private tk2dTextMesh m_VibrateText;
	private tk2dButton m_ControlsButton;
	private tk2dTextMesh m_ControlsText;
	private tk2dGuiElement[] m_AchievementsAssets;
	private tk2dGuiElement[] m_StatsAssets;
	private tk2dButton m_StatsButton;
	private FourVertexGradient m_AchFade;
	private tk2dSprite m_NewHighScore;
	private ParticleEmitter m_NewHighScoreEffect;
	private ParticleEmitter m_ObjectiveDoneEffect;
	/// <summary>
	/// Coin count of the pack pressed last in CoinPackPressed; AddCoins and the coin purchase
	/// handlers read it when the store reports back.
	/// </summary>
	private int currentAmount;
	/// <summary>
	/// Price of the item waiting in the confirm dialog; ItemPressed sets it to 0 on the free first
	/// purchase, which ConfirmBuy reads as "deduct nothing".
	/// </summary>
	private int currentCoins;
	private ItemType currentItem;
	private tk2dScrollView m_IAPAssetScroll;
	private tk2dGuiElement[] m_IAPCoinsAssets;
	private tk2dScrollView m_IAPCoinAssetScroll;
	private FourVertexGradient m_IAPFade;
	private tk2dGuiElement[] m_IAPAssets;
	public GameMaster gameMaster;
	public float xPos = 0;
	public float xScale = 0;
	public float yPos = 768;
	
	public TiledLevelController levelController;
	
	public Camera perspCam;

	public float originalPers = 0;
	
	/// <summary>
	/// While true, coContinue holds its countdown. BuyMoreLifes and BuyExtraLifes set it; Cancel,
	/// HideAndWait, HideFeedback3Lives and ContinuePlaying clear it.
	/// </summary>
	public bool pause;
	/// <summary>
	/// Cleared by PlayerDead and set by ContinuePlaying; coContinue checks it when its countdown
	/// ends so a run that was continued does not fall through to the game-over screen.
	/// </summary>
	public bool alreadyResumed;

	/// <summary>
	/// Attack zone level, raised by AttackZoneEnable up to 3. It picks the speed-line colour and
	/// how many ATWeaponController objects are switched: two per level, so level 2 switches four.
	/// </summary>
	public int attackZones;

	/// <summary>
	/// Prefix for the speed-line sprite name, giving e.g. "Green-speed-lines".
	/// </summary>
	public string attackZoneColour;
	private Transform m_GenericFeedbackDialog;
	private tk2dTextMesh m_FeedbackText;
	private tk2dSlicedSprite m_FeedbackBackground;
	private tk2dButton m_FeedbackBackgroundButton;

	/// <summary>
	/// When the bull has dress-up on, its hat selection buttons are turned back on each time this
	/// component is enabled.
	/// </summary>
	void OnEnable(){
		if(cachedBull){
			if(cachedBull.dressup){
				foreach(tk2dGuiElement _element in cachedBull.cachedHatSelection){
					if(_element.cachedButton){
						_element.cachedButton.enabled = true;
					}
				}
			}
		}
	}
	
	#region Begin Gui
	//Function to set up the GUI
	public void Begin(){
		// Pressing the sound button calls SoundManager's Mute; the toggle shows the unmuted state.
		// Its renderer stays hidden here because the button is also element 4 of cachedPauseAssets
		// and appears only with the pause menu.
		cachedSoundButton.ButtonPressedEvent += SoundManager.Current.Mute;
		cachedSoundButton.SetToggled(!SoundManager.Current.isMuted);
		cachedSoundButton.cachedRenderer.enabled = false;
		
		// Reposition runs as a coroutine, so the on-screen anchors are enabled over the following
		// frames rather than all within Begin.
		StartCoroutine(Reposition());
		
		// Shows the score multiplier, e.g. MULTIPLIER 3 gives "X3"; tk2d text changes take effect
		// only after Commit.
		cachedMultiplierText.text = "X" + GameManager.Current.MULTIPLIER.ToString();
		cachedMultiplierText.Commit();
		cachedMultiplierText.cachedRenderer.enabled = true;
		
		// Sets isBlockable on every active tk2dButton found in the scene, not only the ones under
		// this GUI.
		tk2dButton[] buttons = GetAllButtonsInScene();
		foreach(tk2dButton button in buttons){
			button.isBlockable = true;
		}
		
		foreach(tk2dGuiElement element in cachedUIAssets){
			if(element.cachedRenderer){
				element.cachedRenderer.enabled = true;
			}
		}
		// In the tutorial the Bull object carries a TutorialBull instead of a TestBullMover, so
		// this check fails and neither the level controller nor the lives purchase listeners are
		// switched on.
		if(cachedBull){
			levelController.enabled = true;
			Listeners(true);
		}
	}
	
	/// <summary>
	/// Adds or removes the handlers for the three-lives purchase. The GoogleIABManager events are
	/// static, so handlers stay attached after this object goes away unless removed; the quit,
	/// play-again and tournament paths call Listeners(false) before the scene is torn down, and
	/// BuyMoreCoins swaps these for the coin handlers so a purchase result reaches one set.
	/// </summary>
	void Listeners(bool on){
		if(on){
			GoogleIABManager.purchaseSucceededEvent += HandleGoogleIABManagerpurchaseSucceededEvent3Lives;	// purchase
			GoogleIABManager.purchaseFailedEvent += HandleGoogleIABManagerpurchaseFailedEvent3Lives;
			GoogleIABManager.purchaseCompleteAwaitingVerificationEvent += HandleGoogleIABManagerpurchaseCompleteAwaitingVerificationEvent3Lives;
			GoogleIABManager.consumePurchaseSucceededEvent += HandleGoogleIABManagerconsumePurchaseSucceededEvent3Lives; //consume
			GoogleIABManager.consumePurchaseFailedEvent += HandleGoogleIABManagerconsumePurchaseFailedEvent3Lives;
		}
		else{
			GoogleIABManager.purchaseSucceededEvent -= HandleGoogleIABManagerpurchaseSucceededEvent3Lives;	// purchase
			GoogleIABManager.purchaseFailedEvent -= HandleGoogleIABManagerpurchaseFailedEvent3Lives;
			GoogleIABManager.purchaseCompleteAwaitingVerificationEvent -= HandleGoogleIABManagerpurchaseCompleteAwaitingVerificationEvent3Lives;
			GoogleIABManager.consumePurchaseSucceededEvent -= HandleGoogleIABManagerconsumePurchaseSucceededEvent3Lives; //consume
			GoogleIABManager.consumePurchaseFailedEvent -= HandleGoogleIABManagerconsumePurchaseFailedEvent3Lives;
		}
	}
	
	/// <summary>
	/// Turns on the screen borders and every tk2dPositionOnScreen, one per frame because of the
	/// yield inside the loop, then fixes the perspective camera's field of view at 83 degrees.
	/// </summary>
	public IEnumerator Reposition(){
		
		ScreenBorders screenBord = FindObjectOfType(typeof(ScreenBorders)) as ScreenBorders;
		screenBord.enabled = true;
		screenBord.cachedBorderLeft.cachedRenderer.enabled =
			screenBord.cachedBorderRight.cachedRenderer.enabled = true;
		
		originalPers = 83.0f;
		
		// FindObjectsOfType returns only active objects, so anchors on inactive objects are left
		// as they are.
		tk2dPositionOnScreen[] elements = FindObjectsOfType(typeof(tk2dPositionOnScreen)) as tk2dPositionOnScreen[];
		
		foreach(tk2dPositionOnScreen ele in elements){
			ele.enabled = true;
			yield return true;
		}
		
		xScale = 1.125f;
		
		// originalPers ends at 83 whichever assignment is read, since it is copied from the field
		// of view just set.
		perspCam.fieldOfView = 83.0f;
		originalPers = perspCam.fieldOfView;
		yield return 0;
	}
	
	/// <summary>
	/// Looks the clip up by key in the sound box and plays it at the given volume; with no
	/// SoundManager present nothing plays.
	/// </summary>
	void PlaySound(string sound, float volume){
		if(SoundManager.Current){
			SoundManager.Current.PlaySound(SoundManager.Current.cachedSoundBox.GetSoundForKey(sound),volume);
		}
	}

	void PlaySound(string sound){
		if(SoundManager.Current){
			SoundManager.Current.PlaySound(SoundManager.Current.cachedSoundBox.GetSoundForKey(sound));
		}
	}	
	#endregion
		
	#region Pause Button
	//Toggle Pause Assets
	void TogglePauseAssets(bool par1){
		// Shows or hides every pause-menu element with its button and Move animation. The back
		// button gets the opposite state, so it appears exactly when a submenu replaces the pause
		// items, and the pause button follows par1.
		foreach(tk2dGuiElement element in cachedPauseAssets){
			if(element.cachedRenderer){
				element.cachedRenderer.enabled = par1;
			}
			if(element.cachedButton){
				element.cachedButton.enabled = par1;
			}
			if(element.cachedTransform.GetComponent<Move>()){
				element.cachedTransform.GetComponent<Move>().enabled = par1;
			}
		}
		cachedBackButton.cachedRenderer.enabled = !par1;
		cachedBackButton.enabled = !par1;
		cachedPauseButton.enabled = par1;
	}
	
	/// <summary>
	/// Started by the pause button through its messageName. Stops the bull (or the tutorial bull)
	/// and its tile mover, shows the pause menu over the general backdrop and switches the
	/// orthographic camera off; backID goes 0 during the change and 10 once the menu is up.
	/// </summary>
	public IEnumerator PausePressed(tk2dButton sender){
		GameManager.Current.backID = 0;
		PlaySound("button-pressed", 0.5f);
		if(cachedBull){
			cachedBull.Pause();
			cachedBull.tileMover.enabled = false;
		}
		else{
			cachedTutorialBull.Pause();
		}
		// The pause button is switched off so a second press cannot start the sequence again while
		// the menu is open.
		cachedPauseButton.enabled = false;
		foreach(tk2dGuiElement element in cachedPauseAssets){
			if(element.cachedRenderer){
				element.cachedRenderer.enabled = true;
			}
			if(element.cachedButton){
				element.cachedButton.enabled = true;
			}
			if(element.cachedTransform.GetComponent<Move>()){
				element.cachedTransform.GetComponent<Move>().enabled = true;
			}
		}
		
		// Element 5 of the general assets is the shared title sprite; ToggleGameOVer sets it to
		// the game-over title, so the pause title is set again each time.
		cachedGeneralAssets[5].cachedSprite.spriteId = 
			cachedGeneralAssets[5].cachedSprite.GetSpriteIdByName("Paused-why-title");
		foreach(tk2dGuiElement element in cachedGeneralAssets){
			if(element.cachedRenderer){
				element.cachedRenderer.enabled = true;
			}
		}
		gameMaster.cachedOrthoCam.enabled = false;
		if(cachedBull){
			cachedBull.enabled = false;
		}
		else{
			cachedTutorialBull.enabled = false;
		}
		cachedCloudTiler.enabled = true;
		GameManager.Current.backID = 10;
		Debug.Log("Pause");
		yield return 0;
	}
	
	/// <summary>
	/// Reverses PausePressed: hides the pause menu, the backdrop and any coin-pack buttons, stops
	/// the cloud tiler, turns the camera and bull back on and resumes it. backID ends at 9.
	/// </summary>
	public void ResumePressed(tk2dButton sender){
		GameManager.Current.backID = 0;
		PlaySound("button-pressed", 0.5f);
		
		foreach(tk2dGuiElement element in cachedPauseAssets){
			if(element.cachedRenderer){
				element.cachedRenderer.enabled = false;
			}
			if(element.cachedButton){
				element.cachedButton.enabled = false;
			}
			if(element.cachedTransform.GetComponent<Move>()){
				element.cachedTransform.GetComponent<Move>().enabled = false;
			}
		}
		
		foreach(tk2dGuiElement element in cachedGeneralAssets){
			if(element.cachedRenderer){
				element.cachedRenderer.enabled = false;
			}
		}
		
		foreach(tk2dGuiElement element in cachedIAPCoinAssets){
			if(element.cachedButton){
				element.cachedButton.enabled = false;
			}
		}
		
		cachedCloudTiler.enabled = false;
		gameMaster.cachedOrthoCam.enabled = true;
		if(cachedBull){
			cachedBull.enabled = true;
			cachedBull.Resume();
			cachedBull.tileMover.enabled = true;
		}
		else{
			cachedTutorialBull.enabled = true;
			cachedTutorialBull.Resume();
		}
		cachedPauseButton.enabled = true;
		Debug.Log("Resume");
		GameManager.Current.backID = 9;
	}
	
	/// <summary>
	/// Opens the high-score panel in place of the pause items; the back button is routed to
	/// BackPressed and backID ends at 11, the same code used by the settings and achievements
	/// panels.
	/// </summary>
	void HighscorePressed(tk2dButton sender){
		cachedBackButton.messageName = "BackPressed";
		GameManager.Current.backID = 0;
		PlaySound("button-pressed", 0.5f);
		TogglePauseAssets(false);
		GetScores();
		
		foreach(tk2dGuiElement element in cachedHighScoresSprites){
			if(element.cachedRenderer){
				element.cachedRenderer.enabled = true;
			}
			if(element.cachedButton){
				element.cachedButton.enabled = true;
			}
		}
		GameManager.Current.backID = 11;
	}
	
	void GameCenterPressed(){
		PlaySound("button-pressed", 0.5f);
	}
	
	/// <summary>
	/// Flips blood on or off and stores it under "Blood" as 1 or 0; unlike ToggleControls, no
	/// PlayerPrefs.Save follows here.
	/// </summary>
	void BloodPressed(){
		PlaySound("button-pressed", 0.5f);
		if(GameManager.Current.isBloodOn){
			GameManager.Current.isBloodOn = false;
			PlayerPrefs.SetInt("Blood",0);
			cachedBloodText.text = "Blood is off!";
		}
		else{
			GameManager.Current.isBloodOn = true;
			PlayerPrefs.SetInt("Blood",1);
			cachedBloodText.text = "Blood is on!";
		}
		
		cachedBloodText.Commit();
	}
	
	/// <summary>
	/// Swipe becomes Tilt (stored as 1) and anything else becomes Swipe (stored as 2); Swipe is
	/// labelled "Tap". The choice is copied to the bull so it takes effect in the running game.
	/// </summary>
	void ToggleControls(){
		if(GameManager.Current.controlType == ControlsType.Swipe){
			GameManager.Current.controlType = ControlsType.Tilt;
			cachedControlsText.text = "Control - Tilt";
			PlayerPrefs.SetInt("Controls", 1);
		}
		else{
			GameManager.Current.controlType = ControlsType.Swipe;
			cachedControlsText.text = "Control - Tap";
			PlayerPrefs.SetInt("Controls", 2);
		}
		PlayerPrefs.Save();
		if(cachedBull){
			cachedBull.controlType = GameManager.Current.controlType;
		}
		cachedControlsText.Commit();
	}
	
	/// <summary>
	/// Flips vibration and stores it under "vibrate" as 1 or 0, then updates the label.
	/// </summary>
	void VibratePressed(){
		PlaySound("button-pressed", 0.5f);
		
		if(GameManager.Current.vibrate){
			GameManager.Current.vibrate = false;
			PlayerPrefs.SetInt("vibrate",0);
			cachedVibrateText.text = "Vibrate is off!";
		}
		else{
			GameManager.Current.vibrate = true;
			PlayerPrefs.SetInt("vibrate",1);
			cachedVibrateText.text = "Vibrate is on!";
		}
		cachedVibrateText.Commit();
	}
	
	/// <summary>
	/// Missing keys read as 0. The "#,0" format with the invariant culture groups thousands with
	/// commas and still prints a zero, e.g. 1234567 gives "1,234,567" and 0 gives "0".
	/// </summary>
	void GetScores(){
		int latest = PlayerPrefs.GetInt("LatestScore");
		int pb = PlayerPrefs.GetInt("PB");
		
		cachedHighScoresSprites[1].cachedText.text = latest.ToString("#,0",CultureInfo.InvariantCulture);
		cachedHighScoresSprites[2].cachedText.text = pb.ToString("#,0",CultureInfo.InvariantCulture);
		
		cachedHighScoresSprites[1].cachedText.Commit();
		cachedHighScoresSprites[2].cachedText.Commit();
	}
	
	/// <summary>
	/// Opens the settings panel, enabling its sliders for input, and rebuilds all three labels from
	/// the current GameManager state so they match whatever was changed before.
	/// </summary>
	void SettingsPressed(tk2dButton sender){
		cachedBackButton.messageName = "BackPressed";
		GameManager.Current.backID = 0;
		PlaySound("button-pressed", 0.5f);
		TogglePauseAssets(false);

		foreach(tk2dGuiElement element in cachedSettingsSprites){
			if(element.cachedRenderer){
				element.cachedRenderer.enabled = true;
			}
			if(element.cachedButton){
				element.cachedButton.enabled = true;
			}
			if(element.cachedSlider){
				element.cachedSlider.enabled = true;
				element.cachedSlider.acceptInput = true;
			}
		}
		cachedControlsButton.enabled =
			cachedVibrateButton.enabled = true;
		// The blood button responds only once VILE is above 0, the counter ItemPressed also uses
		// to treat the Vile item as owned.
		if(GameManager.Current.VILE > 0){
			cachedBloodButton.enabled = true;
		}
		if(GameManager.Current.controlType == ControlsType.Tilt){
			cachedControlsText.text = "Control - Tilt";
		}
		else{
			cachedControlsText.text = "Control - Tap";
		}

		cachedControlsText.Commit();

		if(GameManager.Current.isBloodOn){
			cachedBloodText.text = "Blood is on!";
		}
		else{
			cachedBloodText.text = "Blood is off!";
		}
		
		cachedBloodText.Commit();
		
		if(GameManager.Current.vibrate){
			cachedVibrateText.text = "Vibrate is on!";
		}
		else{
			cachedVibrateText.text = "Vibrate is off!";
		}
		cachedVibrateText.Commit();
		
		GameManager.Current.backID = 11;
	}
	#endregion
	
	#region Achievements


	/// <summary>
	/// Fills the objectives panel from OBJECTIVE_NUMBER and the stored counters. Example: objective
	/// 3 gives a multiplier of 6 and a target of 60; with HUMANS_HIT at 45, resultP is 15 and the
	/// line reads "1. Hit 60 Humans. (15 Remaining)" beside a cross. A result of 0 or below shows a
	/// tick and "Objective Completed".
	/// </summary>
	void CheckObjectiveNumber(){
		int objNumber = GameManager.Current.OBJECTIVE_NUMBER;
		int multi;
		int objectiveMax;

		int resultP;
		int resultW;
		int resultH;

		multi = objNumber * 2;

		objectiveMax = objNumber * 20;


		resultP = objectiveMax - PlayerPrefs.GetInt("HUMANS_HIT");
		resultW = objectiveMax - PlayerPrefs.GetInt("WEAPONS_AVOIDED");
		resultH = objectiveMax - PlayerPrefs.GetInt("FOOD_COLLECTED");


		// The "#,#" format prints nothing for zero, so an objective number of 0 would show
		// "Objective :".
		cachedAchievementAssets[0].cachedText.text = "Objective " + objNumber.ToString("#,#",CultureInfo.InvariantCulture) + ":";
		cachedAchievementAssets[0].cachedText.Commit();

		cachedAchievementAssets[1].cachedText.text = "Complete the objectives to multiply your score by  "+multi.ToString("#,#",CultureInfo.InvariantCulture) + "!!";
		cachedAchievementAssets[1].cachedText.Commit();

		// Elements 2 to 4 are the three objective texts and 6 to 8 their outcome sprites; all
		// three sprite ids are looked up by name through element 6's sprite, so the outcome
		// sprites are expected to share its collection.
		if(resultP > 0){
			cachedAchievementAssets[6].cachedSprite.spriteId = 
				cachedAchievementAssets[6].cachedSprite.GetSpriteIdByName("cross");
			cachedAchievementAssets[2].cachedText.text= "1. Hit "+ objectiveMax.ToString("#,#",CultureInfo.InvariantCulture)+ " Humans. (" + resultP.ToString("#,#",CultureInfo.InvariantCulture) + " Remaining)";
		}
		else{
			cachedAchievementAssets[6].cachedSprite.spriteId = 
				cachedAchievementAssets[6].cachedSprite.GetSpriteIdByName("tick");
			cachedAchievementAssets[2].cachedText.text= "1. Objective Completed. (" + 0 + " Remaining)";
		}
		cachedAchievementAssets[2].cachedText.Commit();

		if(resultW > 0){
			cachedAchievementAssets[7].cachedSprite.spriteId = 
				cachedAchievementAssets[6].cachedSprite.GetSpriteIdByName("cross");
			cachedAchievementAssets[3].cachedText.text= "2. Avoid "+ objectiveMax.ToString("#,#",CultureInfo.InvariantCulture)+ " Weapons. (" + resultW.ToString("#,#",CultureInfo.InvariantCulture) + " Remaining)";
		}
		else{
			cachedAchievementAssets[7].cachedSprite.spriteId = 
				cachedAchievementAssets[6].cachedSprite.GetSpriteIdByName("tick");
			cachedAchievementAssets[3].cachedText.text= "2.  Objective Completed. (" + 0 + " Remaining)";
		}
		cachedAchievementAssets[3].cachedText.Commit();

		if(resultH > 0){
			cachedAchievementAssets[8].cachedSprite.spriteId = 
				cachedAchievementAssets[6].cachedSprite.GetSpriteIdByName("cross");
			cachedAchievementAssets[4].cachedText.text= "3. Collect "+ objectiveMax.ToString("#,#",CultureInfo.InvariantCulture)+ " Items. (" + resultH.ToString("#,#",CultureInfo.InvariantCulture) + " Remaining)";
		}
		else{
			cachedAchievementAssets[8].cachedSprite.spriteId = 
				cachedAchievementAssets[6].cachedSprite.GetSpriteIdByName("tick");
			cachedAchievementAssets[4].cachedText.text= "3. Objective Completed. (" + 0 + " Remaining)";
		}
		cachedAchievementAssets[4].cachedText.Commit();


	}
	/// <summary>
	/// Writes each counter into the Amount text at the even indexes 2 to 16 of cachedStatsAssets;
	/// the odd indexes are the labels, 0 is the background and 17 the arrow.
	/// </summary>
	void CheckAchievements(){
		cachedStatsAssets[2].cachedText.text = GameManager.Current.LIVES.ToString();
		cachedStatsAssets[4].cachedText.text = GameManager.Current.RAGESECONDS_15.ToString();
		cachedStatsAssets[6].cachedText.text = GameManager.Current.RAGESECONDS_30.ToString();
		cachedStatsAssets[8].cachedText.text = GameManager.Current.RAGESECONDS_60.ToString();
		cachedStatsAssets[10].cachedText.text = GameManager.Current.DOUBLEUP.ToString();
		cachedStatsAssets[12].cachedText.text = GameManager.Current.FULLON.ToString();
		cachedStatsAssets[14].cachedText.text = GameManager.Current.STEAKANDCHIPS.ToString();
		cachedStatsAssets[16].cachedText.text = GameManager.Current.PLAYDRESSUP.ToString();

		cachedStatsAssets[2].cachedText.Commit();
		cachedStatsAssets[4].cachedText.Commit();
		cachedStatsAssets[6].cachedText.Commit();
		cachedStatsAssets[8].cachedText.Commit();
		cachedStatsAssets[10].cachedText.Commit();
		cachedStatsAssets[12].cachedText.Commit();
		cachedStatsAssets[14].cachedText.Commit();
		cachedStatsAssets[16].cachedText.Commit();
	}
	/// <summary>
	/// Hides the pause items, routes back to BackPressed and opens the objectives panel on the next
	/// coroutine step.
	/// </summary>
	void AchievmentsPressed(tk2dButton sender){
		cachedBackButton.messageName = "BackPressed";
		GameManager.Current.backID = 0;
		PlaySound("button-pressed", 0.5f);
		TogglePauseAssets(false);
		StartCoroutine(coEnterAchievements(sender));
	}
	IEnumerator coEnterAchievements(tk2dButton sender){
		// The pressed button stays off until BackPressed calls TogglePauseAssets(true), which
		// re-enables every pause-menu button.
		sender.enabled = false;
		CheckObjectiveNumber();
		foreach(tk2dGuiElement element in cachedAchievementAssets){
			if(element.cachedRenderer){
				element.cachedRenderer.enabled = true;
			}
			if(element.cachedButton){
				element.cachedButton.enabled = true;
			}	
		}
		cachedStatsButton.enabled = true;
		cachedStatsButton.cachedRenderer.enabled = true;

		// Element 17 is the arrow on the stats tab; coStatsPressed and coStatsClose flip it to
		// show which way the tab moves next.
		cachedStatsAssets[17].cachedSprite.cachedRenderer.enabled = true;

		GameManager.Current.backID = 11;

		yield return 0;
	}
	
	/// <summary>
	/// Opens the stats panel in two half-second phases: the panel's parent slides on local y from
	/// -2200 to -1200, then every stats text fades from transparent to opaque. The texts are made
	/// transparent and visible first so they do not flash before the fade.
	/// </summary>
	IEnumerator coStatsPressed(){
		GameManager.Current.backID = 0;
		PlaySound("button-pressed", 0.5f);
		CheckAchievements();
		cachedAchFade.cachedRenderer.enabled = true;
		// The stats button is off while the animation runs, so a second press cannot start a
		// competing coroutine.
		cachedStatsButton.enabled = false;
		cachedStatsAssets[0].cachedTransform.parent.localPosition = 
			new Vector3(cachedStatsAssets[0].cachedTransform.parent.localPosition.x,cachedStatsAssets[0].cachedTransform.parent.localPosition.y,cachedStatsAssets[0].cachedTransform.parent.localPosition.z);
		
		foreach(tk2dGuiElement element in cachedStatsAssets){
			if(element.cachedText){
				element.cachedText.color = new Color(0,0,0,0);
				element.cachedText.Commit();
				element.cachedRenderer.enabled = true;
			}
		}
		
		float t = 0;
		float duration = 0.5f;
		// Clamping t to duration makes the last step land exactly at progress 1, so the panel
		// finishes at -1200 however long the final frame was.
		while(t < duration){
			t += Time.deltaTime;
			if( t >= duration){
				t = duration;
			}
			float val = tk2dEasing.Ease(-2200,-1200,t/duration);
			
			cachedStatsAssets[0].cachedTransform.parent.localPosition = new Vector3(cachedStatsAssets[0].cachedTransform.parent.localPosition.x,
				val,cachedStatsAssets[0].cachedTransform.parent.localPosition.z);
			yield return 0;
			
		}
		
		t = 0;
		while(t < duration){
			t += Time.deltaTime;
			if( t >= duration){
				t = duration;
			}
			
			float val = tk2dEasing.Ease(0,1,t/duration);
			foreach(tk2dGuiElement element in cachedStatsAssets){
				if(element.cachedText){
					element.cachedText.color = new Color(val,val,val,val);
					element.cachedText.Commit();
				}
			}
			yield return 0;
		}
		// A y scale of -1 flips the arrow, and the button's next press now runs coStatsClose;
		// backID 12 marks the stats panel as open.
		cachedStatsAssets[17].cachedTransform.localScale = new Vector3(1,-1,1);
		cachedStatsButton.enabled = true;
		cachedStatsButton.messageName = "coStatsClose";
		GameManager.Current.backID = 12;
	}
	
	/// <summary>
	/// Reverse of coStatsPressed: texts fade out, the panel slides back to -2200, the texts are
	/// hidden, the arrow unflips and the button is routed to coStatsPressed again, leaving backID
	/// at 11.
	/// </summary>
	public IEnumerator coStatsClose(){
		GameManager.Current.backID = 0;
		PlaySound("button-pressed", 0.5f);
		cachedStatsButton.enabled = false;
		float t = 0;
		float duration = 0.5f;
		
		while(t < duration){
			t += Time.deltaTime;
			if( t >= duration){
				t = duration;
			}
			
			float val = tk2dEasing.Ease(1,0,t/duration);
			foreach(tk2dGuiElement element in cachedStatsAssets){
				if(element.cachedText){
					element.cachedText.color = new Color(val,val,val,val);
					element.cachedText.Commit();
				}
			}
			yield return 0;
		}
		
		t = 0;
		while(t < duration){
			t += Time.deltaTime;
			if( t >= duration){
				t = duration;
			}
			float val = tk2dEasing.Ease(-1200,-2200,t/duration);
			
			cachedStatsAssets[0].cachedTransform.parent.localPosition = new Vector3(cachedStatsAssets[0].cachedTransform.parent.localPosition.x,
				val,cachedStatsAssets[0].cachedTransform.parent.localPosition.z);
			yield return 0;
			
		}
		
		foreach(tk2dGuiElement element in cachedStatsAssets){
			if(element.cachedText){
				element.cachedRenderer.enabled = false;
			}
		}
		cachedStatsAssets[17].cachedTransform.localScale = new Vector3(1,1,1);
		cachedStatsButton.enabled = true;
		cachedAchFade.cachedRenderer.enabled = false;
		cachedStatsButton.messageName = "coStatsPressed";
		GameManager.Current.backID = 11;
	}
	#endregion
	
	/// <summary>
	/// Returns from any submenu to the pause items. It hides the settings, high-score and
	/// objectives panels together, so it works whichever one was open, and ends with backID 10.
	/// </summary>
	public void BackPressed(tk2dButton sender){
		GameManager.Current.backID = 0;
		PlaySound("button-pressed", 0.5f);
		
		TogglePauseAssets(true);
		cachedControlsButton.enabled =
			cachedBloodButton.enabled =
			cachedVibrateButton.enabled =false;		
		foreach(tk2dGuiElement element in cachedSettingsSprites){
			if(element.cachedRenderer){
				element.cachedRenderer.enabled = false;
			}
			if(element.cachedButton){
				element.cachedButton.enabled = false;
			}
			if(element.cachedSlider){
				element.cachedSlider.enabled = false;
				element.cachedSlider.acceptInput = false;
			}
		}
		foreach(tk2dGuiElement element in cachedHighScoresSprites){
			if(element.cachedRenderer){
				element.cachedRenderer.enabled = false;
			}
			if(element.cachedButton){
				element.cachedButton.enabled = false;
			}
			if(element.cachedSlider){
				element.cachedSlider.enabled = false;
				element.cachedSlider.acceptInput = false;
			}
		}
		foreach(tk2dGuiElement element in cachedAchievementAssets){
			if(element.cachedRenderer){
				element.cachedRenderer.enabled = false;
			}
			if(element.cachedButton){
				element.cachedButton.enabled = false;
			}
			if(element.cachedSlider){
				element.cachedSlider.enabled = false;
				element.cachedSlider.acceptInput = false;
			}
		}
		cachedStatsButton.enabled = false;
		cachedStatsAssets[17].cachedSprite.cachedRenderer.enabled = false;
		cachedStatsButton.cachedRenderer.enabled = false;
		GameManager.Current.backID = 10;
	}
	
	/// <summary>
	/// Leaves the run for the menu. Order matters: listeners are removed and the button disabled
	/// first, LoadingScene is loaded additively and awaited, the game scene plays its disappear
	/// animation, the loading screen animates in to cover it, and only then is GameScene destroyed
	/// before the loading screen animates out.
	/// </summary>
	IEnumerator QuitPressed(tk2dButton sender){
		PlaySound("button-pressed", 0.5f);
		Listeners(false);
		sender.enabled = false;
		if(SoundManager.Current){
			// The music fade runs as its own coroutine and is not awaited, so it overlaps the
			// scene load.
			StartCoroutine(SoundManager.Current.coFadeOutMusic(0.5f));
		}
		yield return Application.LoadLevelAdditiveAsync("LoadingScene");
		// Found by name, so an object called "GameScene" with a GameMaster must still exist at
		// this point; this local shadows the gameMaster field.
		GameMaster gameMaster = GameObject.Find("GameScene").GetComponent<GameMaster>();
		yield return StartCoroutine(gameMaster.DisappearAndDisable());
		LoadingScene loadingScene = GameObject.Find("LoadingScene").GetComponent<LoadingScene>();
		yield return StartCoroutine(loadingScene.coAnimIn());
		Destroy(GameObject.Find("GameScene"));
		loadingScene.AnimOut(true,false);
	}
	
	/// <summary>
	/// Same teardown as QuitPressed without the game scene's disappear animation; the different
	/// AnimOut arguments are what steer the loading screen to a new run instead of the menu.
	/// </summary>
	IEnumerator PlayAgain(tk2dButton sender){
		PlaySound("button-pressed", 0.5f);
		Listeners(false);
		if(SoundManager.Current){
			StartCoroutine(SoundManager.Current.coFadeOutMusic(1.0f));
		}
		sender.enabled = false;
		yield return Application.LoadLevelAdditiveAsync("LoadingScene");
		LoadingScene loadingScene = GameObject.Find("LoadingScene").GetComponent<LoadingScene>();
		yield return StartCoroutine(loadingScene.coAnimIn());
		Destroy(GameObject.Find("GameScene"));
		loadingScene.AnimOut(false,false);
	}
	
	/// <summary>
	/// Reached by messageName from the continue button, the lives-purchase success message and
	/// HideAndContinue. It hides every overlay, stops the named coContinue countdown, resumes the
	/// bull through its ContinuePlaying and uses up one Revive3x item.
	/// </summary>
	public void ContinuePlaying(){
		HideFeedback();
		ToggleGameOVer(false);
		ToggleContinue(false);
		pause = false;
		cachedBull.canTilt = false;
		cachedBull.ContinuePlaying();
		// StopCoroutine with a string stops only coroutines started with that string, which is how
		// PlayerDead starts coContinue; alreadyResumed backs this up should the countdown still
		// reach its end.
		StopCoroutine("coContinue");
		alreadyResumed = true;
		GameManager.Current.UseItem(ItemType.Revive3x);
	}
	
	/// <summary>
	/// Works out the final score, saves it, converts it to coins and shows the game-over screen.
	/// </summary>
	public void GameFinished(){
		int humans;
		// int.TryParse leaves 0 when the text does not parse, and its default style rejects group
		// separators, so HUD text such as "1,234" counts as 0.
		int.TryParse(cachedHumanScoreText.text, out humans);
		
		int score;
		int.TryParse(cachedScoreText.text, out score);
		
		// Example: 12 humans plus a score of 340 at multiplier 2 gives 704.
		int TotalScore = (humans + score) * GameManager.Current.MULTIPLIER;
		
		int pb = PlayerPrefs.GetInt("PB");
		int coins = PlayerPrefs.GetInt("coins");
		
		//Check High Score
		if(TotalScore > pb){
			// A new best replaces "PB" and shows the high-score sprite and particles; PostToGC
			// only runs on iPhone builds.
			PlayerPrefs.SetInt("PB", TotalScore);
			PlayerPrefs.Save();
			cachedNewHighScoreEffect.Emit();
			cachedNewHighScoreSprite.cachedRenderer.enabled = true;
			long storeThis = TotalScore;
			if(Application.platform == RuntimePlatform.IPhonePlayer){
				PostToGC(storeThis);
			}
		}
		//Save the Latest Score
		PlayerPrefs.SetInt("LatestScore",TotalScore);
		// LatestScore must be stored before FinaliseCoins, which reads it back from PlayerPrefs to
		// work out the coins earned.
		PlayerPrefs.Save();
		FinaliseCoins(1);
		
		// Elements 4 to 7 of cachedGameOverAssets are the value texts; the coins line shows the
		// value read at the start under "coins", a key separate from the "total_coins" balance.
		cachedGameOverAssets[4].cachedText.text = cachedHumanScoreText.text ;
		cachedGameOverAssets[5].cachedText.text = cachedScoreText.text;
		cachedGameOverAssets[6].cachedText.text = TotalScore.ToString("#,0",CultureInfo.InvariantCulture);
		cachedGameOverAssets[7].cachedText.text = coins.ToString();
		
		cachedGameOverAssets[7].cachedText.Commit();
		cachedGameOverAssets[4].cachedText.Commit();
		cachedGameOverAssets[5].cachedText.Commit();
		cachedGameOverAssets[6].cachedText.Commit();
		ToggleGameOVer(true);
	}
	/// <summary>
	/// Tournament end: the score is the plain sum of humans and score with no multiplier, stored in
	/// GameManager and passed on. The scene teardown matches QuitPressed.
	/// </summary>
	IEnumerator coTournamentFinishedSubmitScore ()
	{
		Listeners(false);
		int humans;
		int.TryParse (cachedHumanScoreText.text, out humans);
		
		int score;
		int.TryParse (cachedScoreText.text, out score);
		
		int TotalScore = humans + score;
		GameManager.Current.gameScore = TotalScore;
		if (SoundManager.Current) {
			StartCoroutine (SoundManager.Current.coFadeOutMusic (0.5f));
		}
		
		yield return Application.LoadLevelAdditiveAsync ("LoadingScene");
		GameMaster gameMaster = GameObject.Find ("GameScene").GetComponent<GameMaster> ();
		yield return StartCoroutine (gameMaster.DisappearAndDisable ());
		LoadingScene loadingScene = GameObject.Find ("LoadingScene").GetComponent<LoadingScene> ();
		yield return StartCoroutine (loadingScene.coAnimIn ());
		Debug.Log ("Anim In Done");
		Destroy (GameObject.Find ("GameScene"));
		Debug.Log ("Destroyed GameScene");
		// The last coroutine is started on the loading scene's component, so it runs under that
		// object rather than under the game scene being destroyed.
		yield return loadingScene.StartCoroutine (loadingScene.coLoadMenuFromSkillz(TotalScore));
	}
	
	public void TournamentFinished(){
		StartCoroutine(coTournamentFinishedSubmitScore());
	}
	
	/// <summary>
	/// Starts the continue countdown by name so ContinuePlaying can stop it by name.
	/// </summary>
	public void PlayerDead(){
		alreadyResumed = false;
		ToggleContinue(true);
		StartCoroutine("coContinue");
	}

	
	/// <summary>
	/// Shows or hides the game-over screen over the general backdrop. The double-up button only
	/// appears when the stored DOUBLEUP count is above 0, and is always hidden when the screen
	/// closes.
	/// </summary>
	void ToggleGameOVer(bool on){
		foreach(tk2dGuiElement element in cachedGameOverAssets){
			if(element.cachedRenderer){
				element.cachedRenderer.enabled = on;
			}
			if(element.cachedButton){
				element.cachedButton.enabled = on;
			}
		}
		
		foreach(tk2dGuiElement element in cachedGeneralAssets){
			if(element.cachedRenderer){
				element.cachedRenderer.enabled = on;
			}
		}
		if(on){
			if(PlayerPrefs.GetInt("DOUBLEUP") > 0){
				foreach(tk2dGuiElement element in cachedDoubleUpAsssets){
					if(element.cachedRenderer){
						element.cachedRenderer.enabled = on;
					}
					if(element.cachedButton){
						element.cachedButton.enabled = on;
					}
				}
			}
		}
		else{
			foreach(tk2dGuiElement element in cachedDoubleUpAsssets){
				if(element.cachedRenderer){
					element.cachedRenderer.enabled = on;
				}
				if(element.cachedButton){
					element.cachedButton.enabled = on;
				}
			}
		}
	
		// The coin total is refreshed from "total_coins" in both directions; when FinaliseCoins
		// has just started its count-up, that coroutine overwrites this text from the next frame
		// on.
		int coins = PlayerPrefs.GetInt("total_coins");
		cachedTotalCoins.text = coins.ToString("#,0",CultureInfo.InvariantCulture);
		foreach(tk2dGuiElement element in cachedBuyMoreCoinsAssets){
			if(element.cachedRenderer){
				element.cachedRenderer.enabled = on;
			}
		}
		cachedTotalCoins.Commit();
		// Sets the shared title sprite to the game-over title whether the screen is opening or
		// closing.
		cachedGeneralAssets[5].cachedSprite.spriteId = 
			cachedGeneralAssets[5].cachedSprite.GetSpriteIdByName("game-over-header-title");
	}
	
	/// <summary>
	/// Shows or hides the continue panel. The bull is paused in both cases; turning on freezes its
	/// movement, horn, animation, pickups and rage bull, while turning off re-enables only the rage
	/// bull, leaving the rest to the bull's own ContinuePlaying.
	/// </summary>
	void ToggleContinue(bool on){
		cachedBull.Pause();
		if(on){
			cachedBull.tileMover.enabled = !on;
			cachedBull.enabled = !on;
			cachedPauseButton.enabled = !on;
			cachedBull.hornButton.enabled = !on;
			cachedBull.animate = !on;
			foreach(tk2dGuiElement element in cachedBull.cachedPickups){
				if(element.cachedButton){
					element.cachedButton.enabled = !on;
				}
			}
			if(cachedBull.CheckRageBull()){
				cachedBull.rageBull.enabled = !on;
			}
		}
		else{
			if(cachedBull.CheckRageBull()){
				cachedBull.rageBull.enabled = !on;
			}
		}
		foreach(tk2dGuiElement element in cachedContinuePlayingAsssets){
			if(element.cachedRenderer){
				element.cachedRenderer.enabled = on;
			}
			// With 3 or more stored lives the panel's button continues the run and shows the
			// count, e.g. 5 gives "Lives Left: 5"; with fewer it is routed to BuyMoreLifes and
			// shows "No Lives Left!!". The Amount text is picked by its transform name.
			if(PlayerPrefs.GetInt("LIVES") >= 3){
				if(element.cachedButton){
					element.cachedButton.messageName = "ContinuePlaying";
					element.cachedButton.enabled = on;
				}
				if(element.cachedText && element.cachedTransform.name == "Amount"){
					element.cachedText.text = "Lives Left: " + PlayerPrefs.GetInt("LIVES").ToString();
					element.cachedText.Commit();
				}
			}
			else{
				if(element.cachedButton){
					element.cachedButton.messageName = "BuyMoreLifes";
					element.cachedButton.enabled = on;
				}
				if(element.cachedText && element.cachedTransform.name == "Amount"){
					element.cachedText.text = "No Lives Left!!";
					element.cachedText.Commit();
				}
			}
		}
	}
	
	/// <summary>
	/// Five-second countdown shown in element 4, the Time text. When it runs out without a
	/// continue, the panel is hidden and the run ends through GameFinished.
	/// </summary>
	IEnumerator coContinue(){
		float t = 0;
		float duration = 5.0f;
		while(t < duration){
			t += Time.deltaTime;
			if( t >= duration){
				t = duration;
			}
			// t has already moved on by this frame's delta before the hold, and while pause is
			// true the countdown stands still in real time.
			while(pause){
				yield return 0;
			}
			// Restores normal game speed if anything lowered Time.timeScale, so the countdown is
			// not slowed down.
			if(Time.timeScale < 1){
				Time.timeScale = 1;
			}
			float count = duration - t;
			// "n2" follows the current culture and keeps two decimals, e.g. 3.2671 becomes "3.27";
			// the final frame shows "0.00".
			cachedContinuePlayingAsssets[4].cachedText.text = count.ToString("n2");
			cachedContinuePlayingAsssets[4].cachedText.Commit();
			yield return 0;
		}
		if(!alreadyResumed){
			ToggleContinue(false);
			GameFinished();
		}

	}
	
	/// <summary>
	/// Adds LatestScore divided by i to the coin balance, with integer division. Example: total
	/// 1000 and LatestScore 704 with i 1 gives 1704. After a double up LatestScore is 1408 and i is
	/// 2, so another 704 is added. No PlayerPrefs.Save is called here.
	/// </summary>
	void FinaliseCoins(int i){
		
		int pCoins = PlayerPrefs.GetInt("total_coins");
		int amount = PlayerPrefs.GetInt("LatestScore");
		int finalAmount = pCoins + (amount / i);

		// The count-up only animates the display; the new balance is written straight after.
		StartCoroutine(coAddUpNumbers(pCoins,amount/i));
		PlayerPrefs.SetInt("total_coins",finalAmount);
	}
	
	/// <summary>
	/// Eases the shown balance from previousCoins to previousCoins + coinsToAdd over two seconds
	/// and plays the coin sound on every frame of it.
	/// </summary>
	IEnumerator coAddUpNumbers(int previousCoins,int coinsToAdd){
		float t = 0;
		float duration = 2.0f;
		float coins = previousCoins;
		
		while(t < duration){
			t += Time.deltaTime;
			if(t >= duration){
				t = duration;
			}
			float newCoinsToAdd = tk2dEasing.Ease(0,coinsToAdd,t/duration);
			coins = previousCoins + newCoinsToAdd;
			cachedTotalCoins.text = coins.ToString("#,0",CultureInfo.InvariantCulture);
			cachedTotalCoins.Commit();
			
			if(SoundManager.Current){
				SoundManager.Current.PlaySound(SoundManager.Current.cachedSoundBox.GetSoundForKey("CoinCollected"));
			}
			
			yield return 0;
		}
	}
	
	/// <summary>
	/// Only logs the score.
	/// </summary>
	void PostToGC(long score){
		Debug.Log("New High: " + score);
	}
	
	/// <summary>
	/// Doubles the stored LatestScore, checks it against the best, adds coins for the doubled half,
	/// and spends one DoubleUp item. The button is dimmed to half alpha and disabled, so it can be
	/// used once per game-over screen.
	/// </summary>
	public void DoubleUpPressed(){
		PlaySound("button-pressed", 0.5f);
		int previousScore = PlayerPrefs.GetInt("LatestScore");
		cachedDoubleUpAsssets[0].cachedSprite.color = 
			new Color(1,1,1,0.5f);
		previousScore *= 2;
		int pb = PlayerPrefs.GetInt("PB");
		//Check High Score
		if(previousScore > pb){
			PlayerPrefs.SetInt("PB", previousScore);
			PlayerPrefs.Save();
			cachedNewHighScoreEffect.Emit();
			cachedNewHighScoreSprite.cachedRenderer.enabled = true;
			long storeThis = previousScore;
			if(Application.platform == RuntimePlatform.IPhonePlayer){
				PostToGC(storeThis);
			}
		}
		//Save the Latest Score
		PlayerPrefs.SetInt("LatestScore",previousScore);
		PlayerPrefs.Save();
		FinaliseCoins(2);
		cachedGameOverAssets[6].cachedText.text = previousScore.ToString("#,0",CultureInfo.InvariantCulture);
		cachedGameOverAssets[6].cachedText.Commit();
		foreach(tk2dGuiElement element in cachedDoubleUpAsssets){
			if(element.cachedButton){
				element.cachedButton.enabled = false;
			}
		}
		GameManager.Current.UseItem(ItemType.DoubleUp);
	}
	
	/// <summary>
	/// on true enters the attack zone: HUD buttons, bull movement and collider, humans, weapons and
	/// their pointers, used pickups and both game cameras are switched off, while the speed lines,
	/// the attack-zone bull, the zone's weapons and the zone controller are switched on. on false
	/// reverses all of this.
	/// </summary>
	void ToggleAttackZoneStuff(bool on){
		HumanController[] humans = 
			FindObjectsOfType(typeof(HumanController)) as HumanController[];
		
		WeaponController[] weps =
			FindObjectsOfType(typeof(WeaponController)) as WeaponController[];
		
		WeaponPointer[] weppoint = 
			FindObjectsOfType(typeof(WeaponPointer)) as WeaponPointer[];
		
		// The rage bull is re-enabled on exit but not disabled on entry.
		foreach(tk2dGuiElement element in cachedUIAssets){
			if(element.cachedButton){
				element.cachedButton.enabled = !on;
			}
		}
		cachedBull.tileMover.enabled = !on;
		cachedBull.enabled = !on;
		cachedBull.cachedCollider.enabled = !on;
		if(!on && cachedBull.CheckRageBull()){
			cachedBull.rageBull.enabled = !on;
		}
		if(!on){
			// The bull's own loop ran on through the zone, so it is replaced, not doubled.
			cachedBull.StopCoroutine("coAnimateBull");
			cachedBull.StartCoroutine("coAnimateBull");
		}
		foreach(HumanController human in humans){
			human.enabled = !on;
		}
		foreach(WeaponController weapon in weps){
			weapon.enabled = !on;
			weapon.cachedSprite.cachedRenderer.enabled = !on;
			weapon.cachedCollider.enabled = !on;
		}
		foreach(tk2dGuiElement element in cachedBull.pickUpsUsed){
			if(element.cachedRenderer){
				element.cachedRenderer.enabled = !on;
			}
			if(element.cachedButton){
				element.cachedButton.enabled = !on;
			}
		}
		foreach(WeaponPointer point in weppoint){
			point.enabled = !on;
			point.cachedRenderer.enabled = !on;
		}
		cachedBull.cachedGameMaster.cachedPersCam.enabled = !on;
		cachedBull.cachedGameMaster.cachedOrthoCam.enabled = !on;
		// Each speed-line sprite is given the colour chosen by CheckZoneColour, e.g.
		// "Blue-speed-lines" at level 1.
		foreach(tk2dGuiElement element in cachedAttackZoneAssets){
			if(element.cachedRenderer){
				element.cachedSprite.spriteId = 
						element.cachedSprite.GetSpriteIdByName(attackZoneColour + "-speed-lines");
				element.cachedRenderer.enabled = on;
			}
		}
		cachedAttackZoneBull.enabled = on;
		cachedAttackZoneBull.cachedCollider.enabled = on;
		// The first attackZones times 2 entries are switched in the order FindObjectsOfType
		// returns them; at level 3 that is six.
		ATWeaponController[] all = FindObjectsOfType(typeof(ATWeaponController)) as ATWeaponController[];
		for(int i = 0; i < attackZones * 2;i++){
			all[i].enabled = on;
			all[i].weaponPointer.enabled = on;
			all[i].weaponPointer.cachedRenderer.enabled = on;
		}
		cachedAttackZoneController.enabled = on;
		}
	
	/// <summary>
	/// The level is raised before the colour is picked: the first entry is level 1 (Blue), the
	/// second Green, and the third and any later one Red.
	/// </summary>
	public void AttackZoneEnable(){
		if(attackZones < 3){
			attackZones++;
		}
		CheckZoneColour(attackZones);

		ToggleAttackZoneStuff(true);
	}
	
	public void AttackZoneDisable(){
		ToggleAttackZoneStuff(false);
	}
	
	/// <summary>
	/// Any value other than 1 or 2, including 0 or above 3, gives Red.
	/// </summary>
	public void CheckZoneColour(int i){
		switch(i){
		case 1: attackZoneColour = "Blue";
			break;
		case 2: attackZoneColour = "Green";
			break;
		case 3: attackZoneColour = "Red";
			break;
		default: attackZoneColour = "Red";
			break;
		}
	}
	
	#region IAP


	/// <summary>
	/// Opens the shop over the pause menu: items are priced and laid out by price, the shop's coin
	/// balance and item list are shown with the fade and scroll view, and the back button is routed
	/// to CloseShop.
	/// </summary>
	void OpenShop(){
		GameManager.Current.backID = 0;
		SortItemOrder();
		foreach(tk2dGuiElement element in cachedBuyMoreCoinsAssetsShop){
			element.cachedRenderer.enabled = true;
			if(element.cachedButton){
				element.cachedButton.enabled = true;
			}
			if(element.cachedText){
				int coins = PlayerPrefs.GetInt("total_coins");
				element.cachedText.text = coins.ToString("#,0",CultureInfo.InvariantCulture);
				element.cachedText.Commit();
			}
		}
		//show shop items
		Debug.Log("Open the Shop");
		foreach(tk2dGuiElement element in cachedIAPAssets){
			if(element.cachedRenderer){
				element.cachedRenderer.enabled = true;
			}
			if(element.cachedButton){
				element.cachedButton.enabled = true;
			}
		}
		
		cachedIAPFade.cachedRenderer.enabled = true;
		cachedIAPAssetScroll.enabled = true;
		// TogglePauseAssets(false) hides the pause items and also shows the back button used to
		// leave the shop.
		TogglePauseAssets(false);
		cachedBackButton.messageName = "CloseShop";
	}
	
	/// <summary>
	/// Hides the item list, coin balance and fade and returns to the pause items with backID 10.
	/// </summary>
	public void CloseShop(){
		foreach(tk2dGuiElement element in cachedIAPAssets){
			if(element.cachedRenderer){
				element.cachedRenderer.enabled = false;
			}
			if(element.cachedButton){
				element.cachedButton.enabled = false;
			}
		}
		foreach(tk2dGuiElement element in cachedBuyMoreCoinsAssetsShop){
			if(element.cachedRenderer){
				element.cachedRenderer.enabled = false;
			}
			if(element.cachedButton){
				element.cachedButton.enabled = false;
			}
		}
		cachedIAPFade.cachedRenderer.enabled = false;
		cachedIAPAssetScroll.enabled = false;
		TogglePauseAssets(true);
		GameManager.Current.backID = 10;
	}
	
	/// <summary>
	/// Switches the shop from items to coin packs. Listeners(false) runs before the coin handlers
	/// are added, so a purchase result reaches AddCoins instead of the lives flow; the back button
	/// now runs DoneBuyingCoins.
	/// </summary>
	void BuyMoreCoins(tk2dButton sender){
		PlaySound("button-pressed", 0.5f);
		Listeners(false);
		cachedIAPAssetScroll.enabled = false;
		GoogleIABManager.purchaseSucceededEvent += HandleGoogleIABManagerpurchaseSucceededEvent;	// purchase
		GoogleIABManager.purchaseFailedEvent += HandleGoogleIABManagerpurchaseFailedEvent;
		GoogleIABManager.purchaseCompleteAwaitingVerificationEvent += HandleGoogleIABManagerpurchaseCompleteAwaitingVerificationEvent;
		GoogleIABManager.consumePurchaseSucceededEvent += HandleGoogleIABManagerconsumePurchaseSucceededEvent; //consume
		GoogleIABManager.consumePurchaseFailedEvent += HandleGoogleIABManagerconsumePurchaseFailedEvent;
		foreach(tk2dGuiElement element in cachedBuyMoreCoinsAssetsShop){
			element.cachedRenderer.enabled  = false;
			if(element.cachedButton){
				element.cachedButton.enabled = false;
			}
			if(element.cachedText){
				int coins = PlayerPrefs.GetInt("total_coins");
				element.cachedText.text = coins.ToString("#,0",CultureInfo.InvariantCulture);
				element.cachedText.Commit();
			}
		}
		cachedIAPFade.cachedRenderer.enabled = true;
		// Back and sound buttons move to z -200; the parameterless DoneBuyingCoins puts them back
		// at -40 and -15.
		cachedBackButton.cachedTransform.localPosition = 
			new Vector3(cachedBackButton.cachedTransform.localPosition.x,
				cachedBackButton.cachedTransform.localPosition.y,
				-200);
		cachedSoundButton.cachedTransform.localPosition = 
			new Vector3(cachedSoundButton.cachedTransform.localPosition.x,
				cachedSoundButton.cachedTransform.localPosition.y,
				-200);
		cachedBackButton.messageName = "DoneBuyingCoins";
		foreach(tk2dGuiElement element in cachedIAPCoinAssets){
			if(element.cachedRenderer){
				element.cachedRenderer.enabled = true;
			}
			if(element.cachedButton){
				element.cachedButton.enabled = true;
			}
		}
		foreach(tk2dGuiElement element in cachedIAPAssets){
			if(element.cachedRenderer){
				element.cachedRenderer.enabled = false;
			}
			if(element.cachedButton){
				element.cachedButton.enabled = false;
			}
		}
		cachedIAPCoinAssetScroll.enabled = true;
		// The collider's x centre is set to the negation of the view's local x, e.g. local x -1880
		// gives centre x 1880, cancelling the transform's offset.
		cachedIAPCoinAssetScroll.cachedCollider.center = 
			new Vector3(-cachedIAPCoinAssetScroll.cachedTransform.localPosition.x,
				cachedIAPCoinAssetScroll.cachedCollider.center.y,
				cachedIAPCoinAssetScroll.cachedCollider.center.z);
		
		canPressCoins = true;
		canPressItem = false;
	}

	/// <summary>
	/// Back button handler from the coin packs: the lives handlers come back and the coin handlers
	/// are removed, the item list and coin balance are shown again, and back is routed to
	/// CloseShop. The buttons stay at z -200.
	/// </summary>
	public void DoneBuyingCoins(tk2dButton sender){
		PlaySound("button-pressed", 0.5f);
		Listeners(true);
		GoogleIABManager.purchaseSucceededEvent -= HandleGoogleIABManagerpurchaseSucceededEvent;	// purchase
		GoogleIABManager.purchaseFailedEvent -= HandleGoogleIABManagerpurchaseFailedEvent;
		GoogleIABManager.purchaseCompleteAwaitingVerificationEvent -= HandleGoogleIABManagerpurchaseCompleteAwaitingVerificationEvent;
		GoogleIABManager.consumePurchaseSucceededEvent -= HandleGoogleIABManagerconsumePurchaseSucceededEvent; //consume
		GoogleIABManager.consumePurchaseFailedEvent -= HandleGoogleIABManagerconsumePurchaseFailedEvent;
		foreach(tk2dGuiElement element in cachedBuyMoreCoinsAssetsShop){
			element.cachedRenderer.enabled = true;
			if(element.cachedButton){
				element.cachedButton.enabled = true;
			}
			if(element.cachedText){
				int coins = PlayerPrefs.GetInt("total_coins");
				element.cachedText.text = coins.ToString("#,0",CultureInfo.InvariantCulture);
				element.cachedText.Commit();
			}
		}
		cachedIAPFade.cachedRenderer.enabled = true;
		cachedBackButton.cachedTransform.localPosition = 
			new Vector3(cachedBackButton.cachedTransform.localPosition.x,
				cachedBackButton.cachedTransform.localPosition.y,
				-200);
		cachedSoundButton.cachedTransform.localPosition = 
			new Vector3(cachedSoundButton.cachedTransform.localPosition.x,
				cachedSoundButton.cachedTransform.localPosition.y,
				-200);
		cachedBackButton.messageName = "CloseShop";
		foreach(tk2dGuiElement element in cachedIAPCoinAssets){
			if(element.cachedRenderer){
				element.cachedRenderer.enabled = false;
			}
			if(element.cachedButton){
				element.cachedButton.enabled = false;
			}
		}
		foreach(tk2dGuiElement element in cachedIAPAssets){
			if(element.cachedRenderer){
				element.cachedRenderer.enabled = true;
			}
			if(element.cachedButton){
				element.cachedButton.enabled = true;
			}
		}
		cachedIAPAssetScroll.enabled = true;
		cachedIAPCoinAssetScroll.enabled = false;
		cachedIAPCoinAssetScroll.cachedCollider.center = 
			new Vector3(-cachedIAPCoinAssetScroll.cachedTransform.localPosition.x,
				cachedIAPCoinAssetScroll.cachedCollider.center.y,
				cachedIAPCoinAssetScroll.cachedCollider.center.z);
		canPressCoins = false;
		canPressItem = true;
	}

	/// <summary>
	/// Runs only while canPressCoins is true, which stays false after a press until HideFeedback,
	/// so one purchase is in flight at a time. A loading message is shown and the coin packs, back
	/// button and scroll view are locked.
	/// </summary>
	void CoinPackPressed(tk2dButton sender){
		if(canPressCoins){
			ShowLoading("Getting Item...");
			PlaySound("button-pressed", 0.5f);
			foreach(tk2dGuiElement element in cachedIAPCoinAssets){
				if(element.cachedButton){
					element.cachedButton.enabled = false;
				}
			}
			cachedBackButton.enabled = false;
			cachedIAPCoinAssetScroll.enabled = false;
			string id = string.Empty;
			string ID_ANDROID = string.Empty;
			// The pack is chosen by the name of the pressed button's parent, e.g. "50,000" sets
			// currentAmount to 50000. A name matching no case leaves currentAmount as it was and
			// both ids empty.
			switch(sender.cachedTransform.parent.name){
				case "20,000": currentAmount = 20000;
				id = "com.example.Bullhit.20000Coins";
				ID_ANDROID = "com.example.bullhit.20000coinsandroid";
					break;
				case "50,000": currentAmount = 50000;
				id = "com.example.Bullhit.50000Coins";
				ID_ANDROID = "com.example.bullhit.50000coinsandroid";
					break;
				
				case "100,000": currentAmount = 100000;
				id = "com.example.Bullhit.100000Coins";
				ID_ANDROID = "com.example.bullhit.100000coinsandroid";
					break;
				case "250,000": currentAmount = 250000;
				id = "com.example.Bullhit.250000Coins";
				ID_ANDROID = "com.example.bullhit.250000coinsandroid";
					break;
				
				case "500,000": currentAmount = 500000;
				id = "com.example.Bullhit.500000Coins";
				ID_ANDROID = "com.example.bullhit.500000coinsandroid";
					break;
				case "750,000": currentAmount = 750000;
				id = "com.example.Bullhit.750000Coins";
				ID_ANDROID = "com.example.bullhit.750000coinsandroid";
					break;
				
				case "1,000,000": currentAmount = 1000000;
				id = "com.example.Bullhit.1000000Coins";
				ID_ANDROID = "com.example.bullhit.1000000coinsandroid";
					break;
			}

			// Only the Android id is sent to the store. When areSubscriptionsSupported reports
			// false, no request is made and the "not Purchased" message appears at once.
			if(GoogleIAB.areSubscriptionsSupported()){
				GoogleIAB.purchaseProduct(ID_ANDROID);
			}
			else{
				Debug.Log(ID_ANDROID + ", Cant Make Payments!!");
				ShowMessage(currentAmount, false);
			}

			canPressCoins = false;
		}
	}

	/// <summary>
	/// Writes the message into every text of the purchase feedback group and shows it; its buttons
	/// are left as they are, so the message cannot be dismissed yet.
	/// </summary>
	public void ShowLoading(string message){
		foreach(tk2dGuiElement element in cachedIAPFeedbackAssets){
			if(element.cachedText){
				element.cachedText.text = message;
				element.cachedText.Commit();
			}
			if(element.cachedRenderer){
				element.cachedRenderer.enabled = true;
			}
		}
	}

	/// <summary>
	/// Shows the result of a coin purchase with a thousands-grouped amount, e.g. 20000 gives
	/// "20,000 coins Purchased!!"; the feedback button is routed to HideFeedback.
	/// </summary>
	public void ShowMessage(int amount, bool success){
		foreach(tk2dGuiElement element in cachedIAPFeedbackAssets){
			if(element.cachedText){
				if(success){
					element.cachedText.text = amount.ToString("#,#",CultureInfo.InvariantCulture) + " coins Purchased!!";
				}
				else{
					element.cachedText.text = amount.ToString("#,#",CultureInfo.InvariantCulture) + " coins not Purchased!!";
				}
				element.cachedText.Commit();
			}
			if(element.cachedRenderer){
				element.cachedRenderer.enabled = true;
			}
			if(element.cachedButton){
				element.cachedButton.messageName = "HideFeedback";
				element.cachedButton.enabled = true;
			}
		}
	}

	/// <summary>
	/// Dismisses the purchase feedback and unlocks the coin packs, back button and scroll view
	/// again. ContinuePlaying also calls it, so its button sound plays there too.
	/// </summary>
	void HideFeedback(){
		PlaySound("button-pressed", 0.5f);
		cachedBackButton.enabled = true;
		foreach(tk2dGuiElement element in cachedIAPFeedbackAssets){
			if(element.cachedRenderer){
				element.cachedRenderer.enabled = false;
			}
			if(element.cachedButton){
				element.cachedButton.enabled = false;
			}
		}
		foreach(tk2dGuiElement element in cachedIAPCoinAssets){
			if(element.cachedButton){
				element.cachedButton.enabled = true;
			}
		}
		canPressCoins = true;
		cachedIAPCoinAssetScroll.enabled = true;
		cachedIAPCoinAssetScroll.cachedCollider.center = 
			new Vector3(-cachedIAPCoinAssetScroll.cachedTransform.localPosition.x,
				cachedIAPCoinAssetScroll.cachedCollider.center.y,
				cachedIAPCoinAssetScroll.cachedCollider.center.z);
	}

	/// <summary>
	/// Called once the store has consumed a coin pack. Every listed id adds currentAmount, the pack
	/// pressed last, to the stored balance, e.g. 30,000 plus a 50,000 pack stores 80,000; the
	/// success message is shown and saved at once.
	/// </summary>
	void AddCoins (string ID)
	{
		int totalCoins = PlayerPrefs.GetInt ("total_coins");
		int finalCoins = 0;
		Debug.Log ("*** " + ID + " ***");
		switch (ID) {
		case "com.example.Bullhit.20000Coins":
		case "com.example.bullhit.20000coinsandroid":
				finalCoins = currentAmount + totalCoins;
				break;
			case "com.example.Bullhit.50000Coins":
		case "com.example.bullhit.50000coinsandroid":
				finalCoins = currentAmount + totalCoins;
				break;
			case "com.example.Bullhit.100000Coins":
		case "com.example.bullhit.100000coinsandroid":
				finalCoins = currentAmount + totalCoins;
				break;
			case "com.example.Bullhit.250000Coins":
		case "com.example.bullhit.250000coinsandroid":
				finalCoins = currentAmount + totalCoins;
				break;
			case "com.example.Bullhit.500000Coins":
		case "com.example.bullhit.500000coinsandroid":
				finalCoins = currentAmount + totalCoins;
				break;
			case "com.example.Bullhit.750000Coins":
		case "com.example.bullhit.750000coinsandroid":
				finalCoins = currentAmount + totalCoins;
				break;
			case "com.example.Bullhit.1000000Coins":
		case "com.example.bullhit.1000000coinsandroid":
				finalCoins = currentAmount + totalCoins;
				break;
		}
		Debug.Log (currentAmount + " Coins Added");
		ShowMessage (currentAmount, true);
		PlayerPrefs.SetInt ("total_coins", finalCoins);
		PlayerPrefs.Save ();
		
		// Only the in-game CurrentCoins texts are refreshed; the shop's own balance is updated
		// when DoneBuyingCoins runs.
		int coins = PlayerPrefs.GetInt ("total_coins");
		foreach (tk2dGuiElement element in cachedBuyMoreCoinsAssets) {
			if (element.cachedText) {
				element.cachedText.text = coins.ToString ("#,0", CultureInfo.InvariantCulture);
				element.cachedText.Commit ();
			}
		}
	}
	
	/// <summary>
	/// Parameterless overload that leaves the coin packs: hides them and the fade, re-enables the
	/// item and coin buttons, refreshes the balance, restores the scroll view and puts the back and
	/// sound buttons back at z -40 and -15.
	/// </summary>
	public void DoneBuyingCoins ()
	{
		GameManager.Current.backID = 0;
		PlaySound ("button-pressed", 0.5f);
		cachedIAPFade.cachedRenderer.enabled = false;
		foreach (tk2dGuiElement element in cachedIAPCoinAssets) {
			if (element.cachedRenderer) {
				element.cachedRenderer.enabled = false;
			}
			if (element.cachedButton) {
				element.cachedButton.enabled = false;
			}
		}
		foreach (tk2dGuiElement element in cachedIAPAssets) {
			if (element.cachedButton) {
				element.cachedButton.enabled = true;
			}
		}
		foreach (tk2dGuiElement element in cachedBuyMoreCoinsAssets) {
			if (element.cachedButton) {
				element.cachedButton.enabled = true;
			}
			if (element.cachedText) {
				int coins = PlayerPrefs.GetInt ("total_coins");
				element.cachedText.text = coins.ToString ("#,0", CultureInfo.InvariantCulture);
				element.cachedText.Commit ();
			}
		}
		cachedIAPAssetScroll.enabled = true;
		cachedIAPAssetScroll.cachedCollider.center = 
			new Vector3 (-cachedIAPAssetScroll.cachedTransform.localPosition.x,
		                           cachedIAPAssetScroll.cachedCollider.center.y,
		                           cachedIAPAssetScroll.cachedCollider.center.z);
		cachedIAPCoinAssetScroll.enabled = false;
		cachedBackButton.cachedTransform.localPosition = 
			new Vector3 (cachedBackButton.cachedTransform.localPosition.x,
		            cachedBackButton.cachedTransform.localPosition.y,
		            -40);
		cachedSoundButton.cachedTransform.localPosition = 
			new Vector3 (cachedSoundButton.cachedTransform.localPosition.x,
		            cachedSoundButton.cachedTransform.localPosition.y,
		            -15);
		cachedBackButton.messageName = "coExitLocker";
		canPressCoins = false;
		canPressItem = true;
	}

	/// <summary>
	/// Only logs the two strings the store passes while a purchase waits for verification.
	/// </summary>
	void HandleGoogleIABManagerpurchaseCompleteAwaitingVerificationEvent (string arg1, string arg2)
	{
		Debug.Log ("*** String 1: " + arg1 + " *** *** String 2: " + arg2 + " ***");
	}

	/// <summary>
	/// A failed consume counts as a failed purchase for the pack in currentAmount.
	/// </summary>
	void HandleGoogleIABManagerconsumePurchaseFailedEvent (string obj)
	{
		Debug.Log ("***FAILED CONSUME***, " + obj);
		ShowMessage (currentAmount, false);
	}
	
	/// <summary>
	/// Second step of a coin purchase: the coins are granted only after the store confirms the
	/// consume.
	/// </summary>
	void HandleGoogleIABManagerconsumePurchaseSucceededEvent (GooglePurchase obj)
	{
		Debug.Log ("***CONSUMED***, " + obj.productId);
		AddCoins (obj.productId);
	}
	
	void HandleGoogleIABManagerpurchaseFailedEvent (string obj)
	{
	Debug.Log ("***FAILED PURCHASE*** , " + obj);
		ShowMessage (currentAmount, false);
	}
	
	/// <summary>
	/// First step: a successful purchase is consumed straight away so the pack can be bought again;
	/// the coins follow in the consume handler.
	/// </summary>
	void HandleGoogleIABManagerpurchaseSucceededEvent (GooglePurchase obj)
	{
		Debug.Log ("***PURCHASED***");
		GoogleIAB.consumeProduct (obj.productId);
	}
	
	/// <summary>
	/// Active buttons only, as with every FindObjectsOfType call.
	/// </summary>
	tk2dButton[] GetAllButtonsInScene(){
		tk2dButton[] buttons = FindObjectsOfType(typeof(tk2dButton)) as tk2dButton[];
		return buttons;
	}
	
	/// <summary>
	/// Opens the right dialog for a pressed shop item; the item's price and type come from the
	/// ShopItems on the button's parent and its display name is that parent's name.
	/// </summary>
	void ItemPressed(tk2dButton sender){
		Debug.Log(sender.name);
		if(canPressItem){
			PlaySound("button-pressed", 0.5f);
			ShopItems item = sender.cachedTransform.parent.GetComponent<ShopItems>();
			// Until the first purchase is used, any item is offered free without checking
			// ownership or balance; currentCoins 0 tells ConfirmBuy to deduct nothing.
			if(!GameManager.Current.BOUGHTFIRSTITEM){
				ShowShopDialogFree(sender.cachedTransform.parent.name, item.price);
				currentCoins = 0;
				currentItem = item.itemType;
			}
			else{
				// DressUp and Vile are one-off items, treated as owned once their counter is above
				// 0; every other item can be bought again whenever the balance covers the price.
				switch(item.itemType){
				case ItemType.DressUp:
					if(GameManager.Current.PLAYDRESSUP > 0){
						ItemAlreadyPurchased();
					}
					else if(PlayerPrefs.GetInt("total_coins") >= item.price){
						ShowShopDialog(sender.cachedTransform.parent.name, item.price);
						currentCoins = item.price;
						currentItem = item.itemType;
					}
					else{
						NotEnoughFunds();
					}
					break;
				case ItemType.Vile:
					if(GameManager.Current.VILE > 0){
						ItemAlreadyPurchased();
					}
					else if(PlayerPrefs.GetInt("total_coins") >= item.price){
						ShowShopDialog(sender.cachedTransform.parent.name, item.price);
						currentCoins = item.price;
						currentItem = item.itemType;
					}
					else{
						NotEnoughFunds();
					}
					break;
				default:
					if(PlayerPrefs.GetInt("total_coins") >= item.price){
						ShowShopDialog(sender.cachedTransform.parent.name, item.price);
						currentCoins = item.price;
						currentItem = item.itemType;
					}
					else{
						NotEnoughFunds();
					}
					break;
				}
			}
		}
	}
	
	/// <summary>
	/// Shows the shop dialog's background and text only, without Yes or No, and locks the shop;
	/// pressing the background runs AlreadyBought to return to the item list.
	/// </summary>
	void ItemAlreadyPurchased(){
		
		cachedShopDialogAssets[0].cachedRenderer.enabled = true;
		cachedShopDialogAssets[1].cachedTransform.localPosition = 
			new Vector3(450,310,-1);
		cachedShopDialogAssets[1].cachedText.text = "You have already bought this item!";
		cachedShopDialogAssets[1].cachedText.Commit();
		cachedShopDialogAssets[1].cachedRenderer.enabled = true;
		cachedShopDialogAssets[0].cachedButton.messageName = "AlreadyBought";
		cachedShopDialogAssets[0].cachedButton.enabled = true;
		// The width change comes after Commit, so it takes effect the next time this text is
		// committed.
		cachedShopDialogAssets[1].cachedText._maxLineWidth = 940;
		cachedBackButton.enabled = false;
		cachedIAPAssetScroll.enabled = false;
		cachedIAPFade.cachedRenderer.enabled = true;
		foreach(tk2dGuiElement element in cachedBuyMoreCoinsAssets){
			if(element.cachedButton){
				element.cachedButton.enabled = false;
			}
		}
		foreach(tk2dGuiElement element in cachedIAPAssets){
			if(element.cachedButton){
				element.cachedButton.enabled = false;
			}
		}
	}
	/// <summary>
	/// GetComponentsInChildren includes the node itself and, by default, only active children, so
	/// elements inactive on first read never enter the cached array.
	/// </summary>
	public tk2dGuiElement[] cachedIAPCoinAssets{
		get{
			if(m_IAPCoinsAssets == null){
				m_IAPCoinsAssets = cachedTransform.FindChild("MeatLockerEntered/IAPCoins").GetComponentsInChildren<tk2dGuiElement>();
			}
			return m_IAPCoinsAssets;
		}
	}
	/// <summary>
	/// The item list and the coin packs each have their own scroll view under the same shop node.
	/// </summary>
	public tk2dScrollView cachedIAPAssetScroll{
		get{
			if(m_IAPAssetScroll == null){
				m_IAPAssetScroll = cachedTransform.FindChild("MeatLockerEntered/IAP").GetComponent<tk2dScrollView>();
			}
			return m_IAPAssetScroll;
		}
	}
	public tk2dScrollView cachedIAPCoinAssetScroll{
		get{
			if(m_IAPCoinAssetScroll == null){
				m_IAPCoinAssetScroll = cachedTransform.FindChild("MeatLockerEntered/IAPCoins").GetComponent<tk2dScrollView>();
			}
			return m_IAPCoinAssetScroll;
		}
	}
	public FourVertexGradient cachedIAPFade{
		get{
			if(m_IAPFade == null){
				m_IAPFade = cachedTransform.FindChild("MeatLockerEntered/Fade").GetComponent<FourVertexGradient>();
			}
			return m_IAPFade;
		}
	}
	public tk2dGuiElement[] cachedIAPAssets{
		get{
			if(m_IAPAssets == null){
				m_IAPAssets = cachedTransform.FindChild("MeatLockerEntered/IAP").GetComponentsInChildren<tk2dGuiElement>();
			}
			return m_IAPAssets;
		}
	}
	
	/// <summary>
	/// Locks the shop and shows the dialog text at y 375 with a narrower line width; pressing the
	/// background runs HideMessage to go back to the list.
	/// </summary>
	void NotEnoughFunds(){
		foreach(tk2dGuiElement element in cachedBuyMoreCoinsAssets){
			if(element.cachedButton){
				element.cachedButton.enabled = false;
			}
		}
		foreach(tk2dGuiElement element in cachedIAPAssets){
			if(element.cachedButton){
				element.cachedButton.enabled = false;
			}
		}
		cachedShopDialogAssets[0].cachedRenderer.enabled = true;
		cachedShopDialogAssets[1].cachedTransform.localPosition = 
			new Vector3(450,375,-1);
		cachedShopDialogAssets[1].cachedText.text = "You dont have enough coins to buy this item!";
		cachedShopDialogAssets[1].cachedText.spacing = 0;
		cachedShopDialogAssets[1].cachedText._maxLineWidth = 745;
		cachedShopDialogAssets[1].cachedText.Commit();
		cachedShopDialogAssets[1].cachedRenderer.enabled = true;
		cachedShopDialogAssets[0].cachedButton.enabled = true;
		cachedShopDialogAssets[0].cachedButton.messageName = "HideMessage";
		cachedBackButton.enabled = false;
		cachedIAPAssetScroll.enabled = false;
		cachedIAPFade.cachedRenderer.enabled = true;
	}
	
	/// <summary>
	/// Shows the confirm dialog for a paid item. ToggleIAPAssets(false) locks the item list and
	/// shows the dialog; "#,#" groups thousands, e.g. 12500 gives "12,500".
	/// </summary>
	void ShowShopDialog(string name, int price){
		ToggleIAPAssets(false);
		string prices = price.ToString("#,#",CultureInfo.InvariantCulture);
		
		if(name == "SkipCurrentObjective"){
			cachedShopDialogAssets[1].cachedTransform.localPosition = 
				new Vector3(450,400,-1);
		}
		else{
			cachedShopDialogAssets[1].cachedTransform.localPosition = 
				new Vector3(450,400,-1);
		}
		cachedShopDialogAssets[1].cachedText.anchor = TextAnchor.MiddleCenter;
		cachedShopDialogAssets[1].cachedText.spacing = -5;
		cachedShopDialogAssets[1].cachedText.lineSpacing = 15;
		cachedShopDialogAssets[1].cachedText._maxLineWidth = 940;
		// The question goes only to texts whose parent is named Background, that is element 1, the
		// dialog body.
		foreach(tk2dGuiElement element in cachedShopDialogAssets){
			if(element.cachedText && element.cachedTransform.parent.name == "Background"){
				element.cachedText.text = "Are you Sure you want to spend "+ prices + " coins for '" + name + "'?";
				element.cachedText.Commit();
			}
			cachedIAPFade.cachedRenderer.enabled = true;
			if(element.cachedRenderer){
				element.cachedRenderer.enabled = true;
			}
			if(element.cachedButton){
				// The Background button is switched off so only Yes and No respond to a press.
				if(element.cachedTransform.name != "Background"){
					element.cachedButton.enabled = true;
				}
				else{
					element.cachedButton.enabled = false;
				}
			}
		}
	}
	
	/// <summary>
	/// Same dialog as ShowShopDialog with the free-first-purchase text and wider line spacing; the
	/// Background button keeps whatever state it had.
	/// </summary>
	void ShowShopDialogFree(string name, int price){
		ToggleIAPAssets(false);
		if(name == "SkipCurrentObjective"){
			cachedShopDialogAssets[1].cachedTransform.localPosition = 
				new Vector3(450,400,-1);
		}
		else{
			cachedShopDialogAssets[1].cachedTransform.localPosition = 
				new Vector3(450,400,-1);
		}
		cachedShopDialogAssets[1].cachedText.anchor = TextAnchor.MiddleCenter;
		cachedShopDialogAssets[1].cachedText.lineSpacing = 20;
		cachedShopDialogAssets[1].cachedText._maxLineWidth = 940;
		foreach(tk2dGuiElement element in cachedShopDialogAssets){
			if(element.cachedText && element.cachedTransform.parent.name == "Background"){
				element.cachedText.text = "As this is your first buy we will give you this for free!";
				element.cachedText.Commit();
			}
			cachedIAPFade.cachedRenderer.enabled = true;
			if(element.cachedRenderer){
				element.cachedRenderer.enabled = true;
			}
			if(element.cachedButton && element.cachedTransform.name != "Background"){
				element.cachedButton.enabled = true;
			}
		}
	}
	
	/// <summary>
	/// Yes handler for a shop item. A currentCoins of 0 marks the free first purchase as used;
	/// otherwise the price is taken from the balance and the shown total updated. The item is then
	/// applied and the result shown.
	/// </summary>
	void ConfirmBuy(tk2dButton sender){
		PlaySound("button-pressed", 0.5f);
		if(currentCoins == 0){
			GameManager.Current.UseOneOffItem(OneOffItemType.BOUGHTFIRSTITEM);
		}
		else{
			cachedTotalCoins.text = MoneySpent(currentCoins).ToString("#,0",CultureInfo.InvariantCulture);
			cachedTotalCoins.Commit();
		}
		GameManager.Current.ApplyItem(currentItem);
		ShowFeedback("You have sucessfully bought " + currentItem.ToString());
	}
	
	/// <summary>
	/// Replaces the dialog with a message in the purchase feedback group; the button there is made
	/// non-blockable and routed to HideMessage.
	/// </summary>
	void ShowFeedback(string message){
		foreach(tk2dGuiElement element in cachedShopDialogAssets){
			if(element.cachedRenderer){
				element.cachedRenderer.enabled = false;
			}
			if(element.cachedButton){
				element.cachedButton.enabled = false;
			}
		}
		foreach(tk2dGuiElement element in cachedIAPFeedbackAssets){
			if(element.cachedText){
				element.cachedText.text = message;
				element.cachedText.Commit();
			}
			if(element.cachedRenderer){
				element.cachedRenderer.enabled = true;
			}
			if(element.cachedButton){
				element.cachedButton.isBlockable = false;
				element.cachedButton.messageName = "HideMessage";
				element.cachedButton.enabled = true;
			}
		}
	}
	
	/// <summary>
	/// Closes the feedback message and returns to the unlocked item list.
	/// </summary>
	void HideMessage(){
		PlaySound("button-pressed", 0.5f);
		cachedBackButton.enabled = true;
		foreach(tk2dGuiElement element in cachedIAPFeedbackAssets){
			if(element.cachedRenderer){
				element.cachedRenderer.enabled = false;
			}
			if(element.cachedButton){
				element.cachedButton.enabled = false;
			}
		}
		ToggleIAPAssets(true);
	}
	
	void AlreadyBought(){
		ToggleIAPAssets(true);
	}
	
	void CancelBuy(tk2dButton sender){
		PlaySound("button-pressed", 0.5f);
		ShowFeedback("You have not bought " + currentItem.ToString());
	}
	
	/// <summary>
	/// Switches between the item list (on) and the confirm dialog (off): item and coin buttons,
	/// canPressItem, the back button and the scroll view follow on, while the fade and every dialog
	/// element get the opposite.
	/// </summary>
	void ToggleIAPAssets(bool on){
		foreach(tk2dGuiElement element in cachedIAPAssets){
			if(element.cachedButton){
				element.cachedButton.enabled = on;
			}
		}
		canPressItem = on;
		cachedIAPFade.cachedRenderer.enabled = !on;
		cachedBackButton.enabled = on;
		cachedIAPAssetScroll.enabled = on;
		foreach(tk2dGuiElement element in cachedBuyMoreCoinsAssets){
			if(element.cachedButton){
				element.cachedButton.enabled = on;
			}
		}
		foreach(tk2dGuiElement element in cachedShopDialogAssets){
			if(element.cachedRenderer){
				element.cachedRenderer.enabled = !on;
			}
			if(element.cachedButton){
				element.cachedButton.enabled = !on;
			}
		}
	}
	
	/// <summary>
	/// Subtracts from the stored balance, saves and returns the new total, e.g. 250,000 minus
	/// 200,000 gives 50,000. It does not check the balance; ItemPressed and BuyMoreLifes check it
	/// before this is reached.
	/// </summary>
	int MoneySpent(int amountSpent){
		int finalAmount;
		int totalCoins = PlayerPrefs.GetInt("total_coins");
		finalAmount = totalCoins - amountSpent;
		PlayerPrefs.SetInt("total_coins",finalAmount);
		PlayerPrefs.Save();
		return finalAmount;
	}
	
	/// <summary>
	/// Refreshes each shop item's price, sorts the items by ascending price and lays them out 940
	/// units apart on x, cheapest at 0. List.Sort is not stable, so items with equal prices may
	/// swap places between openings.
	/// </summary>
	void SortItemOrder(){
		Debug.Log("Sorting List");
		ShopItems[] list = FindObjectsOfType(typeof(ShopItems)) as ShopItems[];
		
		List<ShopItems> mylist = new List<ShopItems>();
		List<tk2dButton> buttons = new List<tk2dButton>();
		foreach(ShopItems item in list){
			item.SetPrice();
			buttons.Add(item.transform.FindChild("Background").GetComponent<tk2dButton>());
			mylist.Add(item);
		}
		
		mylist.Sort(delegate(ShopItems x, ShopItems y)
		{
				return x.price.CompareTo(y.price);
		});
		
		for(int i = 0; i < mylist.Count; i++){
			mylist[i].transform.localPosition = new Vector3(940 * i,-165,-20);
		}
	}
	#endregion
	/// <summary>
	/// Continue button handler when fewer than 3 lives remain. The countdown is held while the
	/// player decides; with 200,000 coins or more a confirm dialog is shown with Yes and No routed
	/// to the lives handlers, otherwise a real-money purchase is offered.
	/// </summary>
	void BuyMoreLifes(tk2dButton sender){
		PlaySound("button-pressed", 0.5f);
		pause = true;
		sender.enabled = false;
		ToggleContinuePlayingAssets(false);
		if(PlayerPrefs.GetInt("total_coins") >= 200000){
			ShowShopDialog3Lives("Revive x3", 200000);
			cachedShopDialogAssets[2].cachedButton.messageName = "ConfirmBuy3Lives";
			cachedShopDialogAssets[4].cachedButton.messageName = "CancelBuy3Lives";
		}
		else{
			NotEnoughFunds3Lives();
		}
	}
	
	/// <summary>
	/// Offers the real-money lives pack instead: Yes runs BuyExtraLifes and No runs Cancel.
	/// </summary>
	void NotEnoughFunds3Lives(){
		cachedShopDialogAssets[1].cachedText.cachedTransform.localPosition = 
			new Vector3(cachedShopDialogAssets[1].cachedText.cachedTransform.localPosition.x,
				415,
				cachedShopDialogAssets[1].cachedText.cachedTransform.localPosition.z);
		cachedShopDialogAssets[1].cachedText.lineSpacing = 0;
		cachedShopDialogAssets[1].cachedText.text = 
			"You dont have enough coins to buy this item! Do you want to buy 3 more lives instead?";
		cachedShopDialogAssets[1].cachedText.Commit();
		foreach(tk2dGuiElement element in cachedShopDialogAssets){
			if(element.cachedRenderer){
				element.cachedRenderer.enabled = true;
			}
			if(element.cachedButton && element.cachedTransform.name != "Background"){
				element.cachedButton.enabled = true;
			}
		}
		cachedShopDialogAssets[2].cachedButton.messageName = "BuyExtraLifes";
		cachedShopDialogAssets[4].cachedButton.messageName = "Cancel";
	}
	
	/// <summary>
	/// Hides the dialog, re-enables the continue button that BuyMoreLifes disabled and lets the
	/// countdown run again.
	/// </summary>
	void Cancel(){
		PlaySound("button-pressed", 0.5f);
		foreach(tk2dGuiElement element in cachedShopDialogAssets){
			if(element.cachedRenderer){
				element.cachedRenderer.enabled = false;
			}
			if(element.cachedButton){
				element.cachedButton.enabled = false;
			}
		}
		cachedContinuePlayingAsssets[1].cachedButton.enabled = true;
		pause = false;
		ToggleContinuePlayingAssets(true); 
	}
	
	/// <summary>
	/// Shows a message in the separate Feedback dialog, at 1.5 times text scale on a 650 by 350
	/// background. Pressing it runs HideAndContinue when lives were bought and HideAndWait
	/// otherwise.
	/// </summary>
	void ShowFeedback(string message, bool bought, float newPos){
		foreach(tk2dGuiElement element in cachedShopDialogAssets){
			if(element.cachedButton){
				element.cachedButton.enabled = false;
			}
			if(element.cachedRenderer){
				element.cachedRenderer.enabled = false;
			}
		}
		cachedFeedbackText.cachedTransform.localPosition = 
			new Vector3(
				cachedFeedbackText.cachedTransform.localPosition.x,
				newPos,
				cachedFeedbackText.cachedTransform.localPosition.z);
		cachedFeedbackText.text = message;
		cachedFeedbackText.Commit();
		cachedFeedbackText.cachedTransform.localScale = new Vector3(1.5f, 1.5f,1.5f);
		cachedFeedbackBackground.dimensions = new Vector2(650,350);
		cachedFeedbackBackground.cachedTransform.localPosition = new Vector3(-650,-350,0);
		cachedFeedbackText.cachedTransform.localPosition = new Vector3(650,500,-1);
		

		if(bought){
			cachedFeedbackBackgroundButton.messageName = "HideAndContinue";
		}
		else{
			cachedFeedbackBackgroundButton.messageName = "HideAndWait";
		}
		cachedFeedbackBackground.cachedRenderer.enabled =
			cachedFeedbackBackgroundButton.enabled = cachedFeedbackText.cachedRenderer.enabled = true;
		
	}
	
	/// <summary>
	/// Closes the feedback and continues the run, which spends one of the Revive3x items just
	/// granted.
	/// </summary>
	void HideAndContinue(){
		PlaySound("button-pressed", 0.5f);
		cachedFeedbackBackground.cachedRenderer.enabled =
			cachedFeedbackBackgroundButton.enabled = 
				cachedFeedbackText.cachedRenderer.enabled = false;
		ContinuePlaying();
	}
	
	/// <summary>
	/// Closes the feedback and returns to the continue panel with the countdown running again.
	/// </summary>
	void HideAndWait(){
		PlaySound("button-pressed", 0.5f);
		cachedFeedbackBackground.cachedRenderer.enabled =
			cachedFeedbackBackgroundButton.enabled = 
				cachedFeedbackText.cachedRenderer.enabled = false;
		cachedContinuePlayingAsssets[1].cachedButton.enabled = true;
		pause = false;
		ToggleContinuePlayingAssets(true);
	}
	
	/// <summary>
	/// Shows the coin-priced lives dialog; the text is fixed at 200,000 coins, matching the check
	/// in BuyMoreLifes and the amount ConfirmBuy3Lives deducts.
	/// </summary>
	void ShowShopDialog3Lives(string name, int price){
		ToggleIAPAssets3Lives(false);
		foreach(tk2dGuiElement element in cachedShopDialogAssets){
			if(element.cachedText && element.cachedTransform.parent.name == "Background"){
				element.cachedText.text = "Are you sure you want to spend 200,000 coins for 'Revive 3 pack'?";
				element.cachedText.Commit();
			}
			if(element.cachedRenderer){
				element.cachedRenderer.enabled = true;
			}
			if(element.cachedButton && element.cachedTransform.parent.name != "Background"){
				element.cachedButton.enabled = true;
			}
		}
	}
	
	/// <summary>
	/// Takes 200,000 coins, grants Revive3x and shows a message that continues the run when
	/// pressed.
	/// </summary>
	void ConfirmBuy3Lives(tk2dButton sender){
		PlaySound("button-pressed", 0.5f);
		cachedTotalCoins.text = MoneySpent(200000).ToString("#,0",CultureInfo.InvariantCulture);
		cachedTotalCoins.Commit();
		GameManager.Current.ApplyItem(ItemType.Revive3x);
		ShowFeedback("You bought 3 more lives! Press this text to continue your game", true, 340);
	}
	
	/// <summary>
	/// Declining shows a message that returns to the continue panel when pressed.
	/// </summary>
	void CancelBuy3Lives(tk2dButton sender){
		PlaySound("button-pressed", 0.5f);
		ShowFeedback("You have not bought 3 more lives! Press this text to go back.", false, 340);
	}
	
	/// <summary>
	/// Only the dialog's buttons are switched; renderers are left to the caller.
	/// </summary>
	void ToggleIAPAssets3Lives(bool on){
		foreach(tk2dGuiElement element in cachedShopDialogAssets){
			if(element.cachedButton){
				element.cachedButton.enabled = on;
			}
		}
	}
	
	/// <summary>
	/// Switches every button and renderer of the continue panel, the continue button included.
	/// </summary>
	void ToggleContinuePlayingAssets(bool on){
		foreach(tk2dGuiElement element in cachedContinuePlayingAsssets){
			if(element.cachedButton){
				element.cachedButton.enabled = on;
			}
			if(element.cachedRenderer){
				element.cachedRenderer.enabled = on;
			}
		}
	}
	
	/// <summary>
	/// Starts the real-money lives purchase. Yes is disabled against a repeat request and the
	/// countdown stays held; the result arrives through the 3Lives handlers attached by
	/// Listeners(true) in Begin.
	/// </summary>
	void BuyExtraLifes(tk2dButton sender){
		PlaySound("button-pressed", 0.5f);
		cachedShopDialogAssets[2].cachedButton.enabled = false;
		pause = true;
		GoogleIAB.purchaseProduct("com.example.bullhitbuy3lifes");
	}
	
	/// <summary>
	/// Shows the lives purchase result in the purchase feedback group; on success pressing it
	/// continues the run, on failure it runs HideFeedback3Lives.
	/// </summary>
	public void ShowMessage(int amount, bool success, string message){
		foreach(tk2dGuiElement element in cachedShopDialogAssets){
			if(element.cachedRenderer){
				element.cachedRenderer.enabled = false;
			}
			if(element.cachedButton && element.cachedTransform.name != "Background"){
				element.cachedButton.enabled = false;
			}
		}
		foreach(tk2dGuiElement element in cachedIAPFeedbackAssets){
			if(element.cachedText){
				if(success){
					element.cachedText.text = "3 more lives purchased!";
				}
				else{
					element.cachedText.text = "3 more lives not purchased!";
				}
				element.cachedText.Commit();
			}
			if(element.cachedRenderer){
				element.cachedRenderer.enabled = true;
			}
			if(element.cachedButton){
				if(success){
					element.cachedButton.messageName = "ContinuePlaying";
				}
				else{
					element.cachedButton.messageName = "HideFeedback3Lives";
				}
				element.cachedButton.enabled = true;
			}
		}
	}
	
	/// <summary>
	/// Closes the lives purchase message, refreshes the shown balance and returns to the continue
	/// panel with the countdown running.
	/// </summary>
	void HideFeedback3Lives(){
		PlaySound("button-pressed", 0.5f);
		foreach(tk2dGuiElement element in cachedIAPFeedbackAssets){
			if(element.cachedRenderer){
				element.cachedRenderer.enabled = false;
			}
			if(element.cachedButton){
				element.cachedButton.enabled = false;
			}
		}
		cachedTotalCoins.text = PlayerPrefs.GetInt("total_coins").ToString("#,0",CultureInfo.InvariantCulture);
		cachedTotalCoins.Commit();
		pause = false;
		ToggleContinuePlayingAssets(true);
	}
	void HandleGoogleIABManagerpurchaseCompleteAwaitingVerificationEvent3Lives (string arg1, string arg2)
	{
		Debug.Log ("*** String 1: " + arg1 + " *** *** String 2: " + arg2 + " ***");
	}
	
	/// <summary>
	/// The 3Lives handlers mirror the coin handlers: a successful purchase is consumed, and the
	/// consume result decides the message shown.
	/// </summary>
	void HandleGoogleIABManagerconsumePurchaseFailedEvent3Lives (string obj)
	{
		Debug.Log ("***FAILED CONSUME***, " + obj);
		ShowMessage (0, false, "3 more lives not purchased!");
	}
	
	void HandleGoogleIABManagerconsumePurchaseSucceededEvent3Lives (GooglePurchase obj)
	{
		Debug.Log ("***CONSUMED***, " + obj.productId);
		ShowMessage (0, true, "3 more lives purchased!");
	}
	
	void HandleGoogleIABManagerpurchaseFailedEvent3Lives (string obj)
	{
		Debug.Log ("***FAILED PURCHASE*** , " + obj);
		ShowMessage (0, false, "3 more lives not purchased!");
	}
	
	void HandleGoogleIABManagerpurchaseSucceededEvent3Lives (GooglePurchase obj)
	{
		Debug.Log ("***PURCHASED***");
		GoogleIAB.consumeProduct (obj.productId);
	}
#region Cache
	/// <summary>
	/// Caches this component's own Transform, the root for every FindChild path below.
	/// </summary>
	public Transform cachedTransform{
		get{
			if(m_Transform == null){
				m_Transform = transform;
			}
			return m_Transform;
		}
	}
	/// <summary>
	/// Root of the generic Feedback dialog used by the three-argument ShowFeedback.
	/// </summary>
	public Transform cachedGenericFeedbackDialog{
		get{
			if(m_GenericFeedbackDialog == null){
				m_GenericFeedbackDialog = cachedTransform.FindChild("Feedback").transform;
			}
			return m_GenericFeedbackDialog;
		}
	}
	public tk2dTextMesh cachedFeedbackText{
		get{
			if(m_FeedbackText == null){
				m_FeedbackText = cachedGenericFeedbackDialog.FindChild("Background/TextMesh").GetComponent<tk2dTextMesh>();
			}
			return m_FeedbackText;
		}
	}
	public tk2dSlicedSprite cachedFeedbackBackground{
		get{
			if(m_FeedbackBackground == null){
				m_FeedbackBackground = cachedGenericFeedbackDialog.FindChild("Background").GetComponent<tk2dSlicedSprite>();
			}
			return m_FeedbackBackground;
		}
	}
	public tk2dButton cachedFeedbackBackgroundButton{
		get{
			if(m_FeedbackBackgroundButton == null){
				m_FeedbackBackgroundButton = cachedGenericFeedbackDialog.FindChild("Background").GetComponent<tk2dButton>();
			}
			return m_FeedbackBackgroundButton;
		}
	}
	/// <summary>
	/// The attack-zone bull is a child of the bull, so reading this needs cachedBull to be found.
	/// </summary>
	public AttackZoneBull cachedAttackZoneBull{
		get{
			if(m_WeaponCollider == null){
				m_WeaponCollider = cachedBull.cachedTransform.FindChild("AttackZoneBull").GetComponent<AttackZoneBull>();
			}
			return m_WeaponCollider;
		}
	}
	/// <summary>
	/// The three speed-line sprites sit under the game master's AttackZone node;
	/// ToggleAttackZoneStuff sets their sprite ids from attackZoneColour.
	/// </summary>
	public tk2dGuiElement[]	cachedAttackZoneAssets{
		get{
			if(m_AttackZoneAssets == null){
				m_AttackZoneAssets = new tk2dGuiElement[]{
					cachedBull.cachedGameMaster.cachedTranform.FindChild("AttackZone/ZoneLines1")
					.GetComponent<tk2dGuiElement>(),
					cachedBull.cachedGameMaster.cachedTranform.FindChild("AttackZone/ZoneLines2")
					.GetComponent<tk2dGuiElement>(),
					cachedBull.cachedGameMaster.cachedTranform.FindChild("AttackZone/ZoneLines3")
					.GetComponent<tk2dGuiElement>()
				};
			}
			return m_AttackZoneAssets;
		}
	}
	public TiledAttackZoneController cachedAttackZoneController{
		get{
			if(m_AttackZoneController == null){
				m_AttackZoneController = cachedBull.cachedGameMaster.cachedTranform.FindChild("AttackZone")
						.GetComponent<TiledAttackZoneController>();
			}
			return m_AttackZoneController;
		}
	}
	/// <summary>
	/// Every tk2dGuiElement under IAPFeedback, shared by coin results, shop messages and lives
	/// results.
	/// </summary>
	public tk2dGuiElement[]	cachedIAPFeedbackAssets{
		get{
			if(m_PuchaseFeedbackAssets == null){
				m_PuchaseFeedbackAssets = cachedTransform.FindChild("IAPFeedback").GetComponentsInChildren<tk2dGuiElement>();
			}
			return m_PuchaseFeedbackAssets;
		}
	}
	
	/// <summary>
	/// The in-game coin balance text, separate from the shop's own CurrentCoins group.
	/// </summary>
	public tk2dTextMesh cachedTotalCoins{
		get{
			if(m_TotalCoins == null){
				m_TotalCoins = cachedTransform.FindChild("CurrentCoins/Amount").GetComponent<tk2dTextMesh>();
			}
			return m_TotalCoins;
		}
	}
	
	/// <summary>
	/// Fixed order that the code indexes: 0 background, 1 its text, 2 Yes, 3 Yes text, 4 No, 5 No
	/// text.
	/// </summary>
	public tk2dGuiElement[]	cachedShopDialogAssets{
		get{
			if(m_ShopDialogAssets == null){
				m_ShopDialogAssets = new tk2dGuiElement[]{
					cachedTransform.FindChild("ShopDialog/Background").GetComponent<tk2dGuiElement>(),
					cachedTransform.FindChild("ShopDialog/Background/TextMesh").GetComponent<tk2dGuiElement>(),
					cachedTransform.FindChild("ShopDialog/Yes").GetComponent<tk2dGuiElement>(),
					cachedTransform.FindChild("ShopDialog/Yes/TextMesh").GetComponent<tk2dGuiElement>(),
					cachedTransform.FindChild("ShopDialog/No").GetComponent<tk2dGuiElement>(),
					cachedTransform.FindChild("ShopDialog/No/TextMesh").GetComponent<tk2dGuiElement>()
				};
			}
			return m_ShopDialogAssets;
		}
	}
	public tk2dGuiElement[] cachedBuyMoreCoinsAssets{
		get{
			if(m_BuyMoreCoinsAssets == null){
				m_BuyMoreCoinsAssets = cachedTransform.FindChild("CurrentCoins").GetComponentsInChildren<tk2dGuiElement>();
			}
			return m_BuyMoreCoinsAssets;
		}
	}
	
	/// <summary>
	/// The shop's balance group, shown while the shop is open.
	/// </summary>
	public tk2dGuiElement[] cachedBuyMoreCoinsAssetsShop{
		get{
			if(m_BuyMoreCoinsAssetsShop == null){
				m_BuyMoreCoinsAssetsShop = cachedTransform.FindChild("MeatLockerEntered/CurrentCoins").GetComponentsInChildren<tk2dGuiElement>();
			}
			return m_BuyMoreCoinsAssetsShop;
		}
	}
	
	/// <summary>
	/// The same object is also element 4 of cachedPauseAssets.
	/// </summary>
	public tk2dButton cachedSoundButton{
		get{
			if(m_SoundButton == null){
				m_SoundButton = cachedTransform.FindChild("TopRight/Fence/SoundButton").GetComponent<tk2dButton>();
			}
			return m_SoundButton;
		}
	}
	
	/// <summary>
	/// Element 1 holds the latest score text and 2 the personal best text, as GetScores fills them.
	/// </summary>
	public tk2dGuiElement[] cachedHighScoresSprites{
		get{
			if(m_HighScoreSprites == null){
				m_HighScoreSprites = new tk2dGuiElement[]
				{
					cachedTransform.FindChild("PauseMenu/HighScore/LatestScore")
						.GetComponent<tk2dGuiElement>(),
					cachedTransform.FindChild("PauseMenu/HighScore/LatestScore/Latest")
						.GetComponent<tk2dGuiElement>(),
					cachedTransform.FindChild("PauseMenu/HighScore/PersonalBest/PB")
						.GetComponent<tk2dGuiElement>(),
					cachedTransform.FindChild("PauseMenu/HighScore/PersonalBest")
						.GetComponent<tk2dGuiElement>()
				};
			}
			return m_HighScoreSprites;
		}
	}
	
	public tk2dButton cachedPauseButton{
		get{
			if(m_PauseButton == null){
				m_PauseButton = cachedTransform.FindChild("TopRight/Fence/PauseButton").GetComponent<tk2dButton>();
			}
			return m_PauseButton;
		}
	}
	
	/// <summary>
	/// Score text that GameFinished parses for the final score.
	/// </summary>
	public tk2dTextMesh cachedScoreText{
		get{
			if(m_ScoreText == null){
				m_ScoreText = cachedTransform.FindChild("TopCenter/Fence/ScoreBacking/Score").GetComponent<tk2dTextMesh>();
			}
			return m_ScoreText;
		}
	}
	
	public tk2dTextMesh cachedMultiplierText{
		get{
			if(m_MultiplierText == null){
				m_MultiplierText = cachedTransform.FindChild("TopCenter/Fence/ScoreBacking/Multiplier").GetComponent<tk2dTextMesh>();
			}
			return m_MultiplierText;
		}
	}
	public tk2dGuiElement[] cachedSettingsSprites{
		get{
			if(m_SettingsSprites == null){
				m_SettingsSprites = new tk2dGuiElement[]{
					
					cachedTransform.FindChild("PauseMenu/Settings/MusicTitle")
					.GetComponent<tk2dGuiElement>(),
					
					cachedTransform.FindChild("PauseMenu/Settings/EffectsTitle")
					.GetComponent<tk2dGuiElement>(),
					
					cachedTransform.FindChild("PauseMenu/Settings/EffectsVolumeLevel")
					.GetComponent<tk2dGuiElement>(),
					
					cachedTransform.FindChild("PauseMenu/Settings/MusicVolumeLevel")
					.GetComponent<tk2dGuiElement>(),
					
					cachedTransform.FindChild("PauseMenu/Settings/BloodSetting")
					.GetComponent<tk2dGuiElement>(),
					
					cachedTransform.FindChild("PauseMenu/Settings/VibrateSetting")
					.GetComponent<tk2dGuiElement>(),
					
					cachedTransform.FindChild("PauseMenu/Settings/Controls")
					.GetComponent<tk2dGuiElement>()
				};
			}
			return m_SettingsSprites;
		}
	}
	
	/// <summary>
	/// Humans counter that GameFinished parses and adds to the score.
	/// </summary>
	public tk2dTextMesh cachedHumanScoreText{
		get{
			if(m_HumansKilledText == null){
				m_HumansKilledText = cachedTransform.FindChild("TopLeft/Fence/PersonBacking/Score").GetComponent<tk2dTextMesh>();
			}
			return m_HumansKilledText;
		}
	}
	public CloudTiler cachedCloudTiler{
		get{
			if(m_CloudTiler == null){
				m_CloudTiler = cachedTransform.FindChild("GeneralAssets/Mist").GetComponent<CloudTiler>();
			}
			return m_CloudTiler;
		}
	}
	/// <summary>
	/// Element 1 is the continue button, 2 the Amount text ToggleContinue fills and 4 the Time text
	/// coContinue counts down in.
	/// </summary>
	public tk2dGuiElement[] cachedContinuePlayingAsssets{
		get{
			if(m_ContinuePlayingAssets == null){
				m_ContinuePlayingAssets = new tk2dGuiElement[]{
					cachedTransform.FindChild("GameOverMenu/GameOver/ContinuePlaying/ContinuePlayingBackground")
						.GetComponent<tk2dGuiElement>(),
						cachedTransform.FindChild("GameOverMenu/GameOver/ContinuePlaying/ContinuePlayingBackground/ContinueButton")
						.GetComponent<tk2dGuiElement>(),
						cachedTransform.FindChild("GameOverMenu/GameOver/ContinuePlaying/ContinuePlayingBackground/ContinueButton/AmountBackground/Amount")
						.GetComponent<tk2dGuiElement>(),
						cachedTransform.FindChild("GameOverMenu/GameOver/ContinuePlaying/ContinuePlayingBackground/ContinueButton/AmountBackground")
						.GetComponent<tk2dGuiElement>(),
						cachedTransform.FindChild("GameOverMenu/GameOver/ContinuePlaying/ContinuePlayingBackground/ContinueButton/AmountBackground/Time")
						.GetComponent<tk2dGuiElement>()
				};
			}
			return m_ContinuePlayingAssets;
		}
	}
	/// <summary>
	/// A single element, the double-up button.
	/// </summary>
	public tk2dGuiElement[] cachedDoubleUpAsssets{
		get{
			if(m_DoubleUpAssets == null){
				m_DoubleUpAssets = new tk2dGuiElement[]{
						cachedTransform.FindChild("GameOverMenu/GameOver/DoubleUpButton")
						.GetComponent<tk2dGuiElement>()
				};
			}
			return m_DoubleUpAssets;
		}
	}
	/// <summary>
	/// Elements 0 to 3 are labels, 4 to 7 the value texts GameFinished writes, then Quit, PlayAgain
	/// and the background.
	/// </summary>
	public tk2dGuiElement[] cachedGameOverAssets{
		get{
			if(m_GameOverAssets == null){
				m_GameOverAssets = new tk2dGuiElement[]{
					cachedTransform.FindChild("GameOverMenu/GameOver/Humans")
						.GetComponent<tk2dGuiElement>(),
					cachedTransform.FindChild("GameOverMenu/GameOver/Score")
						.GetComponent<tk2dGuiElement>(),
					cachedTransform.FindChild("GameOverMenu/GameOver/TotalScore")
						.GetComponent<tk2dGuiElement>(),
					cachedTransform.FindChild("GameOverMenu/GameOver/Coins")
						.GetComponent<tk2dGuiElement>(),
					cachedTransform.FindChild("GameOverMenu/GameOver/Humans/Score")
						.GetComponent<tk2dGuiElement>(),
					cachedTransform.FindChild("GameOverMenu/GameOver/Score/Score")
						.GetComponent<tk2dGuiElement>(),
					cachedTransform.FindChild("GameOverMenu/GameOver/TotalScore/Score")
						.GetComponent<tk2dGuiElement>(),
					cachedTransform.FindChild("GameOverMenu/GameOver/Coins/Score")
						.GetComponent<tk2dGuiElement>(),
					cachedTransform.FindChild("GameOverMenu/GameOver/Quit")
						.GetComponent<tk2dGuiElement>(),
					cachedTransform.FindChild("GameOverMenu/GameOver/PlayAgain")
						.GetComponent<tk2dGuiElement>(),
					cachedTransform.FindChild("GameOverMenu/GameOver/Background")
						.GetComponent<tk2dGuiElement>()
				};
			}
			return m_GameOverAssets;
		}
	}
	/// <summary>
	/// One back button serves every overlay; handlers change its messageName to send the next press
	/// to the right place.
	/// </summary>
	public tk2dButton cachedBackButton{
		get{
			if(m_BackButton == null){
				m_BackButton = cachedTransform.FindChild("PauseMenu/Buttons/Back").GetComponent<tk2dButton>();
			}
			return m_BackButton;
		}
	}
	/// <summary>
	/// Order of the pause menu; element 4 is the HUD sound button, so the pause toggling also shows
	/// and hides it.
	/// </summary>
	public tk2dGuiElement[] cachedPauseAssets{
		get{
			if(m_PauseAssets == null){
				m_PauseAssets = new tk2dGuiElement[]{
					cachedTransform.FindChild("PauseMenu/Buttons/Resume")
						.GetComponent<tk2dGuiElement>(),
					cachedTransform.FindChild("PauseMenu/Buttons/Quit")
						.GetComponent<tk2dGuiElement>(),
					cachedTransform.FindChild("PauseMenu/Buttons/HighScore")
						.GetComponent<tk2dGuiElement>(),
					cachedTransform.FindChild("PauseMenu/Buttons/Settings")
						.GetComponent<tk2dGuiElement>(),
					cachedTransform.FindChild("TopRight/Fence/SoundButton")
						.GetComponent<tk2dGuiElement>(),
					cachedTransform.FindChild("PauseMenu/Buttons/Achievements")
						.GetComponent<tk2dGuiElement>(),
					cachedTransform.FindChild("PauseMenu/Buttons/ShopButton")
						.GetComponent<tk2dGuiElement>(),
					cachedTransform.FindChild("PauseMenu/Buttons/ShopButton/Shop")
						.GetComponent<tk2dGuiElement>(),
					cachedTransform.FindChild("PauseMenu/Buttons/ShopButton/Shop/Arrow1")
						.GetComponent<tk2dGuiElement>(),
					cachedTransform.FindChild("PauseMenu/Buttons/ShopButton/Shop/Arrow2")
						.GetComponent<tk2dGuiElement>(),
					cachedTransform.FindChild("PauseMenu/Buttons/ShopButton/Shop/Arrow3")
						.GetComponent<tk2dGuiElement>()
				};
			}
			return m_PauseAssets;
		}
	}
	/// <summary>
	/// Element 5 is the title sprite switched between the pause and game-over titles.
	/// </summary>
	public tk2dGuiElement[] cachedGeneralAssets{
		get{
			if(m_GeneralAssets == null){
				m_GeneralAssets = new tk2dGuiElement[]{
					cachedTransform.FindChild("GeneralAssets/Assets/Blood")
						.GetComponent<tk2dGuiElement>(),
					cachedTransform.FindChild("GeneralAssets/Assets/MetalBottom")
						.GetComponent<tk2dGuiElement>(),
					cachedTransform.FindChild("GeneralAssets/Assets/MetalTop")
						.GetComponent<tk2dGuiElement>(),
					cachedTransform.FindChild("GeneralAssets/Assets/Ring")
						.GetComponent<tk2dGuiElement>(),
					cachedTransform.FindChild("GeneralAssets/Assets/Fade")
						.GetComponent<tk2dGuiElement>(),
					cachedTransform.FindChild("GeneralAssets/Assets/Title")
						.GetComponent<tk2dGuiElement>(),
					cachedTransform.FindChild("GeneralAssets/Mist/Mist1")
						.GetComponent<tk2dGuiElement>(),
					cachedTransform.FindChild("GeneralAssets/Mist/Mist2")
						.GetComponent<tk2dGuiElement>(),
					cachedTransform.FindChild("GeneralAssets/Mist/Mist3")
						.GetComponent<tk2dGuiElement>(),
					cachedTransform.FindChild("GeneralAssets/Assets/Fence")
						.GetComponent<tk2dGuiElement>()
				};
			}
			return m_GeneralAssets;
		}
	}
	
	public Transform cachedLowerLeftTransform{
		get{
			if(m_LowerLeftTrans == null){
				m_LowerLeftTrans = cachedTransform.FindChild("BottomLeft").transform;
			}
			return m_LowerLeftTrans;
		}
	}
	public Transform cachedLowerRightTransform{
		get{
			if(m_LowerRightTrans == null){
				m_LowerRightTrans = cachedTransform.FindChild("BottomRight").transform;
			}
			return m_LowerRightTrans;
		}
	}
	
	public Transform cachedUpperLeftTransform{
		get{
			if(m_UpperLeftTrans == null){
				m_UpperLeftTrans = cachedTransform.FindChild("TopLeft").transform;
			}
			return m_UpperLeftTrans;
		}
	}
	public Transform cachedUpperRightTransform{
		get{
			if(m_UpperRightTrans == null){
				m_UpperRightTrans = cachedTransform.FindChild("TopRight").transform;
			}
			return m_UpperRightTrans;
		}
	}
	
	/// <summary>
	/// In the tutorial the Bull has no TestBullMover, so m_Bull stays null and each read runs
	/// GameObject.Find again.
	/// </summary>
	public TestBullMover cachedBull{
		get{
			if(m_Bull == null){
				m_Bull = GameObject.Find("Bull").GetComponent<TestBullMover>();
			}
			return m_Bull;
		}
	}
	public TutorialBull cachedTutorialBull{
		get{
			if(m_TutorialBull == null){
				m_TutorialBull = GameObject.Find("Bull").GetComponent<TutorialBull>();
			}
			return m_TutorialBull;
		}
	}
	/// <summary>
	/// HUD elements shown by Begin; ToggleAttackZoneStuff switches their buttons off inside an
	/// attack zone.
	/// </summary>
	public tk2dGuiElement[] cachedUIAssets{
		get{
			if(m_UIAssets == null){
				m_UIAssets = new tk2dGuiElement[]{
					cachedTransform.FindChild("BottomLeft/Fence")
						.GetComponent<tk2dGuiElement>(),
					cachedTransform.FindChild("BottomRight/Fence")
						.GetComponent<tk2dGuiElement>(),
					cachedTransform.FindChild("TopLeft/Fence")
						.GetComponent<tk2dGuiElement>(),
					cachedTransform.FindChild("TopCenter/Fence")
						.GetComponent<tk2dGuiElement>(),
					cachedTransform.FindChild("TopRight/Fence")
						.GetComponent<tk2dGuiElement>(),
					cachedTransform.FindChild("BottomLeft/Fence/BullHornBacking")
						.GetComponent<tk2dGuiElement>(),
					cachedTransform.FindChild("BottomLeft/Fence/BullHornBacking/BullHorn")
						.GetComponent<tk2dGuiElement>(),
					cachedTransform.FindChild("BottomRight/Fence/Lives/Live1")
						.GetComponent<tk2dGuiElement>(),
					cachedTransform.FindChild("BottomRight/Fence/Lives/Live2")
						.GetComponent<tk2dGuiElement>(),
					cachedTransform.FindChild("BottomRight/Fence/Lives/Live3")
						.GetComponent<tk2dGuiElement>(),
					cachedTransform.FindChild("TopCenter/Fence/ScoreBacking")
						.GetComponent<tk2dGuiElement>(),
					cachedTransform.FindChild("TopCenter/Fence/ScoreBacking/Score")
						.GetComponent<tk2dGuiElement>(),
					cachedTransform.FindChild("TopCenter/Fence/ScoreBacking/RageGauge")
						.GetComponent<tk2dGuiElement>(),
					cachedTransform.FindChild("TopCenter/Fence/ScoreBacking/RageGauge/Rage")
						.GetComponent<tk2dGuiElement>(),
					cachedTransform.FindChild("TopLeft/Fence/PersonBacking")
						.GetComponent<tk2dGuiElement>(),
					cachedTransform.FindChild("TopLeft/Fence/PersonBacking/PersonScore")
						.GetComponent<tk2dGuiElement>(),
					cachedTransform.FindChild("TopLeft/Fence/PersonBacking/Score")
						.GetComponent<tk2dGuiElement>(),
					cachedTransform.FindChild("TopRight/Fence/PauseButton")
						.GetComponent<tk2dGuiElement>(),
				};
			}
			return m_UIAssets;
		}
	}
	
	public tk2dButton cachedBloodButton{
		get{
			if(m_BloodButton == null){
				m_BloodButton = cachedTransform.FindChild("PauseMenu/Settings/BloodSetting/Button").GetComponent<tk2dButton>();
			}
			return m_BloodButton;
		}
	}
	public tk2dButton cachedVibrateButton{
		get{
			if(m_VibrateButton == null){
				m_VibrateButton = cachedTransform.FindChild("PauseMenu/Settings/VibrateSetting/Button").GetComponent<tk2dButton>();
			}
			return m_VibrateButton;
		}
	}
	/// <summary>
	/// The label lives on the BloodSetting node itself while its button is the Button child; the
	/// vibrate and controls settings use the same layout.
	/// </summary>
	public tk2dTextMesh cachedBloodText{
		get{
			if(m_BloodText == null){
				m_BloodText = cachedTransform.FindChild("PauseMenu/Settings/BloodSetting").GetComponent<tk2dTextMesh>();
			}
			return m_BloodText;
		}
	}
	
	public tk2dTextMesh cachedVibrateText{
		get{
			if(m_VibrateText == null){
				m_VibrateText = cachedTransform.FindChild("PauseMenu/Settings/VibrateSetting").GetComponent<tk2dTextMesh>();
			}
			return m_VibrateText;
		}
	}
	public tk2dButton cachedControlsButton{
		get{
			if(m_ControlsButton == null){
				m_ControlsButton = cachedTransform.FindChild("PauseMenu/Settings/Controls/Button").GetComponent<tk2dButton>();
			}
			return m_ControlsButton;
		}
	}
	
	public tk2dTextMesh cachedControlsText{
		get{
			if(m_ControlsText == null){
				m_ControlsText = cachedTransform.FindChild("PauseMenu/Settings/Controls").GetComponent<tk2dTextMesh>();
			}
			return m_ControlsText;
		}
	}
	/// <summary>
	/// Elements 0 and 1 are the heading texts, 2 to 4 the objective texts, 5 the Objectives node
	/// that holds AchFade, and 6 to 8 the outcome sprites.
	/// </summary>
	public tk2dGuiElement[] cachedAchievementAssets{
		get{
			if(m_AchievementsAssets == null){
				m_AchievementsAssets = new tk2dGuiElement[]{
					cachedTransform.FindChild("PauseMenu/Achievements/Objectives/ObjectivesNumber")
						.GetComponent<tk2dGuiElement>(),
					cachedTransform.FindChild("PauseMenu/Achievements/Objectives/ObjectivesNumber/Objective")
						.GetComponent<tk2dGuiElement>(),
					
					cachedTransform.FindChild("PauseMenu/Achievements/Objectives/HumanObjectives")
						.GetComponent<tk2dGuiElement>(),
					cachedTransform.FindChild("PauseMenu/Achievements/Objectives/WeaponsObjectives")
						.GetComponent<tk2dGuiElement>(),
					cachedTransform.FindChild("PauseMenu/Achievements/Objectives/FoodObjectives")
						.GetComponent<tk2dGuiElement>(),
					
					cachedTransform.FindChild("PauseMenu/Achievements/Objectives")
						.GetComponent<tk2dGuiElement>(),
					
					cachedTransform.FindChild("PauseMenu/Achievements/Objectives/HumanObjectives/Outcome")
						.GetComponent<tk2dGuiElement>(),
					cachedTransform.FindChild("PauseMenu/Achievements/Objectives/WeaponsObjectives/Outcome")
						.GetComponent<tk2dGuiElement>(),
					cachedTransform.FindChild("PauseMenu/Achievements/Objectives/FoodObjectives/Outcome")
						.GetComponent<tk2dGuiElement>()
				};
			}
			return m_AchievementsAssets;
		}
	}
	
	/// <summary>
	/// Element 0 is the background whose parent the stats animations move, then label and Amount
	/// pairs, with the DressUp pair after SteakAndChips, and 17 the arrow.
	/// </summary>
	public tk2dGuiElement[] cachedStatsAssets{
		get{
			if(m_StatsAssets == null){
				m_StatsAssets = new tk2dGuiElement[]{
					cachedTransform.FindChild("PauseMenu/Achievements/SideMenu/StatsBackground")
						.GetComponent<tk2dGuiElement>(),
					
					cachedTransform.FindChild("PauseMenu/Achievements/SideMenu/StatsBackground/1Lifes")
						.GetComponent<tk2dGuiElement>(),
					cachedTransform.FindChild("PauseMenu/Achievements/SideMenu/StatsBackground/1Lifes/Amount")				
						.GetComponent<tk2dGuiElement>(),
					
					cachedTransform.FindChild("PauseMenu/Achievements/SideMenu/StatsBackground/2Rage 15")
						.GetComponent<tk2dGuiElement>(),
					cachedTransform.FindChild("PauseMenu/Achievements/SideMenu/StatsBackground/2Rage 15/Amount")
						.GetComponent<tk2dGuiElement>(),
					
					cachedTransform.FindChild("PauseMenu/Achievements/SideMenu/StatsBackground/3Rage 30")
						.GetComponent<tk2dGuiElement>(),
					cachedTransform.FindChild("PauseMenu/Achievements/SideMenu/StatsBackground/3Rage 30/Amount")
						.GetComponent<tk2dGuiElement>(),
					
					cachedTransform.FindChild("PauseMenu/Achievements/SideMenu/StatsBackground/4Rage 60")
						.GetComponent<tk2dGuiElement>(),
					cachedTransform.FindChild("PauseMenu/Achievements/SideMenu/StatsBackground/4Rage 60/Amount")
						.GetComponent<tk2dGuiElement>(),
					
					cachedTransform.FindChild("PauseMenu/Achievements/SideMenu/StatsBackground/5DoubleUp")
						.GetComponent<tk2dGuiElement>(),
					cachedTransform.FindChild("PauseMenu/Achievements/SideMenu/StatsBackground/5DoubleUp/Amount")
						.GetComponent<tk2dGuiElement>(),

					cachedTransform.FindChild("PauseMenu/Achievements/SideMenu/StatsBackground/7FullOn")
						.GetComponent<tk2dGuiElement>(),
					cachedTransform.FindChild("PauseMenu/Achievements/SideMenu/StatsBackground/7FullOn/Amount")
						.GetComponent<tk2dGuiElement>(),

					cachedTransform.FindChild("PauseMenu/Achievements/SideMenu/StatsBackground/8SteakAndChips")
						.GetComponent<tk2dGuiElement>(),
					cachedTransform.FindChild("PauseMenu/Achievements/SideMenu/StatsBackground/8SteakAndChips/Amount")
						.GetComponent<tk2dGuiElement>(),
					cachedTransform.FindChild("PauseMenu/Achievements/SideMenu/StatsBackground/6DressUp")
						.GetComponent<tk2dGuiElement>(),
					cachedTransform.FindChild("PauseMenu/Achievements/SideMenu/StatsBackground/6DressUp/Amount")
						.GetComponent<tk2dGuiElement>(),
					cachedTransform.FindChild("PauseMenu/Achievements/SideMenu/StatsBackground/Arrow")
						.GetComponent<tk2dGuiElement>()
				};
			}
			return m_StatsAssets;
		}
	}
	
	/// <summary>
	/// The same StatsBackground node as cachedStatsAssets[0]; its messageName alternates between
	/// coStatsPressed and coStatsClose.
	/// </summary>
	public tk2dButton cachedStatsButton{
		get{
			if(m_StatsButton == null){
				m_StatsButton = cachedTransform.FindChild("PauseMenu/Achievements/SideMenu/StatsBackground").GetComponent<tk2dButton>();
			}
			return m_StatsButton;
		}
	}
	/// <summary>
	/// Found under element 5 of cachedAchievementAssets, so that array is built first.
	/// </summary>
	public FourVertexGradient cachedAchFade{
		get{
			if(m_AchFade == null){
				m_AchFade = cachedAchievementAssets[5].cachedTransform.FindChild("AchFade").GetComponent<FourVertexGradient>();
			}
			return m_AchFade;
		}
	}
	
	/// <summary>
	/// Sprite that GameFinished and DoubleUpPressed show on a new best score.
	/// </summary>
	public tk2dSprite cachedNewHighScoreSprite{
		get{
			if(m_NewHighScore == null){
				m_NewHighScore = cachedTransform.FindChild("GameOverMenu/GameOver/TotalScore/HighScore").GetComponent<tk2dSprite>();
			}
			return m_NewHighScore;
		}
	}
	
	public ParticleEmitter cachedNewHighScoreEffect{
		get{
			if(m_NewHighScoreEffect == null){
				m_NewHighScoreEffect = cachedTransform.FindChild("GameOverMenu/GameOver/TotalScore/HighScoreEffect").GetComponent<ParticleEmitter>();
			}
			return m_NewHighScoreEffect;
		}
	}
	public ParticleEmitter cachedObjectiveDoneEffect{
		get{
			if(m_ObjectiveDoneEffect == null){
				m_ObjectiveDoneEffect = cachedTransform.FindChild("TopCenter/Fence/ScoreBacking/Multiplier/ObjectiveDoneEffect").GetComponent<ParticleEmitter>();
			}
			return m_ObjectiveDoneEffect;
		}
	}
#endregion
}
