/*
 * Runs the main menu: shows and hides groups of tk2d GUI elements, animates each screen change
 * with frame-by-frame easing coroutines, and handles a coin shop, coin-pack and ad-removal
 * purchases through GoogleIAB, settings toggles, and Facebook and Twitter login and sharing. Scene
 * objects come from lazily cached properties that find children by hierarchy path, and much code
 * indexes those arrays by position, so their order matters. Screens pass control on by setting a
 * button's messageName to a method name here. GameManager.Current.backID is 0 during transitions
 * and a screen number afterwards. AppearAndEnable wires the events, and coPlayPressed removes the
 * billing listeners before destroying the menu.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using Prime31;

/// <summary>
/// One component drives every menu screen. Fields such as currentSprites, currentItem and
/// currentAmount carry a choice from the button press that starts a flow to the later callback or
/// coroutine that finishes it.
/// </summary>
public class MainMenu : MonoBehaviour
{
	/// <summary>
	/// Backing store for cachedTransform, filled on first read.
	/// </summary>
	UnityEngine.Transform m_Transform;

	//Methods
	void ButtonDown (tk2dButton sender)
	{
		// Held-button guard: collects every other enabled tk2dButton in the scene into
		// activeButtons and disables them, so only the pressed one can act until ButtonUp. Buttons
		// are matched by name, so any button named like the sender is left alone. Buttons that
		// were already disabled are not collected, so a repeated ButtonDown adds no duplicates and
		// ButtonUp leaves pre-disabled buttons off.
		foreach (tk2dButton button in GetAllButtonsInScene()) {
			if (button.name != sender.name) {
				if (button.enabled == true) {
					activeButtons.Add (button);
				}
			}
		}
		DisableActiveButtons ();
	}

	/// <summary>
	/// Turns off each button gathered by ButtonDown; the list keeps them so ButtonUp can restore
	/// exactly this set.
	/// </summary>
	void DisableActiveButtons ()
	{
		foreach (tk2dButton button in activeButtons) {
			button.enabled = false;
		}
	}

	/// <summary>
	/// Release counterpart of ButtonDown: re-enables the buttons it disabled and empties the list,
	/// so the next press starts from an empty set.
	/// </summary>
	void ButtonUp (tk2dButton sender)
	{
		foreach (tk2dButton button in activeButtons) {
			button.enabled = true;
		}
		// Same effect as clearing the list; without it, the next ButtonUp would also re-enable
		// buttons from an earlier press.
		activeButtons.RemoveRange (0, activeButtons.Count);
	}

	/// <summary>
	/// Looks the key up in the sound manager's cached sound box and plays it. Does nothing when
	/// SoundManager.Current is not set, so menu code can call it without a sound manager present.
	/// </summary>
	void PlaySound (string sound)
	{
		if (SoundManager.Current) {
			SoundManager.Current.PlaySound (SoundManager.Current.cachedSoundBox.GetSoundForKey (sound));
		}
	}

	/// <summary>
	/// Same lookup with an explicit volume; each sound call in this class passes button-pressed at
	/// 0.5.
	/// </summary>
	void PlaySound (string sound, float volume)
	{
		if (SoundManager.Current) {
			SoundManager.Current.PlaySound (SoundManager.Current.cachedSoundBox.GetSoundForKey (sound), volume);
		}
	}

	#region MenuItems
	/// <summary>
	/// Lays out the shop: finds every ShopItems in the scene, refreshes each price, then places
	/// them in a row sorted cheapest first, 940 units apart at y -165, z -20. Example: prices 500,
	/// 100 and 300 end at x 0 (100), 940 (300) and 1880 (500). List.Sort is not stable, so items of
	/// equal price may swap places between runs.
	/// </summary>
	void SortItemOrder ()
	{
		ShopItems[] itemsInScene = FindObjectsOfType (typeof(ShopItems)) as ShopItems[];
		List<ShopItems> itemList = new List<ShopItems> ();
		List<tk2dButton> buttonList = new List<tk2dButton> ();

		foreach (ShopItems sItem in itemsInScene) {
			// SetPrice has to run before the sort, because the comparison reads price.
			sItem.SetPrice ();
			// Each item needs a child named Background carrying a tk2dButton; if FindChild returns
			// null, the GetComponent call on it throws and the layout stops.
			buttonList.Add (sItem.transform.FindChild ("Background").GetComponent<tk2dButton> ());
			itemList.Add (sItem);
		}
		itemList.Sort ((a, b) => a.price.CompareTo (b.price));
		for (int i = 0; i < itemList.Count; i++) {
			// Positions are local to each item's parent; index 0 sits at x 0 and each later item
			// one 940-unit step further right.
			itemList [i].transform.localPosition = new Vector3 (i * 940, -165, -20);
		}
	}

	/// <summary>
	/// Handles a tap on a shop item's Background button. The ShopItems component sits on the
	/// button's parent, whose name also serves as the item name in the dialog. Ignored while
	/// canPressItem is false, which is the case while a dialog or the coin packs cover the shop or
	/// the locker is closing. Before the first purchase every item goes to the free dialog. After
	/// it, DressUp and Vile can be bought once and other types repeatedly, each only if the saved
	/// coin total covers the price.
	/// </summary>
	void ItemPressed (tk2dButton sender)
	{
		if (canPressItem) {
			PlaySound ("button-pressed", 0.5f);
			ShopItems item = sender.transform.parent.GetComponent<ShopItems> ();

			// BOUGHTFIRSTITEM false means the one free purchase is still available.
			if (GameManager.Current.BOUGHTFIRSTITEM) {
				switch (item.itemType) {
				case ItemType.DressUp:
					// A positive PLAYDRESSUP count means the pack is owned, so it is not offered
					// again.
					if (GameManager.Current.PLAYDRESSUP > 0) {
						ItemAlreadyPurchased ();
					} else if (PlayerPrefs.GetInt ("total_coins") >= item.price) {
						ShowShopDialog (sender.transform.parent.name, item.price);
						// currentCoins and currentItem carry the pending choice to ConfirmBuy or
						// CancelBuy; they are set only when a dialog opens.
						currentCoins = item.price;
						currentItem = item.itemType;
					} else {
						NotEnoughFunds ();
					}
					break;
				case ItemType.Vile:
					// Vile is also a one-time purchase; VILE > 0 is what BloodPressed checks
					// before letting the player toggle blood.
					if (GameManager.Current.VILE > 0) {
						ItemAlreadyPurchased ();
					} else if (PlayerPrefs.GetInt ("total_coins") >= item.price) {
						ShowShopDialog (sender.transform.parent.name, item.price);
						currentCoins = item.price;
						currentItem = item.itemType;
					} else {
						NotEnoughFunds ();
					}
					break;
				default:
					// Other item types can be bought again whenever the player can afford them.
					if (PlayerPrefs.GetInt ("total_coins") >= item.price) {
						ShowShopDialog (sender.transform.parent.name, item.price);
						currentCoins = item.price;
						currentItem = item.itemType;
					} else {
						NotEnoughFunds ();
					}
					break;
				}
			} else {
				// Free path: the dialog opens without any balance check.
				ShowShopDialogFree (sender.transform.parent.name, item.price);
				// A currentCoins of 0 is what ConfirmBuy reads as the free first purchase, so it
				// records BOUGHTFIRSTITEM instead of charging.
				currentCoins = 0;
				currentItem = item.itemType;
			}
		}
	}

	/// <summary>
	/// Turns the shop dialog background into a one-button notice saying the item is owned; tapping
	/// the background runs AlreadyBought, which returns to the shop. Everything that could start
	/// another action behind it is switched off and the fade is shown: the back button, item
	/// scroll, coin counter and shop item buttons.
	/// </summary>
	void ItemAlreadyPurchased ()
	{
		cachedShopDialogAssets [0].cachedRenderer.enabled = true;

		// The notice text sits at y 310, lower than the y 400 used by the purchase dialogs.
		cachedShopDialogAssets [1].cachedTransform.localPosition = new Vector3 (500, 310, -1);
		cachedShopDialogAssets [1].cachedText.text = "You have already bought this item!";
		cachedShopDialogAssets [1].cachedText.Commit ();
		cachedShopDialogAssets [1].cachedRenderer.enabled = true;

		// The background panel is the only button enabled here, so it serves as the dismiss
		// control.
		cachedShopDialogAssets [0].cachedButton.messageName = "AlreadyBought";
		cachedShopDialogAssets [0].cachedButton.enabled = true;
		cachedBackButton.enabled = false;
		cachedIAPAssetScroll.enabled = false;
		cachedIAPFade.cachedRenderer.enabled = true;

		foreach (tk2dGuiElement element in cachedBuyMoreCoinsAssets) {
			if (element.cachedButton)
				element.cachedButton.enabled = false;
		}

		foreach (tk2dGuiElement element in cachedIAPAssets) {
			if (element.cachedButton) {
				element.cachedButton.enabled = false;
			}
		}
	}

	/// <summary>
	/// Same one-button notice as ItemAlreadyPurchased with the not-enough-coins text. Dismissing
	/// runs HideMessage, which plays the click sound before restoring the shop.
	/// </summary>
	void NotEnoughFunds ()
	{
		foreach (tk2dGuiElement element in cachedBuyMoreCoinsAssets) {
			if (element.cachedButton) {
				element.cachedButton.enabled = false;
			}
		}
		foreach (tk2dGuiElement element in cachedIAPAssets) {
			if (element.cachedButton) {
				element.cachedButton.enabled = false;
			}
		}
		cachedShopDialogAssets [0].cachedRenderer.enabled = true;
		cachedShopDialogAssets [1].cachedTransform.localPosition = new Vector3 (500, 310, -1);
		cachedShopDialogAssets [1].cachedText.text = "You dont have enough coins to buy this item!";
		cachedShopDialogAssets [1].cachedText.Commit ();
		cachedShopDialogAssets [1].cachedRenderer.enabled = true;

		cachedShopDialogAssets [0].cachedButton.enabled = true;
		cachedShopDialogAssets [0].cachedButton.messageName = "HideMessage";
		cachedBackButton.enabled = false;
		cachedIAPAssetScroll.enabled = false;
		cachedIAPFade.cachedRenderer.enabled = true;
	}

	/// <summary>
	/// Opens the Yes/No purchase dialog. ToggleIAPAssets(false) first disables shop input and shows
	/// the fade. The text under Background then gets the question, with the price grouped, e.g.
	/// 12500 as 12,500. All dialog renderers are turned on and every button except the Background
	/// panel is enabled, leaving Yes and No as the active controls.
	/// </summary>
	void ShowShopDialog (string name, int price)
	{
		ToggleIAPAssets (false);
		// The invariant culture groups with commas whatever the device locale is.
		string currentPrice = price.ToString ("#,#", CultureInfo.InvariantCulture.NumberFormat);
		if (name == "SkipCurrentObjective") {
			cachedShopDialogAssets [1].cachedTransform.localPosition = new Vector3 (500, 400, -1);
		} else {
			cachedShopDialogAssets [1].cachedTransform.localPosition = new Vector3 (500, 400, -1);
		}
		// Layout for the wrapped dialog text: centred, line spacing 20, wrapping at a width of
		// 940.
		cachedShopDialogAssets [1].cachedText.anchor = TextAnchor.MiddleCenter;
		cachedShopDialogAssets [1].cachedText.lineSpacing = 20;
		cachedShopDialogAssets [1].cachedText._maxLineWidth = 940;
		foreach (tk2dGuiElement element in cachedShopDialogAssets) {
			// Only the TextMesh child of the Background panel matches here; the Yes and No labels
			// have parents named Yes and No and keep their own text.
			if (element.cachedText && element.cachedTransform.parent.name == "Background") {
				element.cachedText.text = "Are you Sure you want to spend " + currentPrice + " coins for '" + name + "'?";
				element.cachedText.Commit ();
			}
			cachedIAPFade.cachedRenderer.enabled = true;
			if (element.cachedRenderer) {
				element.cachedRenderer.enabled = true;
			}
			if (element.cachedButton) {
				// The panel itself stays inert, so a tap on it outside Yes and No does nothing.
				if (element.cachedTransform.name != "Background") {
					element.cachedButton.enabled = true;
				} else
					element.cachedButton.enabled = false;
			}
		}
	}

	/// <summary>
	/// Free-first-item version of ShowShopDialog with the same layout. The text announces the item
	/// is free, and ConfirmBuy later sees currentCoins 0.
	/// </summary>
	void ShowShopDialogFree (string name, int price)
	{
		ToggleIAPAssets (false);
		if (name == "SkipCurrentObjective") {
			cachedShopDialogAssets [1].cachedTransform.localPosition = new Vector3 (500, 400, -1);
		} else {
			cachedShopDialogAssets [1].cachedTransform.localPosition = new Vector3 (500, 400, -1);
		}
		cachedShopDialogAssets [1].cachedText.anchor = TextAnchor.MiddleCenter;
		cachedShopDialogAssets [1].cachedText.lineSpacing = 20;
		cachedShopDialogAssets [1].cachedText._maxLineWidth = 940;
		foreach (tk2dGuiElement element in cachedShopDialogAssets) {
			if (element.cachedText && element.cachedTransform.parent.name == "Background") {
				element.cachedText.text = "As this is your first buy we will give you this for free!";
				element.cachedText.Commit ();
			}
			cachedIAPFade.cachedRenderer.enabled = true;
			if (element.cachedRenderer) {
				element.cachedRenderer.enabled = true;
			}
			if (element.cachedButton && element.cachedTransform.name != "Background") {
				element.cachedButton.enabled = true;
			}
		}
	}

	/// <summary>
	/// Yes button handler. With currentCoins 0 it records the free first purchase. Otherwise it
	/// deducts the price through MoneySpent and shows the new balance on the locker coin counter,
	/// e.g. 12,000 minus 2,500 shows 9,500. In both cases GameManager applies currentItem and the
	/// feedback panel names the item type by its enum name.
	/// </summary>
	void ConfirmBuy (tk2dButton sender)
	{
		PlaySound ("button-pressed", 0.5f);
		if (currentCoins == 0) {
			GameManager.Current.UseOneOffItem (OneOffItemType.BOUGHTFIRSTITEM);
		} else {
			// The #,0 format groups thousands and still prints 0 for a zero balance.
			cachedTotalCoins.text = MoneySpent (currentCoins).ToString ("#,0", CultureInfo.InvariantCulture.NumberFormat);
			cachedTotalCoins.Commit ();
		}
		// GameManager receives only the item type; what owning it means is decided there.
		GameManager.Current.ApplyItem (currentItem);
		ShowFeedback ("You have sucessfully bought " + currentItem.ToString ());
	}

	/// <summary>
	/// Closes the dialog and shows the purchase result on the IAP feedback panel. The dialog
	/// elements are hidden and disabled first, so only the feedback can be tapped. Its button is
	/// made non-blockable and routed to HideMessage, which restores the shop.
	/// </summary>
	void ShowFeedback (string message)
	{
		foreach (tk2dGuiElement element in cachedShopDialogAssets) {
			if (element.cachedRenderer) {
				element.cachedRenderer.enabled = false;
			}
			if (element.cachedButton) {
				element.cachedButton.enabled = false;
			}
		}
		foreach (tk2dGuiElement element in cachedIAPFeedbackAssets) {
			if (element.cachedText) {
				element.cachedText.text = message;
				element.cachedText.Commit ();
			}
			if (element.cachedRenderer) {
				element.cachedRenderer.enabled = true;
			}
			if (element.cachedButton) {
				element.cachedButton.isBlockable = false;
				element.cachedButton.messageName = "HideMessage";
				element.cachedButton.enabled = true;
			}
		}
	}

	/// <summary>
	/// Turns input on or off for a screen's elements while a generic message covers it: buttons,
	/// slider input and the back button. When the open screen is Settings, checked through the
	/// parent of currentSprites[0], the four setting buttons are toggled as well, since they are
	/// separate Button children not in the collection. currentSprites must already be set by
	/// MenuButtonPressed.
	/// </summary>
	void ToggleGenericSpritesCollection (tk2dGuiElement[] collectionSprites, bool par1)
	{
		if (currentSprites [0].cachedTransform.parent.name == "Settings") {
			cachedVibrateButton.enabled = cachedControlsButton.enabled = cachedReplayButton.enabled = cachedBloodButton.enabled = par1;
		}
		cachedBackButton.enabled = par1;
		foreach (tk2dGuiElement element in collectionSprites) {
			if (element.cachedButton) {
				element.cachedButton.enabled = par1;
			}
			if (element.cachedSlider) {
				element.cachedSlider.acceptInput = par1;
			}
		}
	}

	/// <summary>
	/// Shows a message over any screen. It hides the shop dialog, writes the text on the IAP
	/// feedback panel, routes the panel's button to HideMessageGeneric and disables the given
	/// collection. The collection is kept in currentHiddenSprites so HideMessageGeneric re-enables
	/// the same set.
	/// </summary>
	void ShowFeedbackGeneric (string message, tk2dGuiElement[] collectionSprites)
	{
		foreach (tk2dGuiElement element in cachedShopDialogAssets) {
			if (element.cachedRenderer) {
				element.cachedRenderer.enabled = false;
			}
			if (element.cachedButton) {
				element.cachedButton.enabled = false;
			}
		}
		currentHiddenSprites = collectionSprites;
		foreach (tk2dGuiElement element in cachedIAPFeedbackAssets) {
			if (element.cachedText) {
				element.cachedText.text = message;
				element.cachedText.Commit ();
			}
			if (element.cachedRenderer) {
				element.cachedRenderer.enabled = true;
			}
			if (element.cachedButton) {
				element.cachedButton.messageName = "HideMessageGeneric";
				element.cachedButton.enabled = true;
			}
		}
		ToggleGenericSpritesCollection (currentHiddenSprites, false);
	}

	/// <summary>
	/// Dismisses the generic message and re-enables the collection remembered by
	/// ShowFeedbackGeneric, together with the back button.
	/// </summary>
	void HideMessageGeneric ()
	{
		PlaySound ("button-pressed", 0.5f);
		cachedBackButton.enabled = true;
		foreach (tk2dGuiElement element in cachedIAPFeedbackAssets) {
			if (element.cachedRenderer) {
				element.cachedRenderer.enabled = false;
			}
			if (element.cachedButton) {
				element.cachedButton.enabled = false;
			}
		}
		ToggleGenericSpritesCollection (currentHiddenSprites, true);
	}

	/// <summary>
	/// Dismisses a shop notice or a purchase result and puts the locker shop back into browsing
	/// mode through ToggleIAPAssets(true).
	/// </summary>
	void HideMessage ()
	{
		PlaySound ("button-pressed", 0.5f);
		cachedBackButton.enabled = true;
		foreach (tk2dGuiElement element in cachedIAPFeedbackAssets) {
			if (element.cachedRenderer) {
				element.cachedRenderer.enabled = false;
			}
			if (element.cachedButton) {
				element.cachedButton.enabled = false;
			}
		}
		ToggleIAPAssets (true);
	}

	/// <summary>
	/// Dismiss target for the already-owned notice. It returns to shop browsing without the click
	/// sound and without touching the IAP feedback panel, which that notice does not use.
	/// </summary>
	void AlreadyBought ()
	{
		ToggleIAPAssets (true);
	}

	/// <summary>
	/// No button handler: nothing is charged or applied, and the feedback panel reports that
	/// currentItem was not bought.
	/// </summary>
	void CancelBuy (tk2dButton sender)
	{
		PlaySound ("button-pressed", 0.5f);
		ShowFeedback ("You have not bought " + currentItem.ToString ());

	}

	/// <summary>
	/// Switches the locker shop between browsing (on) and dialog (off) modes. On enables the item,
	/// coin-counter and back buttons, the item scroll and canPressItem, and hides the fade and all
	/// six dialog elements. Off does the reverse, showing the fade and the dialog with every dialog
	/// button enabled. Callers that need a different dialog state adjust it afterwards.
	/// </summary>
	void ToggleIAPAssets (bool on)
	{
		foreach (tk2dGuiElement element in cachedIAPAssets) {
			if (element.cachedButton) {
				element.cachedButton.enabled = on;
			}
		}
		// canPressItem gates ItemPressed, so a second item tap cannot open another dialog over
		// this one.
		canPressItem = on;
		cachedIAPFade.cachedRenderer.enabled = !on;
		cachedBackButton.enabled = on;
		cachedIAPAssetScroll.enabled = on;
		foreach (tk2dGuiElement element in cachedBuyMoreCoinsAssets) {
			if (element.cachedButton)
				element.cachedButton.enabled = on;
		}

		foreach (tk2dGuiElement element in cachedShopDialogAssets) {
			if (element.cachedRenderer)
				element.cachedRenderer.enabled = !on;
		
			if (element.cachedButton) {
				element.cachedButton.enabled = !on;
			}
		}
	}

	/// <summary>
	/// Subtracts amountSpent from the saved coin total, saves at once and returns the new total.
	/// ItemPressed opens the paid dialog only when the balance covers the price, so with no other
	/// change in between the result is zero or more, e.g. 3,000 - 3,000 = 0.
	/// </summary>
	int MoneySpent (int amountSpent)
	{
		int totalCoins = PlayerPrefs.GetInt ("total_coins") - amountSpent;
		PlayerPrefs.SetInt ("total_coins", totalCoins);
		// Save writes PlayerPrefs out now instead of waiting for the application to quit.
		PlayerPrefs.Save ();
		return totalCoins;
	}
	#endregion


	#region In-App-Purchases
	/// <summary>
	/// Shows a message on the IAP feedback panel and switches the main menu buttons. With
	/// turnButtonsOn true, the panel's button is enabled and routed to HideFeedbackRemoveAds, and
	/// the menu buttons stay off until it is tapped. With false, the panel's button is disabled and
	/// the menu buttons stay on. Used for the ad-removal outcomes.
	/// </summary>
	public void ShowLoading (string message, bool turnButtonsOn)
	{
		foreach (tk2dGuiElement element in cachedIAPFeedbackAssets) {
			if (element.cachedText) {
				element.cachedText.text = message;
				element.cachedText.Commit ();
			}
			if (element.cachedRenderer) {
				element.cachedRenderer.enabled = true;
			}
			if (element.cachedButton) {
				element.cachedButton.messageName = "HideFeedbackRemoveAds";
				element.cachedButton.enabled = turnButtonsOn;
			}
		}
		ToggleMenuButtons (!turnButtonsOn);
	}

	/// <summary>
	/// Text-only version: shows the panel and message without changing its button or the menu.
	/// CoinPackPressed uses it while the store flow starts.
	/// </summary>
	public void ShowLoading (string message)
	{
		foreach (tk2dGuiElement element in cachedIAPFeedbackAssets) {
			if (element.cachedText) {
				element.cachedText.text = message;
				element.cachedText.Commit ();
			}
			if (element.cachedRenderer) {
				element.cachedRenderer.enabled = true;
			}
		}
	}

	/// <summary>
	/// Reports a coin-pack outcome on the feedback panel, e.g. 250000 with success shows 250,000
	/// coins Purchased!!. The panel's button is enabled and routed to HideFeedback, which reopens
	/// the coin-pack list.
	/// </summary>
	public void ShowMessage (int amount, bool success)
	{
		foreach (tk2dGuiElement element in cachedIAPFeedbackAssets) {
			if (element.cachedText) {
				string consumableAmount = amount.ToString ("#,#", CultureInfo.InvariantCulture.NumberFormat);
				if (success) {
					element.cachedText.text = consumableAmount + " coins Purchased!!";
					
				} else {
					element.cachedText.text = consumableAmount + " coins not Purchased!!";
				}
				element.cachedText.Commit ();
			}
			if (element.cachedRenderer) {
				element.cachedRenderer.enabled = true;
			}
			if (element.cachedButton) {
				element.cachedButton.messageName = "HideFeedback";
				element.cachedButton.enabled = true;
			}
		}
	}

	/// <summary>
	/// Dismisses an ad-removal message and clears removeAds, so later billing callbacks are treated
	/// as coin purchases again. It then brings back the main menu buttons.
	/// </summary>
	void HideFeedbackRemoveAds ()
	{
		PlaySound ("button-pressed", 0.5f);
		foreach (tk2dGuiElement element in cachedIAPFeedbackAssets) {
			if (element.cachedRenderer) {
				element.cachedRenderer.enabled = false;
			}
			if (element.cachedButton) {
				element.cachedButton.enabled = false;
			}
		}
		removeAds = false;
		
		ToggleMenuButtons (true);
	}

	/// <summary>
	/// Dismisses a coin-pack result and returns to the pack list: the pack buttons, their scroll,
	/// canPressCoins and the back button come back on.
	/// </summary>
	void HideFeedback ()
	{
		PlaySound ("button-pressed", 0.5f);
		cachedBackButton.enabled = true;
		foreach (tk2dGuiElement element in cachedIAPFeedbackAssets) {
			if (element.cachedRenderer) {
				element.cachedRenderer.enabled = false;
			}
			if (element.cachedButton) {
				element.cachedButton.enabled = false;
			}
		}
		foreach (tk2dGuiElement element in cachedIAPCoinAssets) {
			if (element.cachedButton) {
				element.cachedButton.enabled = true;
			}
		}
		canPressCoins = true;
		cachedIAPCoinAssetScroll.enabled = true;
		// The collider center x is set to the negative of the scroll view's local x. With unit
		// scale, this puts the touch area back over the parent origin however far the content has
		// scrolled; e.g. content at x 600 gets center x -600.
		cachedIAPCoinAssetScroll.cachedCollider.center = new Vector3 (-cachedIAPCoinAssetScroll.cachedTransform.localPosition.x, cachedIAPCoinAssetScroll.cachedCollider.center.y, cachedIAPCoinAssetScroll.cachedCollider.center.z);
	}

	/// <summary>
	/// Credits a consumed purchase. While removeAds is set, only the remove-ads product is acted on
	/// and any other ID is ignored. That product stores the fixed RemoveAds marker that
	/// ToggleMenuButtons compares against, sets AdsRemoved, asks Ads.Current to check again and
	/// shows a confirmation. Otherwise, each listed coin-pack ID, in either of its two forms, adds
	/// currentAmount to the saved total. The amount comes from the pack chosen in CoinPackPressed,
	/// not from the ID.
	/// </summary>
	void AddCoins (string ID)
	{
		int totalCoins = PlayerPrefs.GetInt ("total_coins");
		int totalCoinsUpdated = 0;

		// removeAds is set by RemoveAds and cleared by HideFeedbackRemoveAds, so it decides which
		// kind of purchase this callback completes.
		if (removeAds) {
			if (ID == "uk.co.solvofen.bullhit.removeads") {
				PlayerPrefs.SetInt ("RemoveAds", 91764536);
				PlayerPrefs.Save ();
				PlayerPrefs.SetInt ("AdsRemoved", 1);
				Ads.Current.CheckAds ();
				ShowLoading ("The Ads have been turned off!", true);
			}
		} else {
			switch (ID) {
			case "uk.co.solvofen.Bullhit.20000Coins":
			case "uk.co.solvofen.bullhit.20000coinsandroid":
				// Example: a saved total of 3,000 with currentAmount 50,000 becomes 53,000.
				totalCoinsUpdated = currentAmount + totalCoins;
				break;
			
			case "uk.co.solvofen.Bullhit.50000Coins":
			case "uk.co.solvofen.bullhit.50000coinsandroid":
				totalCoinsUpdated = currentAmount + totalCoins;
				break;
			
			case "uk.co.solvofen.Bullhit.100000Coins":
			case "uk.co.solvofen.bullhit.100000coinsandroid":
				totalCoinsUpdated = currentAmount + totalCoins;
				break;
			
			case "uk.co.solvofen.Bullhit.250000Coins":
			case "uk.co.solvofen.bullhit.250000coinsandroid":
				totalCoinsUpdated = currentAmount + totalCoins;
				break;
			
			case "uk.co.solvofen.Bullhit.500000Coins":
			case "uk.co.solvofen.bullhit.500000coinsandroid":
				totalCoinsUpdated = currentAmount + totalCoins;
				break;
			
			case "uk.co.solvofen.Bullhit.750000Coins":
			case "uk.co.solvofen.bullhit.750000coinsandroid":
				totalCoinsUpdated = currentAmount + totalCoins;
				break;
			
			case "uk.co.solvofen.Bullhit.1000000Coins":
			case "uk.co.solvofen.bullhit.1000000coinsandroid":
				totalCoinsUpdated = currentAmount + totalCoins;
				break;
			}
			// The success message reads currentAmount, so it shows the pack size rather than the
			// new balance.
			ShowMessage (currentAmount, true);
			PlayerPrefs.SetInt ("total_coins", totalCoinsUpdated);
			PlayerPrefs.Save ();

			// The total is read back from PlayerPrefs, so the counter shows exactly the stored
			// value.
			int newTotalCoins = PlayerPrefs.GetInt ("total_coins");
			foreach (tk2dGuiElement element in cachedBuyMoreCoinsAssets) {
				if (element.cachedText) {
					element.cachedText.text = newTotalCoins.ToString ("#,0", CultureInfo.InvariantCulture.NumberFormat);
					element.cachedText.Commit ();
				}
			}
		}
		
	}

	/// <summary>
	/// Starts a coin-pack purchase. The parent name of the tapped button picks the amount and the
	/// store product, e.g. 50,000 sets currentAmount to 50000. The pack buttons, back button and
	/// scroll are disabled and canPressCoins is cleared, so one purchase runs at a time;
	/// HideFeedback turns them back on after the result message. The purchase starts only when
	/// GoogleIAB reports subscription support; otherwise the failure message appears at once.
	/// </summary>
	void CoinPackPressed (tk2dButton sender)
	{
		if (canPressCoins) {
			ShowLoading ("Getting Item...");
			PlaySound ("button-pressed", 0.5f);
			foreach (tk2dGuiElement element in cachedIAPCoinAssets) {
				if (element.cachedButton) {
					element.cachedButton.enabled = false;
				}
			}
			cachedBackButton.enabled = false;
			cachedIAPCoinAssetScroll.enabled = false;
			string buttonID = string.Empty;
			string productID = string.Empty;
			// The case labels are the pack objects' names in the scene, so a pack object's name
			// has to match one of them.
			switch (sender.transform.parent.name) {
			case "20,000":
				currentAmount = 20000;
				buttonID = "uk.co.solvofen.Bullhit.20000Coins";
				productID = "uk.co.solvofen.bullhit.20000coinsandroid";
				break;
			case "50,000":
				currentAmount = 50000;
				buttonID = "uk.co.solvofen.Bullhit.50000Coins";
				productID = "uk.co.solvofen.bullhit.50000coinsandroid";
				break;
			case "100,000":
				currentAmount = 100000;
				buttonID = "uk.co.solvofen.Bullhit.100000Coins";
				productID = "uk.co.solvofen.bullhit.100000coinsandroid";
				break;
			case "250,000":
				currentAmount = 250000;
				buttonID = "uk.co.solvofen.Bullhit.250000Coins";
				productID = "uk.co.solvofen.bullhit.250000coinsandroid";
				break;
			case "500,000":
				currentAmount = 500000;
				buttonID = "uk.co.solvofen.Bullhit.500000Coins";
				productID = "uk.co.solvofen.bullhit.500000coinsandroid";
				break;
			case "750,000":
				currentAmount = 750000;
				buttonID = "uk.co.solvofen.Bullhit.750000Coins";
				productID = "uk.co.solvofen.bullhit.750000coinsandroid";
				break;
			case "1,000,000":
				currentAmount = 1000000;
				buttonID = "uk.co.solvofen.Bullhit.1000000Coins";
				productID = "uk.co.solvofen.bullhit.1000000coinsandroid";
				break;
			}
			if (GoogleIAB.areSubscriptionsSupported ()) {
				GoogleIAB.purchaseProduct (productID);
			} else {
				ShowMessage (currentAmount, false);
			}
			// Cleared whether or not a purchase started; only the result message's HideFeedback
			// sets it again.
			canPressCoins = false;
		}
	}

	/// <summary>
	/// Leaves the coin packs opened from inside the locker and returns to the locker shop. It hides
	/// the packs and the fade, re-enables the shop items and the coin counter with a refreshed
	/// total, re-centres the item scroll collider and restores the depth of the back and sound
	/// buttons. The back button points at coExitLocker again, and backID goes from 0 to 4, matching
	/// coEnterLocker.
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
				int totalCoins = PlayerPrefs.GetInt ("total_coins");
				element.cachedText.text = totalCoins.ToString ("#,0", CultureInfo.InvariantCulture.NumberFormat);
				element.cachedText.Commit ();
			}
		}
		cachedIAPAssetScroll.enabled = true;
		cachedIAPAssetScroll.cachedCollider.center = new Vector3 (-cachedIAPAssetScroll.cachedTransform.localPosition.x, cachedIAPAssetScroll.cachedCollider.center.y, cachedIAPAssetScroll.cachedCollider.center.z);
		cachedIAPCoinAssetScroll.enabled = false;
		// The back and sound buttons return to z -40 and -15 after BuyMoreCoinsPressed moved both
		// to -200.
		cachedBackButton.cachedTransform.localPosition = new Vector3 (cachedBackButton.cachedTransform.localPosition.x, cachedBackButton.cachedTransform.localPosition.y, -40);
		cachedSoundButton.cachedTransform.localPosition = new Vector3 (cachedSoundButton.cachedTransform.localPosition.x, cachedSoundButton.cachedTransform.localPosition.y, -15);
		
		cachedBackButton.messageName = "coExitLocker";
		canPressCoins = false;
		canPressItem = true;
		GameManager.Current.backID = 4;
	}

	/// <summary>
	/// Starts the ad-removal purchase. removeAds is set first so the success and failure callbacks
	/// know this was not a coin pack. Without subscription support a message is shown instead, and
	/// its button later clears removeAds.
	/// </summary>
	void RemoveAds ()
	{
		removeAds = true;
		if (GoogleIAB.areSubscriptionsSupported ()) {
			GoogleIAB.purchaseProduct ("uk.co.solvofen.bullhit.removeads");
		} else {
			ShowLoading ("Can't Make Payments!", true);
		}
	}

	void HandleGoogleIABManagerpurchaseCompleteAwaitingVerificationEvent (string arg1, string arg2)
	{
	}

	/// <summary>
	/// A failed consume is reported as a failed purchase of the pack in currentAmount.
	/// </summary>
	void HandleGoogleIABManagerconsumePurchaseFailedEvent (string obj)
	{
		ShowMessage (currentAmount, false);
	}

	/// <summary>
	/// Second step of a successful purchase: once the product is consumed, AddCoins credits it.
	/// </summary>
	void HandleGoogleIABManagerconsumePurchaseSucceededEvent (GooglePurchase obj)
	{
		AddCoins (obj.productId);
	}

	/// <summary>
	/// removeAds decides which failure message appears; the ad message's button leads to
	/// HideFeedbackRemoveAds, which clears the flag.
	/// </summary>
	void HandleGoogleIABManagerpurchaseFailedEvent (string obj)
	{
		if (removeAds) {
			ShowLoading ("Ads not Removed!", true);
		} else {
			ShowMessage (currentAmount, false);
		}
	}

	/// <summary>
	/// First step after payment: each successful purchase is consumed, the remove-ads product
	/// included, and crediting waits for the consume callback.
	/// </summary>
	void HandleGoogleIABManagerpurchaseSucceededEvent (GooglePurchase obj)
	{
		GoogleIAB.consumeProduct (obj.productId);
	}
	#endregion
	
	#region MenuSetters
	/// <summary>
	/// Brings up the menu; each call adds every button and billing handler again, so one call per
	/// instance is expected. It wires button events, sorts the shop, makes every scene button
	/// blockable, and shows the saved coin total and social login state. It then subscribes the
	/// billing events that RemoveListeners removes, places the corner anchors from the screen
	/// width, starts the chosen appear animation and turns on the menu buttons. The trailer plays
	/// only when the VideoPlayed pref is below 1.
	/// </summary>
	public void AppearAndEnable ()
	{
		cachedSoundButton.enabled = true;
		cachedSoundButton.ButtonPressedEvent += SoundManager.Current.Mute;
		// The toggle shows on when sound is not muted.
		cachedSoundButton.SetToggled (!SoundManager.Current.isMuted);
		cachedPlayButton.ButtonPressedEvent += PlayPressed;
		cachedHowToPlayButton.ButtonPressedEvent += MenuButtonPressed;
		cachedHighScoreButton.ButtonPressedEvent += MenuButtonPressed;
		cachedSettingsButton.ButtonPressedEvent += MenuButtonPressed;
		cachedMeatLockerButton.ButtonPressedEvent += MenuButtonPressed;
		cachedShareButton.ButtonPressedEvent += MenuButtonPressed;
		cachedFreeCoinsButton.ButtonPressedEvent += FreeCoins;
		cachedEnterLockerButton.ButtonPressedEvent += EnterLocker;
		cachedAchButton.ButtonPressedEvent += EnterAchievements;
		SortItemOrder ();
		foreach (tk2dButton button in GetAllButtonsInScene()) {
			button.isBlockable = true;
		}

		foreach (tk2dGuiElement element in cachedBuyMoreCoinsAssets) {
			if (element.cachedText) {
				// A missing total_coins key reads as 0.
				int totalCoins = PlayerPrefs.GetInt ("total_coins", 0);
				element.cachedText.text = totalCoins.ToString ("#,0", CultureInfo.InvariantCulture.NumberFormat);
				element.cachedText.Commit ();
			}
		}

		//Check Login status
		CheckLogInStatus ();
		#region Event Handlers
		// These billing events are reached through the type name, so they are static and keep
		// calling this object until RemoveListeners takes the handlers off.
		GoogleIABManager.purchaseSucceededEvent += HandleGoogleIABManagerpurchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent += HandleGoogleIABManagerpurchaseFailedEvent;
		GoogleIABManager.purchaseCompleteAwaitingVerificationEvent += HandleGoogleIABManagerpurchaseCompleteAwaitingVerificationEvent;
		GoogleIABManager.consumePurchaseSucceededEvent += HandleGoogleIABManagerconsumePurchaseSucceededEvent;
		GoogleIABManager.consumePurchaseFailedEvent += HandleGoogleIABManagerconsumePurchaseFailedEvent;
		#endregion
		// The screen width is read after ScreenEdge measures the main camera; yPos is not set here
		// and keeps its serialized value.
		ScreenEdge.Current.SetValues (Camera.main);
		xPos = ScreenEdge.Current.screenWidth;
		RepositionCornerTrans ();
		switch (menuSpritesAnimationType) {
		case AppearAnimationType.FadeIn:
			StartCoroutine (coFadeIn ());
			break;
		case AppearAnimationType.ComeFromLeft:
			StartCoroutine (coComeFromLeft ());
			break;
		}
		// Enabling the menu buttons also starts the running-man jump loop.
		ToggleMenuButtons (true);

		// VideoPlayed is written before the movie starts, so the trailer does not play again on
		// the next launch.
		if (PlayerPrefs.GetInt ("VideoPlayed", 0) < 1) {
			PlayerPrefs.SetInt ("VideoPlayed", 1);
			PlayTrailer ();
		}
		// 1 marks the main menu as the active screen.
		GameManager.Current.backID = 1;
	}
	
	/// <summary>
	/// Pins the six anchor transforms to the screen edges: x at plus or minus xPos, and y at plus
	/// or minus yPos, or 0 for the middle pair. For example, xPos 800 and yPos 480 put LowerLeft at
	/// (-800, -480). The fence and the two locker metal plates are set to an x scale of 1.125.
	/// </summary>
	void RepositionCornerTrans ()
	{
		cachedLowerLeftTransform.localPosition = new Vector3 (-xPos, -yPos, 0);
		cachedLowerRightTransform.localPosition = new Vector3 (xPos, -yPos, 0);
		cachedMiddleLeftTransform.localPosition = new Vector3 (-xPos, 0, 0);
		cachedMiddleRightTransform.localPosition = new Vector3 (xPos, 0, 0);
		cachedUpperLeftTransform.localPosition = new Vector3 (-xPos, yPos, 0);
		cachedUpperRightTransform.localPosition = new Vector3 (xPos, yPos, 0);
		
		foreach (tk2dSprite sprite in cachedExpandingSprites) {
			sprite.scale = new Vector3 (1.125f, 1, 1);
		}
	}

	/// <summary>
	/// Shows or hides, and enables or disables, the main menu as a whole. That covers the eight
	/// menu buttons and their renderers, the jump animation, three decorations from cachedSprites
	/// (8 MenuTitle, 10 Bull, 11 RunningMan) and the coin counter. It also covers the remove-ads
	/// button, the hover and rotate animations and the social login panel. ShowLoading and the
	/// screen handlers here call it to hand the screen over.
	/// </summary>
	public void ToggleMenuButtons (bool on)
	{
		cachedPlayButton.enabled = cachedPlayButton.cachedRenderer.enabled = on;
		cachedHowToPlayButton.enabled = cachedHowToPlayButton.cachedRenderer.enabled = on;
		cachedHighScoreButton.enabled = cachedHighScoreButton.cachedRenderer.enabled = on;
		cachedSettingsButton.enabled = cachedSettingsButton.cachedRenderer.enabled = on;
		cachedFreeCoinsButton.enabled = cachedFreeCoinsButton.cachedRenderer.enabled = on;
		cachedMeatLockerButton.enabled = cachedMeatLockerButton.cachedRenderer.enabled = on;
		cachedShareButton.enabled = cachedShareButton.cachedRenderer.enabled = on;
		cachedLogoButton.enabled = cachedLogoButton.cachedRenderer.enabled = on;

		// canJump is set before coJump restarts because the loop reads it; with on false, the new
		// loop exits at once.
		canJump = on;
		// Started by name, so a loop from an earlier toggle is stopped first.
		StopCoroutine ("coJump");
		StartCoroutine ("coJump");
		cachedSprites [8].cachedRenderer.enabled = on;
		cachedSprites [10].cachedRenderer.enabled = on;
		cachedSprites [11].cachedRenderer.enabled = on;
		foreach (tk2dGuiElement element in cachedBuyMoreCoinsAssets) {
			if (element.cachedRenderer) {
				element.cachedRenderer.enabled = on;
			}
			if (element.cachedButton) {
				element.cachedButton.enabled = on;
			}
		}
		
		// Once AddCoins has stored the fixed RemoveAds marker, the remove-ads elements stay hidden
		// and disabled whatever on is.
		if (PlayerPrefs.GetInt ("RemoveAds") != 91764536) {
			foreach (tk2dGuiElement element in cachedRemoveAdsAssets) {
				// The renderer is used without a null check, so each element under RemoveAds needs
				// one.
				element.cachedRenderer.enabled = on;
				if (element.cachedButton) {
					element.cachedButton.enabled = on;
				}
			}
		} else {
			foreach (tk2dGuiElement element in cachedRemoveAdsAssets) {
				element.cachedRenderer.enabled = false;
				if (element.cachedButton) {
					element.cachedButton.enabled = false;
				}
			}
		}
		foreach (HoverAnim animation in cachedHoverAnimSprites) {
			animation.enabled = on;
		}
		foreach (Rotate rotate in cachedRotatingSprites) {
			rotate.enabled = on;
		}
		foreach (tk2dGuiElement element in cachedSocialNetWorkAssets) {
			if (element.cachedRenderer) {
				element.cachedRenderer.enabled = on;
			}
			if (element.cachedButton) {
				element.cachedButton.enabled = on;
			}
		}
	}

	/// <summary>
	/// Fills the high-score screen: index 1 of cachedHighScoresSprites shows LatestScore and index
	/// 2 shows PB, each 0 when unset; e.g. 1234567 shows as 1,234,567.
	/// </summary>
	void GetScores ()
	{
		int latestscore = PlayerPrefs.GetInt ("LatestScore", 0);
		int scoreToGo = PlayerPrefs.GetInt ("PB", 0);
		cachedHighScoresSprites [1].cachedText.text = latestscore.ToString ("#,0", CultureInfo.InvariantCulture.NumberFormat);
		cachedHighScoresSprites [2].cachedText.text = scoreToGo.ToString ("#,0", CultureInfo.InvariantCulture.NumberFormat);
		cachedHighScoresSprites [1].cachedText.Commit ();
		cachedHighScoresSprites [2].cachedText.Commit ();
	}

	/// <summary>
	/// Opens a menu option screen. It hides the main menu, moves the sound button and closes the
	/// social feedback. The sender's name then picks the title sprite and the element collection
	/// that coMenuOptionPressed brings in and that BackPressed later hides through currentSprites.
	/// An unmatched name keeps the previous title and collection. The back button is drawn but
	/// stays disabled until the opening animation finishes.
	/// </summary>
	void MenuButtonPressed (tk2dButton sender)
	{
		PlaySound ("button-pressed", 0.5f);
		cachedBackButton.cachedRenderer.enabled = true;
		cachedBackButton.enabled = false;
		ToggleMenuButtons (false);
		cachedSoundButton.cachedTransform.localPosition = new Vector3 (-150f, -180f, -15f);
		ToggleShareAndFeedback (false);

		switch (sender.name) {
		case "HowToPlayButton":
			// Settings elements, slider input included, are switched off before the how-to-play
			// screen opens.
			foreach (tk2dGuiElement element in cachedSettingsSprites) {
				
				if (element.cachedRenderer) {
					element.cachedRenderer.enabled = false;
				}
				if (element.cachedButton) {
					element.cachedButton.enabled = false;
				}
				if (element.cachedSlider) {
					element.cachedSlider.enabled = false;
					element.cachedSlider.acceptInput = false;
				}
			}
			str = "how-to-play-title";
			// The how-to-play scroll content is reset to (0, 90, -1) each time the screen opens.
			cachedHowToPlayScrollView.cachedTransform.localPosition = new Vector3 (0, 90, -1);
			currentSprites = cachedHowToPlaySprites;
			// Each opening is reported to GameManager as a one-off item.
			GameManager.Current.UseOneOffItem (OneOffItemType.HOWTOPLAY);
			break;
		case "HighScoreButton":
			GetScores ();
			str = "high-score-title";
			currentSprites = cachedHighScoresSprites;
			GameManager.Current.UseOneOffItem (OneOffItemType.HIGHSCORE);
			break;
		case "SettingsButton":
			str = "settings-title";
			currentSprites = cachedSettingsSprites;
			break;
		case "MeatLockerButton":
			str = "Meat-locker-title";
			currentSprites = cachedMeatLockerSprites;
			break;
		case "ShareButton":
			// The share screen's feedback button starts on the login dismiss handler;
			// completionHandler switches it to FeedbackPressedShare after a post.
			cachedSocialFeedback [0].cachedButton.messageName = "FeedbackPressedLogin";
			str = "share-it-title";
			currentSprites = cachedShareSprites;
			break;
		}
		StartCoroutine (coMenuOptionPressed (currentSprites, str));

	}

	void GameCenterPressed ()
	{
		PlaySound ("button-pressed", 0.5f);
	}

	/// <summary>
	/// Flips between the two control schemes and saves the choice. Swipe becomes tilt, stored as 1;
	/// anything else becomes swipe, stored as 2 and labelled Tap.
	/// </summary>
	void ToggleControls ()
	{
		if (GameManager.Current.controlType == ControlsType.Swipe) {
			GameManager.Current.controlType = ControlsType.Tilt;
			cachedControlsText.text = "Control - Tilt";
			PlayerPrefs.SetInt ("Controls", 1);
		} else {
			GameManager.Current.controlType = ControlsType.Swipe;
			cachedControlsText.text = "Control - Tap";
			PlayerPrefs.SetInt ("Controls", 2);
		}
		PlayerPrefs.Save ();
		cachedControlsText.Commit ();
	}

	/// <summary>
	/// Toggles blood only when the Vile pack is owned, saving 1 or 0 under Blood. Otherwise it
	/// shows a prompt over the settings screen and disables the settings controls until the message
	/// is dismissed. The blood label is committed on both paths.
	/// </summary>
	void BloodPressed ()
	{
		PlaySound ("button-pressed", 0.5f);
		if (GameManager.Current.VILE > 0) {
			if (GameManager.Current.isBloodOn) {
				GameManager.Current.isBloodOn = false;
				PlayerPrefs.SetInt ("Blood", 0);
				cachedBloodText.text = "Blood is off!";
			} else {
				GameManager.Current.isBloodOn = true;
				PlayerPrefs.SetInt ("Blood", 1);
				cachedBloodText.text = "Blood is on!";
			}
		} else
			ShowFeedbackGeneric ("Go Buy the Vile pack from the Shop!", cachedSettingsSprites);
		
		cachedBloodText.Commit ();
	}

	/// <summary>
	/// Toggles vibration, stores 1 or 0 under vibrate and sets the matching label.
	/// </summary>
	void VibratePressed ()
	{
		PlaySound ("button-pressed", 0.5f);
		if (GameManager.Current.vibrate) {
			GameManager.Current.vibrate = false;
			PlayerPrefs.SetInt ("vibrate", 0);
			cachedVibrateText.text = "Vibrate is off!";
		} else {
			GameManager.Current.vibrate = true;
			PlayerPrefs.SetInt ("vibrate", 1);
			cachedVibrateText.text = "Vibrate is on!";
		}
		cachedVibrateText.Commit ();
	}

	/// <summary>
	/// Plays the trailer full screen with a black background and full playback controls through
	/// Unity's handheld movie player.
	/// </summary>
	void PlayTrailer ()
	{
		Handheld.PlayFullScreenMovie ("Bull Hit Game Animation-Clip1.mp4", Color.black, FullScreenMovieControlMode.Full);
	}

	/// <summary>
	/// Marks finished free-coin tasks. Outcome sprites 7 to 11 (Tweet, Facebook, first purchase,
	/// how-to-play, high scores) switch to the tick sprite for each GameManager flag that is set.
	/// FreeCoins resets all of them to the cross first, so tasks whose flags are unset stay
	/// crossed.
	/// </summary>
	void CheckFreeCoinsCollected ()
	{
		if (GameManager.Current.TWEETED) {
			cachedFreeCoinsSprites [7].cachedSprite.spriteId = cachedFreeCoinsSprites [7].cachedSprite.GetSpriteIdByName ("tick");
		}
		if (GameManager.Current.POSTEDONFB) {
			cachedFreeCoinsSprites [8].cachedSprite.spriteId = cachedFreeCoinsSprites [8].cachedSprite.GetSpriteIdByName ("tick");
		}
		if (GameManager.Current.BOUGHTFIRSTITEM) {
			cachedFreeCoinsSprites [9].cachedSprite.spriteId = cachedFreeCoinsSprites [9].cachedSprite.GetSpriteIdByName ("tick");
		}
		if (GameManager.Current.HOWTOPLAY) {
			cachedFreeCoinsSprites [10].cachedSprite.spriteId = cachedFreeCoinsSprites [10].cachedSprite.GetSpriteIdByName ("tick");
		}
		if (GameManager.Current.HIGHSCORE) {
			cachedFreeCoinsSprites [11].cachedSprite.spriteId = cachedFreeCoinsSprites [11].cachedSprite.GetSpriteIdByName ("tick");
		}
	}

	/// <summary>
	/// Opens the free-coins screen over the hidden main menu and points the back button at
	/// CloseFreeCoins; backID 3 marks this screen.
	/// </summary>
	void FreeCoins (tk2dButton sender)
	{
		GameManager.Current.backID = 0;
		PlaySound ("button-pressed", 0.5f);
		ToggleMenuButtons (false);
		// The chained assignment runs right to left: the cross id is looked up once on element 8
		// and copied to 9, 10, 11 and 7, so all five outcomes start crossed.
		cachedFreeCoinsSprites [7].cachedSprite.spriteId = cachedFreeCoinsSprites [11].cachedSprite.spriteId = cachedFreeCoinsSprites [10].cachedSprite.spriteId = cachedFreeCoinsSprites [9].cachedSprite.spriteId = cachedFreeCoinsSprites [8].cachedSprite.spriteId = cachedFreeCoinsSprites [8].cachedSprite.GetSpriteIdByName ("cross");
		CheckFreeCoinsCollected ();

		foreach (tk2dGuiElement element in cachedFreeCoinsSprites) {
			if (element.cachedRenderer) {
				element.cachedRenderer.enabled = true;
			}
			if (element.cachedButton) {
				element.cachedButton.enabled = true;
			}
		}
		cachedBackButton.messageName = "CloseFreeCoins";
		cachedBackButton.cachedRenderer.enabled = cachedBackButton.enabled = true;
		GameManager.Current.backID = 3;
	}

	/// <summary>
	/// Closes the free-coins screen, routes the back button to BackPressed again and hides it, then
	/// restores the main menu.
	/// </summary>
	public void CloseFreeCoins ()
	{
		GameManager.Current.backID = 0;
		PlaySound ("button-pressed", 0.5f);
		foreach (tk2dGuiElement element in cachedFreeCoinsSprites) {
			if (element.cachedRenderer) {
				element.cachedRenderer.enabled = false;
			}
			if (element.cachedButton) {
				element.cachedButton.enabled = false;
			}
		}
		cachedBackButton.messageName = "BackPressed";
		cachedBackButton.cachedRenderer.enabled = cachedBackButton.enabled = false;
		ToggleMenuButtons (true);
		GameManager.Current.backID = 1;
	}

	/// <summary>
	/// Back handler for menu option screens. It disables the back button and the how-to-play scroll
	/// and stops the arrow flashing. It then waits for coMenuOptionBackPressed to take
	/// currentSprites out, restores the main menu and closes any social feedback. The sound button
	/// keeps its x and y at z -15 during the animation and moves to (-150, -180, -5) afterwards.
	/// </summary>
	public IEnumerator BackPressed ()
	{
		GameManager.Current.backID = 0;
		PlaySound ("button-pressed", 0.5f);
		cachedBackButton.enabled = false;
		cachedHowToPlayScrollView.enabled = false;
		cachedSoundButton.cachedTransform.localPosition = new Vector3 (cachedSoundButton.cachedTransform.localPosition.x, cachedSoundButton.cachedTransform.localPosition.y, -15f);
		// Clearing canFlash lets coFlashSprite end after its current pulse; the arrow renderer is
		// hidden right away.
		canFlash = false;
		cachedHowToPlayArrow.cachedRenderer.enabled = false;
		yield return StartCoroutine (coMenuOptionBackPressed (currentSprites));
		cachedSoundButton.cachedTransform.localPosition = new Vector3 (-150f, -180f, -5f);
		cachedBackButton.enabled = false;
		cachedBackButton.cachedRenderer.enabled = false;
		ToggleMenuButtons (true);
		foreach (tk2dGuiElement element in cachedSocialFeedback) {
			if (element.cachedRenderer) {
				element.cachedRenderer.enabled = false;
			}
			if (element.cachedButton) {
				element.cachedButton.enabled = false;
			}
		}
		GameManager.Current.backID = 1;
	}

	/// <summary>
	/// Takes off every billing handler AppearAndEnable added. This has to happen before the menu is
	/// destroyed, so the static events stop calling into it.
	/// </summary>
	public void RemoveListeners ()
	{
		GoogleIABManager.purchaseSucceededEvent -= HandleGoogleIABManagerpurchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent -= HandleGoogleIABManagerpurchaseFailedEvent;
		GoogleIABManager.purchaseCompleteAwaitingVerificationEvent -= HandleGoogleIABManagerpurchaseCompleteAwaitingVerificationEvent;
		GoogleIABManager.consumePurchaseSucceededEvent -= HandleGoogleIABManagerconsumePurchaseSucceededEvent;
		GoogleIABManager.consumePurchaseFailedEvent -= HandleGoogleIABManagerconsumePurchaseFailedEvent;
	}

	/// <summary>
	/// Starts the move into the game; backID 0 marks a transition in progress.
	/// </summary>
	void PlayPressed (tk2dButton sender)
	{
		GameManager.Current.backID = 0;
		StartCoroutine (coPlayPressed ());
		PlaySound ("button-pressed", 0.5f);
	}
	
	/// <summary>
	/// Leaves the menu. It removes the billing listeners, hides the menu, fades the music over 1
	/// second, loads LoadingScene additively and waits for its intro animation. It then destroys
	/// the main menu atlas material and texture by name, queues this menu object for destruction
	/// and tells the loading scene to animate out. The second AnimOut argument is true only while
	/// the Tutorial pref is 0 or less.
	/// </summary>
	public IEnumerator coPlayPressed ()
	{
		RemoveListeners ();
		ToggleMenuButtons (false);
		if (SoundManager.Current) {
			StartCoroutine (SoundManager.Current.coFadeOutMusic (1f));
		}
		foreach (tk2dGuiElement element in cachedSprites) {
			if (element.cachedRenderer) {
				element.cachedRenderer.enabled = false;
			}
			if (element.cachedButton) {
				element.cachedButton.enabled = false;
			}
			if (element.cachedText) {
				element.cachedText.cachedRenderer.enabled = false;
			}
		}
		// Waits until the additive load completes, so the LoadingScene object exists for the Find
		// call that follows.
		yield return Application.LoadLevelAdditiveAsync ("LoadingScene");
		LoadingScene loadingScene = GameObject.Find ("LoadingScene").GetComponent<LoadingScene> ();
		yield return StartCoroutine (loadingScene.coAnimIn ());
		
		UnityEngine.Object[] mats = FindObjectsOfType (typeof(Material));
		// Walks the results backwards; DestroyImmediate frees each match at once rather than at
		// the end of the frame.
		for (int i = mats.Length - 1; i >=0; i--)
		{
			if(mats[i].name.Equals("MainMenu_atlas0_material")||mats[i].name.Equals("MainMenu_atlas0_material"))
				DestroyImmediate(mats[i]);
		}
		UnityEngine.Object[] textures = FindObjectsOfType(typeof(Texture));
		for (int i = textures.Length - 1; i >=0; i--)
		{
			if(textures[i].name.Equals("MainMenu_atlas0")||textures[i].name.Equals("MainMenu_atlas0"))
				DestroyImmediate(textures[i]);
		}


		
		// Destroy takes effect at the end of the frame, so the AnimOut call below still runs in
		// this coroutine.
		Destroy (gameObject);
		if (PlayerPrefs.GetInt ("Tutorial") > 0) {
			loadingScene.AnimOut (false, false);
		} else
			loadingScene.AnimOut (false, true);

		yield return 0;
	}

	/// <summary>
	/// Running-man jump loop: the sprite drops from y -270 to -400 with a bounce over 1 second,
	/// then rises back linearly in 0.25 seconds. canJump is read only at the start of each cycle,
	/// which is why ToggleMenuButtons also stops and restarts this coroutine.
	/// </summary>
	IEnumerator coJump ()
	{
		while (canJump) {
			float t = 0, duration = 1f;
			while (t < duration) {
				t += Time.deltaTime;
				// Clamping t makes the last frame land exactly on the end value; e.g. t 1.02
				// becomes 1, so the ratio is exactly 1.
				if (t >= duration) {
					t = duration;
				}
				var val = tk2dEasing.Ease (EasingDirection.Out, EasingType.Bounce, -270, -400, t / duration);
				cachedRunningMan.cachedTransform.localPosition = new Vector3 (cachedRunningMan.cachedTransform.localPosition.x, val, cachedRunningMan.cachedTransform.localPosition.z);
				yield return 0;
			}

			t = 0;
			duration = 0.25f;
			while (t < duration) {
				t += Time.deltaTime;
				if (t >= duration) {
					t = duration;
				}
				var val = tk2dEasing.Ease (EasingDirection.Out, EasingType.Lerp, -400, -270, t / duration);
				cachedRunningMan.cachedTransform.localPosition = new Vector3 (cachedRunningMan.cachedTransform.localPosition.x, val, cachedRunningMan.cachedTransform.localPosition.z);
				yield return 0;
			}
		}
	}
	#endregion

	/// <summary>
	/// Fills the objectives panel for GameManager.Current.OBJECTIVE_NUMBER. Each of the three goals
	/// (humans hit, weapons avoided, items collected) needs 20 per objective level, and the score
	/// multiplier is twice the level. Example: level 3 gives a target of 60 and a multiplier of 6.
	/// With HUMANS_HIT at 45, the first goal shows 15 remaining with a cross; at 60 or more it
	/// shows completed with a tick.
	/// </summary>
	void CheckObjectiveNumber ()
	{
		int objectiveNumber = GameManager.Current.OBJECTIVE_NUMBER;
		int multiplier = objectiveNumber * 2;
		int maximum = objectiveNumber * 20;
		int humanNumber = maximum - PlayerPrefs.GetInt ("HUMANS_HIT");
		int weaponNumber = maximum - PlayerPrefs.GetInt ("WEAPONS_AVOIDED");
		int foodNumber = maximum - PlayerPrefs.GetInt ("FOOD_COLLECTED");
		cachedAchievementAssets [0].cachedText.text = "Objective " + objectiveNumber.ToString ("#,#", CultureInfo.InvariantCulture.NumberFormat) + ":";
		cachedAchievementAssets [0].cachedText.Commit ();
		cachedAchievementAssets [1].cachedText.text = "Complete the objectives to multiply your score by  " + multiplier.ToString ("#,#", CultureInfo.InvariantCulture.NumberFormat) + "!!";
		cachedAchievementAssets [1].cachedText.Commit ();
		if (humanNumber > 0) {
			cachedAchievementAssets [6].cachedSprite.spriteId = cachedAchievementAssets [6].cachedSprite.GetSpriteIdByName ("cross");
			cachedAchievementAssets [2].cachedText.text = "1. Hit " + maximum.ToString ("#,#", CultureInfo.InvariantCulture.NumberFormat) + " Humans. (" + humanNumber.ToString ("#,#", CultureInfo.InvariantCulture.NumberFormat) + " Remaining)";
		} else {
			cachedAchievementAssets [6].cachedSprite.spriteId = cachedAchievementAssets [6].cachedSprite.GetSpriteIdByName ("tick");
			cachedAchievementAssets [2].cachedText.text = "1. Objective Completed. (" + 0 + " Remaining)";
		}
		cachedAchievementAssets [2].cachedText.Commit ();
		if (weaponNumber > 0) {
			cachedAchievementAssets [7].cachedSprite.spriteId = cachedAchievementAssets [6].cachedSprite.GetSpriteIdByName ("cross");
			cachedAchievementAssets [3].cachedText.text = "2. Avoid " + maximum.ToString ("#,#", CultureInfo.InvariantCulture.NumberFormat) + " Weapons. (" + weaponNumber.ToString ("#,#", CultureInfo.InvariantCulture.NumberFormat) + " Remaining)";
		} else {
			cachedAchievementAssets [7].cachedSprite.spriteId = cachedAchievementAssets [6].cachedSprite.GetSpriteIdByName ("tick");
			cachedAchievementAssets [3].cachedText.text = "2.  Objective Completed. (" + 0 + " Remaining)";
		}
		cachedAchievementAssets [3].cachedText.Commit ();
		if (foodNumber > 0) {
			cachedAchievementAssets [8].cachedSprite.spriteId = cachedAchievementAssets [6].cachedSprite.GetSpriteIdByName ("cross");
			cachedAchievementAssets [4].cachedText.text = "3. Collect " + maximum.ToString ("#,#", CultureInfo.InvariantCulture.NumberFormat) + " Items. (" + foodNumber.ToString ("#,#", CultureInfo.InvariantCulture.NumberFormat) + " Remaining)";
		} else {
			cachedAchievementAssets [8].cachedSprite.spriteId = cachedAchievementAssets [6].cachedSprite.GetSpriteIdByName ("tick");
			cachedAchievementAssets [4].cachedText.text = "3. Objective Completed. (" + 0 + " Remaining)";
		}
		cachedAchievementAssets [4].cachedText.Commit ();
	}

	/// <summary>
	/// Every tk2dButton on an active object in the loaded scenes, not only this menu's;
	/// FindObjectsOfType skips inactive GameObjects.
	/// </summary>
	tk2dButton[] GetAllButtonsInScene ()
	{
		tk2dButton[] array = FindObjectsOfType (typeof(tk2dButton)) as tk2dButton[];
		return array;
	}
	
	/// <summary>
	/// Fade-in appear animation: all cachedSprites become visible at alpha 0, then over 1 second
	/// sprite alpha and all four text colour channels ramp from 0 to 1. Text therefore goes from
	/// transparent black to opaque white.
	/// </summary>
	IEnumerator coFadeIn ()
	{
		foreach (tk2dGuiElement element in cachedSprites) {
			if (element.cachedSprite) {
				element.cachedRenderer.enabled = true;
				element.cachedSprite.color = new Color (element.cachedSprite.color.r, element.cachedSprite.color.g, element.cachedSprite.color.b, 0);
			}
			if (element.cachedText) {
				element.cachedText.cachedRenderer.enabled = true;
				element.cachedText.color = new Color (0, 0, 0, 0);
			}
		}
		float t = 0, duration = 1f;
		while (t < duration) {
			t += Time.deltaTime;
			if (t >= duration) {
				t = duration;
			}
			foreach (tk2dGuiElement element in cachedSprites) {
				if (element.cachedSprite) {
					element.cachedSprite.color = new Color (element.cachedSprite.color.r, element.cachedSprite.color.g, element.cachedSprite.color.b, tk2dEasing.Ease (0, 1, t / duration));
				}
				if (element.cachedText) {
					element.cachedText.color = new Color (tk2dEasing.Ease (0, 1, t / duration), tk2dEasing.Ease (0, 1, t / duration), tk2dEasing.Ease (0, 1, t / duration), tk2dEasing.Ease (0, 1, t / duration));
					element.cachedText.Commit ();
				}
			}			
			yield return 0;
		}
	}

	/// <summary>
	/// Slide-in appear animation: everything is shown fully opaque with white text, and the
	/// MenuSprites root moves from x -2300 to 0 over 1 second.
	/// </summary>
	IEnumerator coComeFromLeft ()
	{
		cachedMenuSpritesTransform.localPosition = new Vector3 (-2300, 0, 0);
		foreach (tk2dGuiElement element in cachedSprites) {
			if (element.cachedSprite) {
				element.cachedRenderer.enabled = true;
				element.cachedSprite.color = new Color (element.cachedSprite.color.r, element.cachedSprite.color.g, element.cachedSprite.color.b, 1);
			}
			if (element.cachedText) {
				element.cachedText.cachedRenderer.enabled = true;
				element.cachedText.color = new Color (1, 1, 1, 1);
			}
		}
		float t = 0, duration = 1f;
		while (t < duration) {
			t += Time.deltaTime;
			if (t >= duration) {
				t = duration;
			}
			cachedMenuSpritesTransform.localPosition = new Vector3 (tk2dEasing.Ease (-2300, 0, t / duration), cachedMenuSpritesTransform.localPosition.y, cachedMenuSpritesTransform.localPosition.z);
			yield return 0;
		}
	}

	/// <summary>
	/// Pulses a sprite's alpha from 1 to 0.5 and back, half a second each way, while canFlash stays
	/// true. The flag is checked only after a full pulse, so the sprite can keep changing for up to
	/// a second after the flag is cleared.
	/// </summary>
	IEnumerator coFlashSprite (tk2dSprite sprite)
	{
		sprite.cachedRenderer.enabled = true;
		
		while (canFlash) {
			float t = 0, dur = 0.5f;
			while (t < dur) {
				t += Time.deltaTime;
				if (t >= dur) {
					t = dur;
				}
				var val = tk2dEasing.Ease (1, 0.5f, t / dur);
				sprite.color = new Color (sprite.color.r, sprite.color.g, sprite.color.b, val);
				yield return 0;
			}
			t = 0;
			while (t < dur) {
				t += Time.deltaTime;
				if (t >= dur) {
					t = dur;
				}
				var val = tk2dEasing.Ease (0.5f, 1, t / dur);
				sprite.color = new Color (sprite.color.r, sprite.color.g, sprite.color.b, val);
				yield return 0;
			}
		}
	}

	#region OpenCloseAnimations
	/// <summary>
	/// Opens a menu option screen in stages. The bull ring drops from y 1200 to 550 with a bounce,
	/// then the fence rises from -1400 to -50, 0.5 seconds each. Except on high scores, the bull
	/// head then flies from (-400, 390) to (400, -390) and the large runner from (-1030, 115) to
	/// (-2060, -300), and both are hidden. How-to-play and settings get extra setup. Finally every
	/// element of the collection is shown and enabled, the back button turns on, and backID becomes
	/// 2.
	/// </summary>
	IEnumerator coMenuOptionPressed (tk2dGuiElement[] sprites, string titleName)
	{
		GameManager.Current.backID = 0;
		cachedGeneralMenuOptionSprites [0].cachedTransform.localPosition = new Vector3 (0, 1200, cachedGeneralMenuOptionSprites [0].cachedTransform.localPosition.z);
		cachedGeneralMenuOptionSprites [2].cachedTransform.localPosition = new Vector3 (0, -1400, -10);
		cachedGeneralMenuOptionSprites [3].cachedTransform.localPosition = new Vector3 (-400, 390, -14f);
		cachedGeneralMenuOptionSprites [4].cachedTransform.localPosition = new Vector3 (-1030, 115, -14f);
		// The title sprite is looked up by name, so titleName must match a sprite name available
		// to it, e.g. settings-title.
		cachedGeneralMenuOptionSprites [1].cachedSprite.spriteId = cachedGeneralMenuOptionSprites [1].cachedSprite.GetSpriteIdByName (titleName);
		foreach (tk2dGuiElement element in cachedGeneralMenuOptionSprites) {
			if (element.cachedRenderer)
				element.cachedRenderer.enabled = true;
		}

		float t = 0, duration = 0.5f;
		while (t < duration) {
			t += Time.deltaTime;
			if (t >= duration) {
				t = duration;
			}
			
			cachedGeneralMenuOptionSprites [0].cachedTransform.localPosition = new Vector3 (cachedGeneralMenuOptionSprites [0].cachedTransform.localPosition.x, tk2dEasing.Ease (EasingDirection.Out, EasingType.Bounce, 1200, 550, t / duration), cachedGeneralMenuOptionSprites [0].cachedTransform.localPosition.z);
			yield return 0;
		}
		
		t = 0;
		while (t < duration) {
			t += Time.deltaTime;
			if (t >= duration) {
				t = duration;
			}
			cachedGeneralMenuOptionSprites [2].cachedTransform.localPosition = new Vector3 (cachedGeneralMenuOptionSprites [2].cachedTransform.localPosition.x, tk2dEasing.Ease (EasingDirection.Out, EasingType.Bounce, -1400, -50, t / duration), cachedGeneralMenuOptionSprites [2].cachedTransform.localPosition.z);
			yield return 0;
		}
		// On the high-score screen the bull head and runner stay at the start positions set above
		// and remain visible.
		if (titleName != "high-score-title") {
			t = 0;
			while (t < duration) {
				t += Time.deltaTime;
				if (t >= duration) {
					t = duration;
				}
				cachedGeneralMenuOptionSprites [3].cachedTransform.localPosition = new Vector3 (tk2dEasing.Ease (EasingDirection.Out, EasingType.Bounce, -400, +400, t / duration), tk2dEasing.Ease (EasingDirection.Out, EasingType.Bounce, 390, -390, t / duration), cachedGeneralMenuOptionSprites [3].cachedTransform.localPosition.z);
				cachedGeneralMenuOptionSprites [4].cachedTransform.localPosition = new Vector3 (tk2dEasing.Ease (EasingDirection.Out, EasingType.Bounce, -1030, -2060, t / duration), tk2dEasing.Ease (EasingDirection.Out, EasingType.Bounce, 115, -300, t / duration), cachedGeneralMenuOptionSprites [4].cachedTransform.localPosition.z);
				yield return 0;
			}
			cachedGeneralMenuOptionSprites [3].cachedRenderer.enabled = cachedGeneralMenuOptionSprites [4].cachedRenderer.enabled = false;
		}
		
		if (titleName == "how-to-play-title") {
			// How-to-play: the scroll view is enabled at 0.85 scale with a scroll range up to
			// 3700, the sound button moves to z -100, text line spacing drops to 7, and the arrow
			// starts flashing.
			cachedHowToPlayScrollView.enabled = true;
			cachedHowToPlayScrollView.cachedTransform.localScale = new Vector3 (0.85f, 0.85f, 0.85f);
			cachedHowToPlayScrollView.maxScrollVals = new Vector2 (0, 3700);
			cachedSoundButton.cachedTransform.localPosition = new Vector3 (cachedSoundButton.cachedTransform.localPosition.x, cachedSoundButton.cachedTransform.localPosition.y, -100f);

			foreach (tk2dGuiElement element in sprites) {
				if (element.cachedText) {
					element.cachedText.lineSpacing = 7f;
				}
			}
			canFlash = true;
			StartCoroutine (coFlashSprite (cachedHowToPlayArrow));
		} else if (titleName == "settings-title") {
			// Settings: the four setting buttons are enabled, and each label is rewritten from
			// GameManager's current value before the screen shows.
			cachedVibrateButton.enabled = cachedReplayButton.enabled = cachedBloodButton.enabled = cachedControlsButton.enabled = true;
			if (GameManager.Current.controlType == ControlsType.Tilt) {
				cachedControlsText.text = "Control - Tilt";
			} else
				cachedControlsText.text = "Control - Tap";
			cachedControlsText.Commit ();
			
			if (GameManager.Current.isBloodOn) {
				cachedBloodText.text = "Blood is on!";
			} else
				cachedBloodText.text = "Blood is off!";
			cachedBloodText.Commit ();
			
			if (GameManager.Current.vibrate) {
				cachedVibrateText.text = "Vibrate is on!";
			} else
				cachedVibrateText.text = "Vibrate is off!";
			cachedVibrateText.Commit ();
		}
		
		foreach (tk2dGuiElement element in sprites) {
			if (element.cachedRenderer) {
				element.cachedRenderer.enabled = true;
			}
			if (element.cachedButton) {
				element.cachedButton.enabled = true;
			}
			if (element.cachedSlider) {
				element.cachedSlider.enabled = true;
				element.cachedSlider.acceptInput = true;
			}
		}
		cachedBackButton.enabled = true;
		GameManager.Current.backID = 2;
	}

	/// <summary>
	/// Closes a menu option screen. The given collection and the four setting buttons are hidden
	/// and disabled straight away. The ring then rises back to 1200 and the fence drops to -1400,
	/// 0.5 seconds each, after which all general option sprites are hidden and backID returns to 1.
	/// </summary>
	IEnumerator coMenuOptionBackPressed (tk2dGuiElement[] sprites)
	{
		GameManager.Current.backID = 0;
		foreach (tk2dGuiElement element in sprites) {
			if (element.cachedRenderer) {
				element.cachedRenderer.enabled = false;
			}
			if (element.cachedButton) {
				element.cachedButton.enabled = false;
			}
			if (element.cachedSlider) {
				element.cachedSlider.enabled = false;
				element.cachedSlider.acceptInput = false;
			}
		}
		cachedVibrateButton.enabled = cachedReplayButton.enabled = cachedBloodButton.enabled = cachedControlsButton.enabled = false;
		
		float t = 0, duration = 0.5f;
		while (t < duration) {
			t += Time.deltaTime;
			if (t >= duration) {
				t = duration;
			}
			cachedGeneralMenuOptionSprites [0].cachedTransform.localPosition = new Vector3 (cachedGeneralMenuOptionSprites [0].cachedTransform.localPosition.x, tk2dEasing.Ease (EasingDirection.Out, EasingType.Bounce, 550, 1200, t / duration), cachedGeneralMenuOptionSprites [0].cachedTransform.localPosition.z);
			yield return 0;
		}
		
		t = 0;
		while (t < duration) {
			t += Time.deltaTime;
			if (t >= duration) {
				t = duration;
			}
			cachedGeneralMenuOptionSprites [2].cachedTransform.localPosition = new Vector3 (cachedGeneralMenuOptionSprites [2].cachedTransform.localPosition.x, tk2dEasing.Ease (EasingDirection.Out, EasingType.Bounce, -50, -1400, t / duration), cachedGeneralMenuOptionSprites [2].cachedTransform.localPosition.z);
			yield return 0;
		}
		foreach (tk2dGuiElement element in cachedGeneralMenuOptionSprites) {
			if (element.cachedRenderer)
				element.cachedRenderer.enabled = false;
		}
		GameManager.Current.backID = 1;
	}

	/// <summary>
	/// Shared entry animation for the locker and achievements, 1.5 seconds in total. The hook tiler
	/// starts, and the runner, the skewered sprite and the hook group go back to their start
	/// positions (hooks at y 2000, unrotated), undoing coLongAnimationExit. The locker text fades
	/// out and the locker menu is swapped for the entered sprites. The metal plates slide in, then
	/// hooks 6 to 8 fade in while the hook group drops to y 0. The caller shows its own content
	/// after this returns.
	/// </summary>
	IEnumerator coLongAnimationEnter ()
	{
		cachedHookTiler.enabled = true;
		cachedBackButton.enabled = false;
		cachedMeatLockerEnteredSprites [7].cachedTransform.localPosition = new Vector3 (365, -700, cachedMeatLockerEnteredSprites [7].cachedTransform.localPosition.z);
		cachedMeatLockerEnteredSprites [8].cachedTransform.localPosition = new Vector3 (300, cachedMeatLockerEnteredSprites [8].cachedTransform.localPosition.y, cachedMeatLockerEnteredSprites [8].cachedTransform.localPosition.z);
		// Hook 2's parent is the Hooks transform, so this moves and rotates all hooks together.
		cachedMeatLockerEnteredSprites [3].cachedTransform.parent.transform.localPosition = new Vector3 (-820, 2000, cachedMeatLockerEnteredSprites [3].cachedTransform.parent.transform.localPosition.z);		
		cachedMeatLockerEnteredSprites [3].cachedTransform.parent.transform.localEulerAngles = Vector3.zero;
		float t = 0, duration = 0.5f;
		while (t < duration) {
			t += Time.deltaTime;
			if (t >= duration) {
				t = duration;
			}
			var val = tk2dEasing.Ease (1, 0, t / duration);
			cachedMeatLockerSprites [0].cachedText.color = new Color (cachedMeatLockerSprites [0].cachedText.color.r, cachedMeatLockerSprites [0].cachedText.color.g, cachedMeatLockerSprites [0].cachedText.color.b, val);
			cachedMeatLockerSprites [0].cachedText.Commit ();
			yield return 0;
		}
		foreach (tk2dGuiElement element in cachedMeatLockerSprites) {
			if (element.cachedRenderer) {
				element.cachedRenderer.enabled = false;
			}
			if (element.cachedButton)
				element.cachedButton.enabled = false;
		}
		foreach (tk2dGuiElement element in cachedMeatLockerEnteredSprites) {
			if (element.cachedRenderer) {
				element.cachedRenderer.enabled = true;
			}
			if (element.cachedButton)
				element.cachedButton.enabled = true;
		}
		t = 0;
		while (t < duration) {
			t += Time.deltaTime;
			if (t >= duration) {
				t = duration;
			}
			cachedMeatLockerEnteredSprites [0].cachedTransform.localPosition = new Vector3 (cachedMeatLockerEnteredSprites [0].cachedTransform.localPosition.x, tk2dEasing.Ease (EasingDirection.Out, EasingType.Bounce, -855, -680, t / duration), cachedMeatLockerEnteredSprites [0].cachedTransform.localPosition.z);
			cachedMeatLockerEnteredSprites [1].cachedTransform.localPosition = new Vector3 (cachedMeatLockerEnteredSprites [1].cachedTransform.localPosition.x, tk2dEasing.Ease (EasingDirection.Out, EasingType.Bounce, 950, 530, t / duration), cachedMeatLockerEnteredSprites [1].cachedTransform.localPosition.z);
			yield return 0;
		}
			t = 0;
		while (t < duration) {
			t += Time.deltaTime;
			if (t >= duration) {
				t = duration;
			}
			var val = tk2dEasing.Ease (0, 1, t / duration);
			cachedMeatLockerEnteredSprites[9].cachedSprite.color = new Color(cachedMeatLockerEnteredSprites[9].cachedSprite.color.r,cachedMeatLockerEnteredSprites[9].cachedSprite.color.g,cachedMeatLockerEnteredSprites[9].cachedSprite.color.b, val);
			cachedMeatLockerEnteredSprites[10].cachedSprite.color = new Color(cachedMeatLockerEnteredSprites[10].cachedSprite.color.r,cachedMeatLockerEnteredSprites[10].cachedSprite.color.g,cachedMeatLockerEnteredSprites[10].cachedSprite.color.b, val);
			cachedMeatLockerEnteredSprites[11].cachedSprite.color = new Color(cachedMeatLockerEnteredSprites[11].cachedSprite.color.r,cachedMeatLockerEnteredSprites[11].cachedSprite.color.g,cachedMeatLockerEnteredSprites[11].cachedSprite.color.b, val);
			cachedMeatLockerEnteredSprites [3].cachedTransform.parent.transform.localPosition = new Vector3 (cachedMeatLockerEnteredSprites [3].cachedTransform.parent.transform.localPosition.x, tk2dEasing.Ease (EasingDirection.Out, EasingType.Bounce, 2000, 0, t / duration), cachedMeatLockerEnteredSprites [3].cachedTransform.parent.transform.localPosition.z);
			yield return 0;
		}
	}

	/// <summary>
	/// Reverse of coLongAnimationEnter over 2 seconds. The tiler stops and its layer 0 speed is
	/// zeroed. Hooks 6 to 8 fade out while the hook group turns to 6 degrees and slides to x -4000
	/// in 1 second. The plates then slide back, the sprite sets swap and the locker text fades in.
	/// At the end the back button points at BackPressed and backID is 2, as for an open option
	/// screen.
	/// </summary>
	IEnumerator coLongAnimationExit ()
	{
		cachedHookTiler.enabled = false;
		cachedHookTiler.m_LayerSpeeds [0] = 0;
		float t = 0, duration = 1f;
		while (t < duration) {
			t += Time.deltaTime;
			if (t >= duration) {
				t = duration;
			}
			var val = tk2dEasing.Ease (1, 0, t / duration);
			var val2 = tk2dEasing.Ease (0, 6, t / duration);
			cachedMeatLockerEnteredSprites[9].cachedSprite.color = new Color(cachedMeatLockerEnteredSprites[9].cachedSprite.color.r,cachedMeatLockerEnteredSprites[9].cachedSprite.color.g,cachedMeatLockerEnteredSprites[9].cachedSprite.color.b, val);
			cachedMeatLockerEnteredSprites[10].cachedSprite.color = new Color(cachedMeatLockerEnteredSprites[10].cachedSprite.color.r,cachedMeatLockerEnteredSprites[10].cachedSprite.color.g,cachedMeatLockerEnteredSprites[10].cachedSprite.color.b, val);
			cachedMeatLockerEnteredSprites[11].cachedSprite.color = new Color(cachedMeatLockerEnteredSprites[11].cachedSprite.color.r,cachedMeatLockerEnteredSprites[11].cachedSprite.color.g,cachedMeatLockerEnteredSprites[11].cachedSprite.color.b, val);
			cachedMeatLockerEnteredSprites [3].cachedTransform.parent.transform.localEulerAngles = new Vector3 (cachedMeatLockerEnteredSprites [3].cachedTransform.parent.transform.localEulerAngles.x, cachedMeatLockerEnteredSprites [3].cachedTransform.parent.transform.localEulerAngles.y, val2);
			cachedMeatLockerEnteredSprites [3].cachedTransform.parent.transform.localPosition = new Vector3 (tk2dEasing.Ease (EasingDirection.Out, EasingType.Lerp, -0, -4000, t / duration), cachedMeatLockerEnteredSprites [3].cachedTransform.parent.transform.localPosition.y, cachedMeatLockerEnteredSprites [3].cachedTransform.parent.transform.localPosition.z);
			yield return 0;
		}
		t = 0;
		duration = 0.5f;
		while (t < duration) {
			t += Time.deltaTime;
			if (t >= duration) {
				t = duration;
			}
			cachedMeatLockerEnteredSprites [0].cachedTransform.localPosition = new Vector3 (cachedMeatLockerEnteredSprites [0].cachedTransform.localPosition.x, tk2dEasing.Ease (EasingDirection.Out, EasingType.Bounce, -680, -855, t / duration), cachedMeatLockerEnteredSprites [0].cachedTransform.localPosition.z);
			cachedMeatLockerEnteredSprites [1].cachedTransform.localPosition = new Vector3 (cachedMeatLockerEnteredSprites [1].cachedTransform.localPosition.x, tk2dEasing.Ease (EasingDirection.Out, EasingType.Bounce, 530, 950, t / duration), cachedMeatLockerEnteredSprites [1].cachedTransform.localPosition.z);
			yield return 0;
		}
		foreach (tk2dGuiElement element in cachedMeatLockerSprites) {
			if (element.cachedRenderer)
				element.cachedRenderer.enabled = true;
			if (element.cachedButton)
				element.cachedButton.enabled = true;
		}
		foreach (tk2dGuiElement element in cachedMeatLockerEnteredSprites) {
			if (element.cachedRenderer)
				element.cachedRenderer.enabled = false;
			if (element.cachedButton)
				element.cachedButton.enabled = false;
		}
		t = 0;
		while (t < duration) {
			t += Time.deltaTime;
			if (t >= duration) {
				t = duration;
			}
			var val = tk2dEasing.Ease (0, 1, t / duration);
			cachedMeatLockerSprites [0].cachedText.color = new Color (cachedMeatLockerSprites [0].cachedText.color.r, cachedMeatLockerSprites [0].cachedText.color.g, cachedMeatLockerSprites [0].cachedText.color.b, val);
			cachedMeatLockerSprites [0].cachedText.Commit ();
			yield return 0;
		} 
		cachedBackButton.messageName = "BackPressed";
		cachedBackButton.enabled = true;
		
		GameManager.Current.backID = 2;
	}
	#endregion

	#region MeatLockerMethods
	/// <summary>
	/// Plays the click and starts the locker entry coroutine.
	/// </summary>
	void EnterLocker (tk2dButton sender)
	{
		PlaySound ("button-pressed", 0.5f);
		StartCoroutine (coEnterLocker (sender));
	}

	/// <summary>
	/// Enters the locker shop after the long animation. It shows the shop items and side arrows,
	/// moves the coin counter to its locker spot with the total refreshed and its button opening
	/// BuyMoreCoinsPressed, and enables the item scroll with its collider re-centred. The back
	/// button points at coExitLocker. canPressItem opens the items to taps only once all of this is
	/// in place; backID 4 marks the shop.
	/// </summary>
	IEnumerator coEnterLocker (tk2dButton sender)
	{
		GameManager.Current.backID = 0;
		// The sender stays disabled, so the entry cannot start twice; coLongAnimationExit
		// re-enables the locker buttons.
		sender.enabled = false;
		yield return StartCoroutine (coLongAnimationEnter ());
		
		foreach (tk2dGuiElement element in cachedIAPAssets) {
			if (element.cachedRenderer) {
				element.cachedRenderer.enabled = true;
			}
			if (element.cachedButton) {
				element.cachedButton.enabled = true;
			}
		}
		foreach (tk2dSprite sprite in cachedMeatLockerArrows) {
			sprite.cachedRenderer.enabled = true;
		}
		cachedBuyMoreCoinsAssets [0].cachedTransform.localPosition = new Vector3 (-240, 260, -21);
		cachedBuyMoreCoinsAssets [0].cachedTransform.localEulerAngles = new Vector3 (0, 0, 0f);
		cachedBuyMoreCoinsAssets [0].cachedButton.messageName = "BuyMoreCoinsPressed";

		foreach (tk2dGuiElement element in cachedBuyMoreCoinsAssets) {
			if (element.cachedRenderer) {
				element.cachedRenderer.enabled = true;
			}
			if (element.cachedButton) {
				element.cachedButton.enabled = true;
			}
			if (element.cachedText) {
				int totalCoins = PlayerPrefs.GetInt ("total_coins");
				element.cachedText.text = totalCoins.ToString ("#,0", CultureInfo.InvariantCulture.NumberFormat);
				element.cachedText.Commit ();
			}
		}
		cachedIAPAssetScroll.enabled = true;
		cachedIAPAssetScroll.cachedCollider.center = new Vector3 (-cachedIAPAssetScroll.cachedTransform.localPosition.x, cachedIAPAssetScroll.cachedCollider.center.y, cachedIAPAssetScroll.cachedCollider.center.z);

		cachedBackButton.messageName = "coExitLocker";
		cachedBackButton.enabled = true;
		canPressItem = true;
		GameManager.Current.backID = 4;
	}

	/// <summary>
	/// Leaves the locker shop. canPressItem is cleared first, so no item tap lands during the exit.
	/// The shop content and arrows are hidden and the coin counter returns to its tilted main-menu
	/// spot, routed to BuyMoreCoinsMainMenu. The shared exit animation then runs.
	/// </summary>
	public IEnumerator coExitLocker ()
	{
		GameManager.Current.backID = 0;
		canPressItem = false;
		PlaySound ("button-pressed", 0.5f);
		cachedBackButton.enabled = false;
		foreach (tk2dGuiElement element in cachedIAPAssets) {
			if (element.cachedRenderer) {
				element.cachedRenderer.enabled = false;
			}
			if (element.cachedButton) {
				element.cachedButton.enabled = false;
			}
		}
		foreach (tk2dSprite sprite in cachedMeatLockerArrows) {
			sprite.cachedRenderer.enabled = false;
		}
		foreach (tk2dGuiElement element in cachedBuyMoreCoinsAssets) {
			if (element.cachedRenderer) {
				element.cachedRenderer.enabled = false;
			}
			if (element.cachedButton) {
				element.cachedButton.enabled = false;
			}
		}
		cachedIAPAssetScroll.enabled = false;
		cachedBuyMoreCoinsAssets [0].cachedTransform.localPosition = new Vector3 (160, 410, -21);
		cachedBuyMoreCoinsAssets [0].cachedTransform.localEulerAngles = new Vector3 (0, 0, 15f);
		cachedBuyMoreCoinsAssets [0].cachedButton.messageName = "BuyMoreCoinsMainMenu";
		yield return StartCoroutine (coLongAnimationExit ());
	}

	/// <summary>
	/// Plays the click and starts the achievements entry.
	/// </summary>
	void EnterAchievements (tk2dButton sender)
	{
		PlaySound ("button-pressed", 0.5f);
		StartCoroutine (coEnterAchievements (sender));	
	}

	/// <summary>
	/// Enters achievements. The objective texts are filled before the animation, so they are ready
	/// when shown. After it, the achievement assets, the stats button and its arrow (stats element
	/// 17) appear, and the hook tiler's layer 0 speed is set to 20. The title switches to
	/// achievements-title, and the back button points at coExitAchievements with backID 5.
	/// </summary>
	IEnumerator coEnterAchievements (tk2dButton sender)
	{
		GameManager.Current.backID = 0;
		sender.enabled = false;
		CheckObjectiveNumber ();
		yield return StartCoroutine (coLongAnimationEnter ());
		
		foreach (tk2dGuiElement element in cachedAchievementAssets) {
			if (element.cachedRenderer) {
				element.cachedRenderer.enabled = true;
			}
			if (element.cachedButton) {
				element.cachedButton.enabled = true;
			}
		}
		cachedStatsButton.enabled = true;
		cachedStatsButton.cachedRenderer.enabled = true;
		cachedStatsAssets [17].cachedSprite.cachedRenderer.enabled = true;
		cachedHookTiler.m_LayerSpeeds [0] = 20;
		cachedGeneralMenuOptionSprites [1].cachedSprite.spriteId = cachedGeneralMenuOptionSprites [1].cachedSprite.GetSpriteIdByName ("achievements-title");

		cachedBackButton.messageName = "coExitAchievements";
		cachedBackButton.enabled = true;
		GameManager.Current.backID = 5;
	}

	/// <summary>
	/// Leaves achievements: restores the locker title, hides the stats button, its arrow and the
	/// achievement assets, then runs the shared exit animation.
	/// </summary>
	public IEnumerator coExitAchievements ()
	{
		GameManager.Current.backID = 0;
		PlaySound ("button-pressed", 0.5f);
		cachedGeneralMenuOptionSprites [1].cachedSprite.spriteId = cachedGeneralMenuOptionSprites [1].cachedSprite.GetSpriteIdByName ("Meat-locker-title");
		cachedBackButton.enabled = false;
		cachedStatsButton.enabled = false;
		cachedStatsAssets [17].cachedSprite.cachedRenderer.enabled = false;
		cachedStatsButton.cachedRenderer.enabled = false;
		foreach (tk2dGuiElement element in cachedAchievementAssets) {
			if (element.cachedRenderer) {
				element.cachedRenderer.enabled = false;
			}
			if (element.cachedButton) {
				element.cachedButton.enabled = false;
			}
		}
		yield return StartCoroutine (coLongAnimationExit ());
	}

	/// <summary>
	/// Opens the stats panel. The values are filled by CheckAchievements and the fade shows. The
	/// panel (the parent of stats element 0) slides from y -2200 to -1200 in 0.5 seconds with the
	/// texts transparent, then the texts fade in. The arrow is flipped upside down at y 1150, and
	/// the stats button is routed to coStatsClose; backID 6 marks the open panel.
	/// </summary>
	IEnumerator coStatsPressed ()
	{
		GameManager.Current.backID = 0;
		PlaySound ("button-pressed", 0.5f);
		CheckAchievements ();
		cachedAchFade.cachedRenderer.enabled = true;
		cachedStatsButton.enabled = false;
		cachedBackButton.enabled = false;
		cachedStatsAssets [0].cachedTransform.parent.localPosition = new Vector3 (cachedStatsAssets [0].cachedTransform.parent.localPosition.x, cachedStatsAssets [0].cachedTransform.parent.localPosition.y, cachedStatsAssets [0].cachedTransform.parent.localPosition.z);
		foreach (tk2dGuiElement element in cachedStatsAssets) {
			if (element.cachedText) {
				element.cachedText.color = new Color (0, 0, 0, 0);
				element.cachedText.Commit ();
				// Only text elements are made visible here; the other stats elements keep their
				// renderer state.
				element.cachedRenderer.enabled = true;
			}
		}
		float t = 0, duration = 0.5f;
		while (t < duration) {
			t += Time.deltaTime;
			if (t >= duration) {
				t = duration;
			}
			var val = tk2dEasing.Ease (-2200, -1200, t / duration);
			cachedStatsAssets [0].cachedTransform.parent.localPosition = new Vector3 (cachedStatsAssets [0].cachedTransform.parent.localPosition.x, val, cachedStatsAssets [0].cachedTransform.parent.localPosition.z);
			yield return 0;
		}
		t = 0;
		while (t < duration) {
			t += Time.deltaTime;
			if (t >= duration) {
				t = duration;
			}
			var val = tk2dEasing.Ease (0, 1, t / duration);
			foreach (tk2dGuiElement element in cachedStatsAssets) {
				if (element.cachedText) {
					element.cachedText.color = new Color (val, val, val, val);
					element.cachedText.Commit ();
				}
			}
			yield return 0;
		}
		cachedStatsAssets [17].cachedTransform.localScale = new Vector3 (1, -1, 1);
		cachedStatsAssets [17].cachedTransform.localPosition = new Vector3 (cachedStatsAssets [17].cachedTransform.localPosition.x, 1150, cachedStatsAssets [17].cachedTransform.localPosition.z);
		cachedStatsButton.enabled = true;
		cachedStatsButton.messageName = "coStatsClose";
		GameManager.Current.backID = 6;
	}
		
	/// <summary>
	/// Closes the stats panel in reverse. The texts fade to transparent, the panel slides back to
	/// -2200 and the text renderers are hidden. The arrow is flipped back upright at y 1120, and
	/// the stats button is routed to coStatsPressed with backID 5 again.
	/// </summary>
	public IEnumerator coStatsClose ()
	{
		GameManager.Current.backID = 0;
		PlaySound ("button-pressed", 0.5f);
		cachedStatsButton.enabled = false;
		float t = 0, duration = 0.5f;
		while (t < duration) {
			t += Time.deltaTime;
			if (t >= duration) {
				t = duration;
			}
			var val = tk2dEasing.Ease (1, 0, t / duration);
			foreach (tk2dGuiElement element in cachedStatsAssets) {
				if (element.cachedText) {
					element.cachedText.color = new Color (val, val, val, val);
					element.cachedText.Commit ();
				}
			}
			yield return 0;
		}
		t = 0;
		while (t < duration) {
			t += Time.deltaTime;
			if (t >= duration) {
				t = duration;
			}
			var val = tk2dEasing.Ease (-1200, -2200, t / duration);
			cachedStatsAssets [0].cachedTransform.parent.localPosition = new Vector3 (cachedStatsAssets [0].cachedTransform.parent.localPosition.x, val, cachedStatsAssets [0].cachedTransform.parent.localPosition.z);
			yield return 0;
		}
		foreach (tk2dGuiElement element in cachedStatsAssets) {
			if (element.cachedText) {
				element.cachedRenderer.enabled = false;
			}
		}
		cachedStatsAssets [17].cachedTransform.localScale = new Vector3 (1, 1, 1);
		cachedStatsAssets [17].cachedTransform.localPosition = new Vector3 (cachedStatsAssets [17].cachedTransform.localPosition.x, 1120, cachedStatsAssets [17].cachedTransform.localPosition.z);
		cachedAchFade.cachedRenderer.enabled = false;
		cachedBackButton.enabled = true;
		cachedStatsButton.enabled = true;
		cachedStatsButton.messageName = "coStatsPressed";
		GameManager.Current.backID = 5;
	}

	/// <summary>
	/// Writes GameManager counters into the Amount texts of cachedStatsAssets, which sit at the
	/// even indices 2 to 16 after their labels: lives, rage 15, 30 and 60, double up, full on,
	/// steak and chips, and dress up.
	/// </summary>
	void CheckAchievements ()
	{
		cachedStatsAssets [2].cachedText.text = GameManager.Current.LIVES.ToString ();
		cachedStatsAssets [4].cachedText.text = GameManager.Current.RAGESECONDS_15.ToString ();
		cachedStatsAssets [6].cachedText.text = GameManager.Current.RAGESECONDS_30.ToString ();
		cachedStatsAssets [8].cachedText.text = GameManager.Current.RAGESECONDS_60.ToString ();
		cachedStatsAssets [10].cachedText.text = GameManager.Current.DOUBLEUP.ToString ();
		cachedStatsAssets [12].cachedText.text = GameManager.Current.FULLON.ToString ();
		cachedStatsAssets [14].cachedText.text = GameManager.Current.STEAKANDCHIPS.ToString ();
		cachedStatsAssets [16].cachedText.text = GameManager.Current.PLAYDRESSUP.ToString ();
		cachedStatsAssets [2].cachedText.Commit ();
		cachedStatsAssets [4].cachedText.Commit ();
		cachedStatsAssets [6].cachedText.Commit ();
		cachedStatsAssets [8].cachedText.Commit ();
		cachedStatsAssets [10].cachedText.Commit ();
		cachedStatsAssets [12].cachedText.Commit ();
		cachedStatsAssets [14].cachedText.Commit ();
		cachedStatsAssets [16].cachedText.Commit ();
	}
	#endregion

	#region Buy More Coins Methods
	/// <summary>
	/// Opens the coin packs from inside the locker. It refreshes the counter total and disables its
	/// button, shows the fade, brings the back and sound buttons to z -200 and routes back to
	/// DoneBuyingCoins. It then shows the packs with their scroll and turns off the shop items.
	/// canPressCoins opens the packs and canPressItem closes the items; backID 8 marks this screen.
	/// </summary>
	void BuyMoreCoinsPressed (tk2dButton sender)
	{
		GameManager.Current.backID = 0;
		PlaySound ("button-pressed", 0.5f);
		foreach (tk2dGuiElement element in cachedBuyMoreCoinsAssets) {
			if (element.cachedButton) {
				element.cachedButton.enabled = false;
			}
			if (element.cachedText) {
				int totalCoins = PlayerPrefs.GetInt ("total_coins");
				element.cachedText.text = totalCoins.ToString ("#,0", CultureInfo.InvariantCulture.NumberFormat);
				element.cachedText.Commit ();
			}
		}
		cachedIAPFade.cachedRenderer.enabled = true;
		cachedBackButton.cachedTransform.localPosition = new Vector3 (cachedBackButton.cachedTransform.localPosition.x, cachedBackButton.cachedTransform.localPosition.y, -200);
		cachedSoundButton.cachedTransform.localPosition = new Vector3 (cachedSoundButton.cachedTransform.localPosition.x, cachedSoundButton.cachedTransform.localPosition.y, -200);
		cachedBackButton.messageName = "DoneBuyingCoins";
		foreach (tk2dGuiElement element in cachedIAPCoinAssets) {
			if (element.cachedRenderer) {
				element.cachedRenderer.enabled = true;
			}
			if (element.cachedButton) {
				element.cachedButton.enabled = true;
			}
		}
		foreach (tk2dGuiElement element in cachedIAPAssets) {
			if (element.cachedButton) {
				element.cachedButton.enabled = false;
			}
		}
		cachedIAPAssetScroll.enabled = false;
		cachedIAPCoinAssetScroll.enabled = true;
		cachedIAPCoinAssetScroll.cachedCollider.center = new Vector3 (-cachedIAPCoinAssetScroll.cachedTransform.localPosition.x, cachedIAPCoinAssetScroll.cachedCollider.center.y, cachedIAPCoinAssetScroll.cachedCollider.center.z);
		canPressCoins = true;
		canPressItem = false;
		GameManager.Current.backID = 8;
	}
	
	/// <summary>
	/// Opens the coin packs from the main menu. It hides the menu, moves the coin counter to (-255,
	/// 244, -150) unrotated, and shows the packs with the bull ring and fence already in place
	/// under the buy-coins-title. The counter's button is routed to DoneBuyingCoinsMainMenu, so the
	/// counter itself closes this screen; backID 7 marks it.
	/// </summary>
	void BuyMoreCoinsMainMenu (tk2dButton sender)
	{
		GameManager.Current.backID = 0;
		PlaySound ("button-pressed", 0.5f);
		ToggleMenuButtons (false);
		
		foreach (tk2dGuiElement element in cachedBuyMoreCoinsAssets) {
			if (element.cachedButton) {
				element.cachedButton.enabled = false;
			}
			if (element.cachedText) {
				int totalCoins = PlayerPrefs.GetInt ("total_coins");
				element.cachedText.text = totalCoins.ToString ("#,0", CultureInfo.InvariantCulture.NumberFormat);
				element.cachedText.Commit ();
			}
		}
		cachedBackButton.cachedTransform.localPosition = new Vector3 (cachedBackButton.cachedTransform.localPosition.x, cachedBackButton.cachedTransform.localPosition.y, -200);
		cachedSoundButton.cachedTransform.localPosition = new Vector3 (cachedSoundButton.cachedTransform.localPosition.x, cachedSoundButton.cachedTransform.localPosition.y, -200);
		cachedBuyMoreCoinsAssets [0].cachedTransform.localPosition = new Vector3 (-255, 244, -150);
		cachedBuyMoreCoinsAssets [0].cachedTransform.localEulerAngles = new Vector3 (0, 0, 0f);
		foreach (tk2dGuiElement element in cachedIAPCoinAssets) {
			if (element.cachedRenderer) {
				element.cachedRenderer.enabled = true;
			}
			if (element.cachedButton) {
				element.cachedButton.enabled = true;
			}
		}
		// The ring and fence are placed straight at their open positions here rather than
		// animated.
		cachedGeneralMenuOptionSprites [2].cachedTransform.localPosition = new Vector3 (cachedGeneralMenuOptionSprites [2].cachedTransform.localPosition.x, 0, cachedGeneralMenuOptionSprites [2].cachedTransform.localPosition.z);
		cachedGeneralMenuOptionSprites [0].cachedTransform.localPosition = new Vector3 (cachedGeneralMenuOptionSprites [0].cachedTransform.localPosition.x, 550, cachedGeneralMenuOptionSprites [0].cachedTransform.localPosition.z);
		cachedGeneralMenuOptionSprites [1].cachedSprite.spriteId = cachedGeneralMenuOptionSprites [1].cachedSprite.GetSpriteIdByName ("buy-coins-title");
		foreach (tk2dGuiElement element in cachedGeneralMenuOptionSprites) {
			if (element.cachedRenderer) {
				element.cachedRenderer.enabled = true;
			}
		}
		foreach (tk2dGuiElement element in cachedIAPAssets) {
			if (element.cachedButton) {
				element.cachedButton.enabled = false;
			}
		}
		cachedIAPAssetScroll.enabled = false;
		cachedIAPCoinAssetScroll.enabled = true;
		cachedIAPCoinAssetScroll.cachedCollider.center = new Vector3 (-cachedIAPCoinAssetScroll.cachedTransform.localPosition.x, cachedIAPCoinAssetScroll.cachedCollider.center.y, cachedIAPCoinAssetScroll.cachedCollider.center.z);
		
		foreach (tk2dGuiElement element in cachedBuyMoreCoinsAssets) {
			if (element.cachedRenderer) {
				element.cachedRenderer.enabled = true;
			}
			if (element.cachedButton) {
				element.cachedButton.messageName = "DoneBuyingCoinsMainMenu";
				element.cachedButton.enabled = true;
			}
		}
		canPressCoins = true;
		GameManager.Current.backID = 7;
	}
	
	/// <summary>
	/// Closes the main-menu coin packs. It clears canPressCoins, hides the packs and option
	/// sprites, refreshes the total, and restores the back and sound depths and the counter's
	/// tilted main-menu position. It then brings the menu back and routes the counter to
	/// BuyMoreCoinsMainMenu again; backID returns to 1.
	/// </summary>
	public void DoneBuyingCoinsMainMenu (tk2dButton sender)
	{
		GameManager.Current.backID = 0;
		canPressCoins = false;
		PlaySound ("button-pressed", 0.5f);
		foreach (tk2dGuiElement element in cachedIAPCoinAssets) {
			if (element.cachedRenderer) {
				element.cachedRenderer.enabled = false;
			}
			if (element.cachedButton) {
				element.cachedButton.enabled = false;
			}
		}
		foreach (tk2dGuiElement element in cachedGeneralMenuOptionSprites) {
			if (element.cachedRenderer) {
				element.cachedRenderer.enabled = false;
			}
		}
		foreach (tk2dGuiElement element in cachedBuyMoreCoinsAssets) {
			if (element.cachedButton) {
				element.cachedButton.enabled = true;
			}
			if (element.cachedText) {
				int totalCoins = PlayerPrefs.GetInt ("total_coins");
				element.cachedText.text = totalCoins.ToString ("#,0", CultureInfo.InvariantCulture.NumberFormat);
				element.cachedText.Commit ();
			}
		}
		cachedIAPCoinAssetScroll.enabled = false;
		cachedBackButton.cachedTransform.localPosition = new Vector3 (cachedBackButton.cachedTransform.localPosition.x, cachedBackButton.cachedTransform.localPosition.y, -40);
		cachedSoundButton.cachedTransform.localPosition = new Vector3 (cachedSoundButton.cachedTransform.localPosition.x, cachedSoundButton.cachedTransform.localPosition.y, -15);
		cachedBuyMoreCoinsAssets [0].cachedTransform.localPosition = new Vector3 (160, 410, -21);
		cachedBuyMoreCoinsAssets [0].cachedTransform.localEulerAngles = new Vector3 (0, 0, 15f);
		// ToggleMenuButtons also turns on the counter's renderers and buttons, so the loop below
		// mainly restores messageName.
		ToggleMenuButtons (true);

		foreach (tk2dGuiElement element in cachedBuyMoreCoinsAssets) {
			if (element.cachedRenderer) {
				element.cachedRenderer.enabled = true;
			}
			if (element.cachedButton) {
				element.cachedButton.messageName = "BuyMoreCoinsMainMenu";
				element.cachedButton.enabled = true;
			}
		}
		GameManager.Current.backID = 1;
	}
	#endregion

	void EmailPressed (tk2dButton sender)
	{
		PlaySound ("button-pressed", 0.5f);
		PluginCalls.SendEmail ("Great", "Buy");
	}

	/// <summary>
	/// Refreshes the social login status texts, elements 3 and 4 of cachedSocialNetWorkAssets. When
	/// logged in to Facebook, it shows _userId if set, else the saved FacebookUsername or No Name.
	/// When logged in to Twitter, it shows twitterAndroidUsername if set, else the saved
	/// TwitterUsername or No Name. When logged out, it shows Not Logged in.
	/// </summary>
	void CheckLogInStatus ()
	{
		if (FacebookAndroid.isSessionValid ()) {
			if (!string.IsNullOrEmpty (_userId)) {
				if (cachedSocialNetWorkAssets [3].cachedText) {
					cachedSocialNetWorkAssets [3].cachedText.text = _userId;
				}
			}else if(cachedSocialNetWorkAssets[3].cachedText)
			{
				cachedSocialNetWorkAssets[3].cachedText.text = PlayerPrefs.GetString("FacebookUsername", "No Name");
			}
		} else
			cachedSocialNetWorkAssets [3].cachedText.text = "Not Logged in";

		if (TwitterAndroid.isLoggedIn ()) {
			if (twitterAndroidUsername != null) {
				if (cachedSocialNetWorkAssets [4].cachedText) {
					cachedSocialNetWorkAssets [4].cachedText.text = twitterAndroidUsername;
				}
			}else if (cachedSocialNetWorkAssets [4].cachedText) {
				cachedSocialNetWorkAssets [4].cachedText.text = PlayerPrefs.GetString ("TwitterUsername", "No Name");
			}
		} else
			cachedSocialNetWorkAssets [4].cachedText.text = "Not Logged in";
		cachedSocialNetWorkAssets [3].cachedText.Commit ();
		cachedSocialNetWorkAssets [4].cachedText.Commit ();
	}

	#region Social Networks
	/// <summary>
	/// Toggles the Facebook session. When logged out, it asks for the email read permission and
	/// listens for the session or failure event; when logged in, it logs out and refreshes the
	/// status text.
	/// </summary>
	void FacebookLogin (tk2dButton sender)
	{
		PlaySound ("button-pressed", 0.5f);
		if (!FacebookAndroid.isSessionValid ()) {
			string[] permission = { "email" };
			FacebookAndroid.loginWithReadPermissions (permission);
			// These handlers are added per login attempt; coAuthWithPublishPerm removes both once
			// the session opens.
			FacebookManager.sessionOpenedEvent += HandleFacebookManagersessionOpenedEvent;
			FacebookManager.loginFailedEvent += HandleFacebookManagerloginFailedEvent;
		} else {
			FacebookAndroid.logout ();
			CheckLogInStatus ();
		}

	}

	/// <summary>
	/// Session opened: publish permissions are requested from a coroutine so the request can wait a
	/// second first.
	/// </summary>
	void HandleFacebookManagersessionOpenedEvent ()
	{
		StartCoroutine (coAuthWithPublishPerm ());
	}

	/// <summary>
	/// After a 1 second wait, requests publish permissions with a friends audience and subscribes
	/// to the reauthorization result. It also removes the login handlers, so the next login attempt
	/// does not add them twice.
	/// </summary>
	IEnumerator coAuthWithPublishPerm ()
	{
 		yield return new WaitForSeconds (1);
		string[] permissions = { "publish_actions", "publish_stream" };
		FacebookAndroid.reauthorizeWithPublishPermissions (permissions, FacebookSessionDefaultAudience.Friends);
		FacebookManager.reauthorizationSucceededEvent += HandleFacebookManagerreauthorizationSucceededEvent;
		FacebookManager.reauthorizationFailedEvent += HandleFacebookManagerreauthorizationFailedEvent;
		FacebookManager.sessionOpenedEvent -= HandleFacebookManagersessionOpenedEvent;
		FacebookManager.loginFailedEvent -= HandleFacebookManagerloginFailedEvent;
	}

	/// <summary>
	/// Shows Login Failed on the social feedback panel, with its button routed to
	/// FeedbackPressedLogin.
	/// </summary>
	void HandleFacebookManagerloginFailedEvent (P31Error obj)
	{
		cachedSocialFeedback [1].cachedText.text = "Login Failed";
		cachedSocialFeedback [1].cachedText.Commit ();
		cachedSocialFeedback [0].cachedButton.messageName = "FeedbackPressedLogin";
		foreach (tk2dGuiElement element in cachedSocialFeedback) {
			if (element.cachedRenderer) {
				element.cachedRenderer.enabled = true;
			}
			if (element.cachedButton) {
				element.cachedButton.enabled = true;
			}
		}
	}

	/// <summary>
	/// With publish rights granted, the user name is fetched to update the status text.
	/// </summary>
	void HandleFacebookManagerreauthorizationSucceededEvent ()
	{
		GetUserInfo ();
	}

	void HandleFacebookManagerreauthorizationFailedEvent (P31Error obj)
	{
		cachedSocialFeedback [1].cachedText.text = "Cannot Post to Facebook.";
		cachedSocialFeedback [1].cachedText.Commit ();
		ToggleShareAndFeedback (false);

	}

	/// <summary>
	/// Posts when a session exists; otherwise hands over to SocialNetwork.Current.FacebookPressed.
	/// </summary>
	void FacebookShare (tk2dButton sender)
	{
		PlaySound ("button-pressed", 0.5f);
		if (FacebookAndroid.isSessionValid ()) {
			PostMessage ();
		} else {
			SocialNetwork.Current.FacebookPressed ();
		}
	}

	/// <summary>
	/// Builds the share text with the personal best in grouped digits, e.g. 1234567 as 1,234,567,
	/// and passes it to SocialManager with completionHandler as the completion callback.
	/// </summary>
	void PostMessage ()
	{
		string message = string.Empty;
		message = "Been Playing BullHit! Its Awesome! My Personal Best is: " + PlayerPrefs.GetInt ("PB").ToString ("#,0", CultureInfo.InvariantCulture.NumberFormat) + ". Get it here: http://play.google.com/store/apps/details?id=uk.co.solvofen.BullHit #Bullhit";
		SocialManager.Current.postCompleted = completionHandler;
		SocialManager.Current.FacebookPressed (message);
	}

	void ReAuthSuccess ()
	{
		PostMessage ();
	}

	void ReAuthFail (string error)
	{
	}

	/// <summary>
	/// Facebook post result. The feedback button is routed to FeedbackPressedShare, and the panel
	/// reports failure or success with the share buttons disabled until it is dismissed. A success
	/// also records POSTEDONFB through GameManager.
	/// </summary>
	void completionHandler (string error, object result)
	{
		cachedSocialFeedback [0].cachedButton.messageName = "FeedbackPressedShare";
		if (error != null) {
			Debug.LogError (error);
			cachedSocialFeedback [1].cachedText.text = "Message not posted on Facebook!";
			cachedSocialFeedback [1].cachedText.Commit ();
			ToggleShareAndFeedback (true);
			foreach (tk2dGuiElement element in cachedShareSprites) {
				if (element.cachedButton) {
					element.cachedButton.enabled = false;
				}
			}
		} else {
			Utils.logObject (result);
			cachedSocialFeedback [1].cachedText.text = "Message Posted on Facebook!";
			cachedSocialFeedback [1].cachedText.Commit ();
			ToggleShareAndFeedback (true);
			foreach (tk2dGuiElement element in cachedShareSprites) {
				if (element.cachedButton) {
					element.cachedButton.enabled = false;
				}
			}
			GameManager.Current.UseOneOffItem (OneOffItemType.POSTEDONFB);
		}
	}

	/// <summary>
	/// Fetches the Facebook profile. On an error or an empty result nothing changes; otherwise the
	/// user name is kept in memory and in PlayerPrefs and the status text is refreshed.
	/// </summary>
	void GetUserInfo ()
	{
		Facebook.instance.getMe ((error, result) => {
			if (error != null) {
            	return;
			}
			
			if (result == null) {
            	return;
			}
			
			_userId = result.username;
			PlayerPrefs.SetString("FacebookUsername", result.username);
			PlayerPrefs.Save();
			CheckLogInStatus();
		});
	}

	/// <summary>
	/// Toggles Twitter the same way FacebookLogin does: shows the login dialog and listens for the
	/// outcome, or logs out and refreshes the status.
	/// </summary>
	void TwitterLogin (tk2dButton sender)
	{
		PlaySound ("button-pressed", 0.5f);
		if (!TwitterAndroid.isLoggedIn ()) {
			TwitterAndroid.showLoginDialog ();
			TwitterManager.loginSucceededEvent += HandleTwitterAndroidManagerloginDidSucceedEvent;
			TwitterManager.loginFailedEvent += HandleTwitterManagerloginFailedEvent;
		} else {
			TwitterAndroid.logout ();
			CheckLogInStatus ();
		}
	}

	/// <summary>
	/// Keeps the user name in memory and in PlayerPrefs so CheckLogInStatus can show it.
	/// </summary>
	void HandleTwitterAndroidManagerloginDidSucceedEvent (string username)
	{
		PlayerPrefs.SetString ("TwitterUsername", username);
		twitterAndroidUsername = username;
		CheckLogInStatus ();
	}

	/// <summary>
	/// Shares the same personal-best message as the Facebook post, through Tweet.
	/// </summary>
	void TwitterShare (tk2dButton sender)
	{
		PlaySound ("button-pressed", 0.5f);
		string tweetText = "Been Playing BullHit! Its Awesome! My Personal Best is: " + PlayerPrefs.GetInt ("PB").ToString ("#,0", CultureInfo.InvariantCulture.NumberFormat) + ". Get it here: http://play.google.com/store/apps/details?id=uk.co.solvofen.BullHit #Bullhit";
		Tweet (tweetText);
	}

	/// <summary>
	/// Each call adds the request handlers again, and only FeedbackPressedShare or
	/// FeedbackPressedLogin removes them. The feedback has to be dismissed before the next tweet to
	/// avoid repeated callbacks.
	/// </summary>
	void Tweet (string message)
	{
		TwitterManager.requestDidFinishEvent += requestSucceededEvent;
		TwitterManager.requestDidFailEvent += HandleTwitterAndroidManagerrequestFailedEvent;
		SocialManager.Current.TwitterPressed (message);
	}

	/// <summary>
	/// Tweet failed: shows the failure text and the feedback panel.
	/// </summary>
	void HandleTwitterAndroidManagerrequestFailedEvent (string obj)
	{
		cachedSocialFeedback [1].cachedText.text = "Message not posted to Twitter!";
		cachedSocialFeedback [1].cachedText.Commit ();
		ToggleShareAndFeedback (true);
	}

	/// <summary>
	/// Tweet posted: logs the response, shows success and records TWEETED through GameManager.
	/// </summary>
	void requestSucceededEvent (object response)
	{
		Utils.logObject (response);
		cachedSocialFeedback [1].cachedText.text = "Message posted to Twitter!";
		cachedSocialFeedback [1].cachedText.Commit ();
		ToggleShareAndFeedback (true);
		GameManager.Current.UseOneOffItem (OneOffItemType.TWEETED);
	}

	void HandleTwitterManagerpostFailedEvent (string obj)
	{
		cachedSocialFeedback [1].cachedText.text = "Message not posted to Twitter!";
		cachedSocialFeedback [1].cachedText.Commit ();
		ToggleShareAndFeedback (true);

	}

	void HandleTwitterManagerloginFailedEvent (string obj)
	{
	}

	void HandleTwitterManagerloginSucceededEvent (string str)
	{
		CheckLogInStatus ();
	}

	void HandleTwitterManagerPostSucceededEvent (object obj)
	{

		cachedSocialFeedback [1].cachedText.text = "Message posted to Twitter!";
		cachedSocialFeedback [1].cachedText.Commit ();
		ToggleShareAndFeedback (true);
		GameManager.Current.UseOneOffItem (OneOffItemType.TWEETED);
	}

	/// <summary>
	/// Dismisses the feedback after a share. It removes the Twitter request handlers and all
	/// Facebook handlers, hides the panel and re-enables the share buttons.
	/// </summary>
	void FeedbackPressedShare ()
	{
		TwitterManager.requestDidFinishEvent -= requestSucceededEvent;
		TwitterManager.requestDidFailEvent -= HandleTwitterAndroidManagerrequestFailedEvent;
		FacebookManager.sessionOpenedEvent -= HandleFacebookManagersessionOpenedEvent;
		FacebookManager.loginFailedEvent -= HandleFacebookManagerloginFailedEvent;
		FacebookManager.reauthorizationSucceededEvent -= HandleFacebookManagerreauthorizationSucceededEvent;
		FacebookManager.reauthorizationFailedEvent -= HandleFacebookManagerreauthorizationFailedEvent;
		ToggleShareAndFeedback (false);
		foreach (tk2dGuiElement element in cachedShareSprites) {
			if (element.cachedButton) {
				element.cachedButton.enabled = true;
			}
		}
	}

	/// <summary>
	/// Dismisses login feedback: removes the Twitter request handlers, hides the panel and leaves
	/// its button routed to this method.
	/// </summary>
	void FeedbackPressedLogin ()
	{
		TwitterManager.requestDidFinishEvent -= requestSucceededEvent;
		TwitterManager.requestDidFailEvent -= HandleTwitterAndroidManagerrequestFailedEvent;
		ToggleShareAndFeedback (false);
		cachedSocialFeedback [0].cachedButton.messageName = "FeedbackPressedLogin";
	}

	/// <summary>
	/// Shows or hides the social feedback panel and its text together, and enables or disables its
	/// button.
	/// </summary>
	void ToggleShareAndFeedback (bool on)
	{
		foreach (tk2dGuiElement element in cachedSocialFeedback) {
			if (element.cachedRenderer) {
				element.cachedRenderer.enabled = on;
			}
			if (element.cachedButton) {
				element.cachedButton.enabled = on;
			}
		}
	}
	#endregion
	//Properties
	#region Cached Properties
	public UnityEngine.Transform cachedTransform {
		// Pattern used by each cached property below: the lookup runs on first read, and again
		// only if the stored object compares equal to null, as destroyed Unity objects do.
		get {
			if (m_Transform == null) {
				m_Transform = base.transform;
			}
			return m_Transform;
		}
	}

	/// <summary>
	/// Every tk2dGuiElement under MenuSprites/RemoveAds; ToggleMenuButtons uses each one's renderer
	/// directly.
	/// </summary>
	public tk2dGuiElement[] cachedRemoveAdsAssets {
		get {
			if (m_RemoveAdsAssets == null) {
				m_RemoveAdsAssets = cachedMenuSpritesTransform.FindChild ("RemoveAds").GetComponentsInChildren<tk2dGuiElement> ();
			}
			return m_RemoveAdsAssets;
		}
	}

	/// <summary>
	/// Flashing arrow of the how-to-play screen, under the lower-right anchor.
	/// </summary>
	public tk2dSprite cachedHowToPlayArrow {
		get {
			if (m_HowToPlayArrow == null) {
				m_HowToPlayArrow = cachedLowerRightTransform.FindChild ("Arrow").GetComponent<tk2dSprite> ();
			}
			return m_HowToPlayArrow;
		}
	}

	/// <summary>
	/// Index 0 is the feedback background, whose button dismisses it; index 1 is the feedback text.
	/// </summary>
	public tk2dGuiElement[] cachedSocialFeedback {
		get {
			if (m_SocialFeedback == null) {
				m_SocialFeedback = new tk2dGuiElement[] {	cachedMenuSpritesTransform.FindChild ("SocialFeedback/Background").GetComponent<tk2dGuiElement> (),
															cachedMenuSpritesTransform.FindChild ("SocialFeedback/Background/Feedback").GetComponent<tk2dGuiElement> ()
				};
			}
			return m_SocialFeedback;
		}
	}

	public tk2dButton cachedFacebookButton {
		get {
			if (m_FacebookButton == null) {
				m_FacebookButton = cachedMenuSpritesTransform.FindChild ("CornerStuff/LowerLeftTrans/SocialNetwork/LoginBackground/FacebookButton").GetComponent<tk2dButton> ();
			}
			return m_FacebookButton;
		}
	}

	public tk2dButton cachedTwitterButton {
		get {
			if (m_TwitterButton == null) {
				m_TwitterButton = cachedMenuSpritesTransform.FindChild ("CornerStuff/LowerLeftTrans/SocialNetwork/LoginBackground/TwitterButton").GetComponent<tk2dButton> ();
			}
			return m_TwitterButton;
		}
	}

	public tk2dButton cachedAchButton {
		get {
			if (m_AchButton == null) {
				m_AchButton = cachedTransform.FindChild ("MenuSprites/MeatLocker/AchievementsButton").GetComponent<tk2dButton> ();
			}
			return m_AchButton;
		}
	}

	public tk2dButton cachedEnterLockerButton {
		get {
			if (m_EnterLockerButton == null) {
				m_EnterLockerButton = cachedTransform.FindChild ("MenuSprites/MeatLocker/EnterMeatLockerButton").GetComponent<tk2dButton> ();
			}
			return m_EnterLockerButton;
		}
	}

	/// <summary>
	/// Fade under achievements element 5, the Objectives node, shown while the stats panel is open.
	/// </summary>
	public FourVertexGradient cachedAchFade {
		get {
			if (m_AchFade == null) {
				m_AchFade = cachedAchievementAssets [5].cachedTransform.FindChild ("AchFade").GetComponent<FourVertexGradient> ();
			}
			return m_AchFade;
		}
	}

	/// <summary>
	/// Coin total text inside the locker, updated by ConfirmBuy.
	/// </summary>
	public tk2dTextMesh cachedTotalCoins {
		get {
			if (m_TotalCoins == null) {
				m_TotalCoins = cachedMenuSpritesTransform.FindChild ("MeatLockerEntered/CurrentCoins/Amount").GetComponent<tk2dTextMesh> ();
			}
			return m_TotalCoins;
		}
	}

	/// <summary>
	/// Order matters: 0 is the login background, 1 and 2 are the Facebook and Twitter buttons, and
	/// 3 and 4 are their status texts written by CheckLogInStatus.
	/// </summary>
	public tk2dGuiElement[] cachedSocialNetWorkAssets {
		get {
			if (m_SocialNetworkAssets == null) {
				m_SocialNetworkAssets = new tk2dGuiElement[] {	cachedMenuSpritesTransform.FindChild ("CornerStuff/LowerLeftTrans/SocialNetwork/LoginBackground").GetComponent<tk2dGuiElement> (),
																cachedMenuSpritesTransform.FindChild ("CornerStuff/LowerLeftTrans/SocialNetwork/LoginBackground/FacebookButton").GetComponent<tk2dGuiElement> (),
																cachedMenuSpritesTransform.FindChild ("CornerStuff/LowerLeftTrans/SocialNetwork/LoginBackground/TwitterButton").GetComponent<tk2dGuiElement> (),
																cachedMenuSpritesTransform.FindChild ("CornerStuff/LowerLeftTrans/SocialNetwork/LoginBackground/FacebookButton/Status").GetComponent<tk2dGuiElement> (),
																cachedMenuSpritesTransform.FindChild ("CornerStuff/LowerLeftTrans/SocialNetwork/LoginBackground/TwitterButton/Status").GetComponent<tk2dGuiElement> ()
				};
			}
			return m_SocialNetworkAssets;
		}
	}

	/// <summary>
	/// Everything under CurrentCoins. Element 0 is the piece moved between the main-menu and locker
	/// spots, and its button's messageName decides what a tap opens.
	/// </summary>
	public tk2dGuiElement[] cachedBuyMoreCoinsAssets {
		get {
			if (m_BuyMoreCoinsAssets == null) {
				m_BuyMoreCoinsAssets = cachedMenuSpritesTransform.FindChild ("MeatLockerEntered/CurrentCoins").GetComponentsInChildren<tk2dGuiElement> ();
			}
			return m_BuyMoreCoinsAssets;
		}
	}

	/// <summary>
	/// Tiler on the hooks: enabled by the entry animation, given layer 0 speed 20 in achievements,
	/// and stopped and zeroed by the exit animation.
	/// </summary>
	public Tiler cachedHookTiler {
		get {
			if (m_HooksTiler == null) {
				m_HooksTiler = cachedMenuSpritesTransform.FindChild ("MeatLockerEntered/Hooks").GetComponent<Tiler> ();
			}
			return m_HooksTiler;
		}
	}

	/// <summary>
	/// Shared message panel for purchase results, loading text and generic notices.
	/// </summary>
	public tk2dGuiElement[] cachedIAPFeedbackAssets {
		get {
			if (m_PuchaseFeedbackAssets == null) {
				m_PuchaseFeedbackAssets = cachedMenuSpritesTransform.FindChild ("MeatLockerEntered/IAPFeedback").GetComponentsInChildren<tk2dGuiElement> ();
			}
			return m_PuchaseFeedbackAssets;
		}
	}

	/// <summary>
	/// Fixed order read by index: 0 the Background panel (also the dismiss button for notices), 1
	/// its text, 2 Yes, 3 the Yes label, 4 No, 5 the No label.
	/// </summary>
	public tk2dGuiElement[] cachedShopDialogAssets {
		get {
			if (m_ShopDialogAssets == null) {
				m_ShopDialogAssets = new tk2dGuiElement[] {	
					cachedMenuSpritesTransform.FindChild ("MeatLockerEntered/ShopDialog/Background").GetComponent<tk2dGuiElement> (), 
					cachedMenuSpritesTransform.FindChild ("MeatLockerEntered/ShopDialog/Background/TextMesh").GetComponent<tk2dGuiElement> (),
					cachedMenuSpritesTransform.FindChild ("MeatLockerEntered/ShopDialog/Yes").GetComponent<tk2dGuiElement> (),
					cachedMenuSpritesTransform.FindChild ("MeatLockerEntered/ShopDialog/Yes/TextMesh").GetComponent<tk2dGuiElement> (),
					cachedMenuSpritesTransform.FindChild ("MeatLockerEntered/ShopDialog/No").GetComponent<tk2dGuiElement> (),
					cachedMenuSpritesTransform.FindChild ("MeatLockerEntered/ShopDialog/No/TextMesh").GetComponent<tk2dGuiElement> ()
				};
			}
			return m_ShopDialogAssets;
		}
	}

	/// <summary>
	/// Shop item elements under IAP; the same node carries cachedIAPAssetScroll.
	/// </summary>
	public tk2dGuiElement[] cachedIAPAssets {
		get {
			if (m_IAPAssets == null) {
				m_IAPAssets = cachedMenuSpritesTransform.FindChild ("MeatLockerEntered/IAP").GetComponentsInChildren<tk2dGuiElement> ();
			}
			return m_IAPAssets;
		}
	}

	tk2dSprite[] cachedMeatLockerArrows {
		get {
			if (m_MeatLockerArrows == null) {
				m_MeatLockerArrows = new tk2dSprite[] {	cachedMiddleRightTransform.FindChild ("Arrow").GetComponent<tk2dSprite> (),
														cachedMiddleLeftTransform.FindChild ("Arrow").GetComponent<tk2dSprite> ()
				};
			}
			return m_MeatLockerArrows;
		}
	}

	/// <summary>
	/// Order used by CheckObjectiveNumber: 0 the objective heading, 1 the multiplier text, and 2 to
	/// 4 the human, weapon and item goal texts. 5 is the Objectives node holding AchFade, and 6 to
	/// 8 are the matching outcome sprites.
	/// </summary>
	public tk2dGuiElement[] cachedAchievementAssets {
		get {
			if (m_AchievementsAssets == null) {
				m_AchievementsAssets = new tk2dGuiElement[] {	
					cachedMenuSpritesTransform.FindChild ("MeatLockerEntered/Achievements/Objectives/ObjectivesNumber").GetComponent<tk2dGuiElement> (), 
					cachedMenuSpritesTransform.FindChild ("MeatLockerEntered/Achievements/Objectives/ObjectivesNumber/Objective").GetComponent<tk2dGuiElement> (),
					cachedMenuSpritesTransform.FindChild ("MeatLockerEntered/Achievements/Objectives/HumanObjectives").GetComponent<tk2dGuiElement> (),
					cachedMenuSpritesTransform.FindChild ("MeatLockerEntered/Achievements/Objectives/WeaponsObjectives").GetComponent<tk2dGuiElement> (),
					cachedMenuSpritesTransform.FindChild ("MeatLockerEntered/Achievements/Objectives/FoodObjectives").GetComponent<tk2dGuiElement> (),
					cachedMenuSpritesTransform.FindChild ("MeatLockerEntered/Achievements/Objectives").GetComponent<tk2dGuiElement> (),
					cachedMenuSpritesTransform.FindChild ("MeatLockerEntered/Achievements/Objectives/HumanObjectives/Outcome").GetComponent<tk2dGuiElement> (),
					cachedMenuSpritesTransform.FindChild ("MeatLockerEntered/Achievements/Objectives/WeaponsObjectives/Outcome").GetComponent<tk2dGuiElement> (),
					cachedMenuSpritesTransform.FindChild ("MeatLockerEntered/Achievements/Objectives/FoodObjectives/Outcome").GetComponent<tk2dGuiElement> ()
				};
			}
			return m_AchievementsAssets;
		}
	}

	/// <summary>
	/// The same object as element 0 of cachedStatsAssets; its parent is the panel that the stats
	/// animations slide.
	/// </summary>
	public tk2dButton cachedStatsButton {
		get {
			if (m_StatsButton == null) {
				m_StatsButton = cachedMenuSpritesTransform.FindChild ("MeatLockerEntered/Achievements/SideMenu/StatsBackground").GetComponent<tk2dButton> ();
			}
			return m_StatsButton;
		}
	}

	/// <summary>
	/// 0 is the stats background, 1 to 16 are label and Amount pairs with the Amount texts at even
	/// indices, and 17 is the arrow.
	/// </summary>
	public tk2dGuiElement[] cachedStatsAssets {
		get {
			if (m_StatsAssets == null) {
				m_StatsAssets = new tk2dGuiElement[] {	
					cachedMenuSpritesTransform.FindChild ("MeatLockerEntered/Achievements/SideMenu/StatsBackground").GetComponent<tk2dGuiElement> (), 
					cachedMenuSpritesTransform.FindChild ("MeatLockerEntered/Achievements/SideMenu/StatsBackground/1Lifes").GetComponent<tk2dGuiElement> (),
					cachedMenuSpritesTransform.FindChild ("MeatLockerEntered/Achievements/SideMenu/StatsBackground/1Lifes/Amount").GetComponent<tk2dGuiElement> (),
					cachedMenuSpritesTransform.FindChild ("MeatLockerEntered/Achievements/SideMenu/StatsBackground/2Rage 15").GetComponent<tk2dGuiElement> (),
					cachedMenuSpritesTransform.FindChild ("MeatLockerEntered/Achievements/SideMenu/StatsBackground/2Rage 15/Amount").GetComponent<tk2dGuiElement> (),
					cachedMenuSpritesTransform.FindChild ("MeatLockerEntered/Achievements/SideMenu/StatsBackground/3Rage 30").GetComponent<tk2dGuiElement> (),
					cachedMenuSpritesTransform.FindChild ("MeatLockerEntered/Achievements/SideMenu/StatsBackground/3Rage 30/Amount").GetComponent<tk2dGuiElement> (),
					cachedMenuSpritesTransform.FindChild ("MeatLockerEntered/Achievements/SideMenu/StatsBackground/4Rage 60").GetComponent<tk2dGuiElement> (),
					cachedMenuSpritesTransform.FindChild ("MeatLockerEntered/Achievements/SideMenu/StatsBackground/4Rage 60/Amount").GetComponent<tk2dGuiElement> (),
					cachedMenuSpritesTransform.FindChild ("MeatLockerEntered/Achievements/SideMenu/StatsBackground/5DoubleUp").GetComponent<tk2dGuiElement> (),
					cachedMenuSpritesTransform.FindChild ("MeatLockerEntered/Achievements/SideMenu/StatsBackground/5DoubleUp/Amount").GetComponent<tk2dGuiElement> (),
					cachedMenuSpritesTransform.FindChild ("MeatLockerEntered/Achievements/SideMenu/StatsBackground/7FullOn").GetComponent<tk2dGuiElement> (),
					cachedMenuSpritesTransform.FindChild ("MeatLockerEntered/Achievements/SideMenu/StatsBackground/7FullOn/Amount").GetComponent<tk2dGuiElement> (),
					cachedMenuSpritesTransform.FindChild ("MeatLockerEntered/Achievements/SideMenu/StatsBackground/8SteakAndChips").GetComponent<tk2dGuiElement> (),
					cachedMenuSpritesTransform.FindChild ("MeatLockerEntered/Achievements/SideMenu/StatsBackground/8SteakAndChips/Amount").GetComponent<tk2dGuiElement> (),
					cachedMenuSpritesTransform.FindChild ("MeatLockerEntered/Achievements/SideMenu/StatsBackground/6DressUp").GetComponent<tk2dGuiElement> (),
					cachedMenuSpritesTransform.FindChild ("MeatLockerEntered/Achievements/SideMenu/StatsBackground/6DressUp/Amount").GetComponent<tk2dGuiElement> (),
					cachedMenuSpritesTransform.FindChild ("MeatLockerEntered/Achievements/SideMenu/StatsBackground/Arrow").GetComponent<tk2dGuiElement> ()
				};
			}
			return m_StatsAssets;
		}
	}

	/// <summary>
	/// Coin-pack elements; the same IAPCoins node carries cachedIAPCoinAssetScroll.
	/// </summary>
	public tk2dGuiElement[] cachedIAPCoinAssets {
		get {
			if (m_IAPCoinsAssets == null) {
				m_IAPCoinsAssets = cachedMenuSpritesTransform.FindChild ("MeatLockerEntered/IAPCoins").GetComponentsInChildren<tk2dGuiElement> ();
			}
			return m_IAPCoinsAssets;
		}
	}

	public tk2dScrollView cachedIAPAssetScroll {
		get {
			if (m_IAPAssetScroll == null) {
				m_IAPAssetScroll = cachedMenuSpritesTransform.FindChild ("MeatLockerEntered/IAP").GetComponent<tk2dScrollView> ();
			}
			return m_IAPAssetScroll;
		}
	}

	public tk2dScrollView cachedIAPCoinAssetScroll {
		get {
			if (m_IAPCoinAssetScroll == null) {
				m_IAPCoinAssetScroll = cachedMenuSpritesTransform.FindChild ("MeatLockerEntered/IAPCoins").GetComponent<tk2dScrollView> ();
			}
			return m_IAPCoinAssetScroll;
		}
	}

	/// <summary>
	/// Dim overlay shown behind the locker dialogs and the coin packs.
	/// </summary>
	public FourVertexGradient cachedIAPFade {
		get {
			if (m_IAPFade == null) {
				m_IAPFade = cachedMenuSpritesTransform.FindChild ("MeatLockerEntered/Fade").GetComponent<FourVertexGradient> ();
			}
			return m_IAPFade;
		}
	}

	/// <summary>
	/// Runner moved by coJump, under MiddleRightTrans/Bull.
	/// </summary>
	public tk2dSprite cachedRunningMan {
		get {
			if (m_RunningMan == null) {
				m_RunningMan = cachedMiddleRightTransform.FindChild ("Bull/RunningMan").GetComponent<tk2dSprite> ();
			}
			return m_RunningMan;
		}
	}

	public HoverAnim[] cachedHoverAnimSprites {
		get {
			if (m_HoverAnimSprites == null) {
				m_HoverAnimSprites = new HoverAnim[] { cachedMenuSpritesTransform.FindChild ("CornerStuff/UpperLeftTrans/MenuTitle").GetComponent<HoverAnim> ()
				};
			}
			return m_HoverAnimSprites;
		}
	}

	public Rotate[] cachedRotatingSprites {
		get {
			if (m_RotatingSprites == null) {
				m_RotatingSprites = new Rotate[] {	cachedMenuSpritesTransform.FindChild ("Background/Moon").GetComponent<Rotate> ()
				};
			}
			return m_RotatingSprites;
		}
	}

	public Move[] cachedMovingSprites {
		get {
			if (m_MovingSprites == null) {
				m_MovingSprites = new Move[] {
					cachedMenuSpritesTransform.FindChild ("CornerStuff/MiddleRightTrans/Bull/RunningMan").GetComponent<Move> ()
				};
			}
			return m_MovingSprites;
		}
	}

	/// <summary>
	/// Root of most menu art: many lookups below are relative to it, and coComeFromLeft slides it
	/// in.
	/// </summary>
	public UnityEngine.Transform cachedMenuSpritesTransform {
		get {
			if (m_MenuSpritesTransform == null) {
				m_MenuSpritesTransform = cachedTransform.FindChild ("MenuSprites").transform;
			}
			return m_MenuSpritesTransform;
		}
	}

	/// <summary>
	/// The six anchor transforms are placed by RepositionCornerTrans from xPos and yPos.
	/// </summary>
	public UnityEngine.Transform cachedLowerLeftTransform {
		get {
			if (m_LowerLeftTrans == null) {
				m_LowerLeftTrans = cachedMenuSpritesTransform.FindChild ("CornerStuff/LowerLeftTrans").transform;
			}
			return m_LowerLeftTrans;
		}
	}

	public UnityEngine.Transform cachedLowerRightTransform {
		get {
			if (m_LowerRightTrans == null) {
				m_LowerRightTrans = cachedMenuSpritesTransform.FindChild ("CornerStuff/LowerRightTrans").transform;
			}
			return m_LowerRightTrans;
		}
	}

	public UnityEngine.Transform cachedMiddleLeftTransform {
		get {
			if (m_MiddleLeftTrans == null) {
				m_MiddleLeftTrans = cachedMenuSpritesTransform.FindChild ("CornerStuff/MiddleLeftTrans").transform;
			}
			return m_MiddleLeftTrans;
		}
	}

	public UnityEngine.Transform cachedMiddleRightTransform {
		get {
			if (m_MiddleRightTrans == null) {
				m_MiddleRightTrans = cachedMenuSpritesTransform.FindChild ("CornerStuff/MiddleRightTrans").transform;
			}
			return m_MiddleRightTrans;
		}
	}

	public UnityEngine.Transform cachedUpperLeftTransform {
		get {
			if (m_UpperLeftTrans == null) {
				m_UpperLeftTrans = cachedMenuSpritesTransform.FindChild ("CornerStuff/UpperLeftTrans").transform;
			}
			return m_UpperLeftTrans;
		}
	}

	public UnityEngine.Transform cachedUpperRightTransform {
		get {
			if (m_UpperRightTrans == null) {
				m_UpperRightTrans = cachedMenuSpritesTransform.FindChild ("CornerStuff/UpperRightTrans").transform;
			}
			return m_UpperRightTrans;
		}
	}

	public FourVertexGradient cachedFade {
		get {
			if (m_Fade == null) {
				m_Fade = cachedTransform.FindChild ("MenuSprites/Fade").GetComponent<FourVertexGradient> ();
			}
			return m_Fade;
		}
	}

	public tk2dButton cachedPlayButton {
		get {
			if (m_PlayButton == null) {
				m_PlayButton = cachedTransform.FindChild ("MenuSprites/MenuButtons/PlayButton").GetComponent<tk2dButton> ();
			}
			
			return m_PlayButton;
		}
	}

	public tk2dButton cachedHowToPlayButton {
		get {
			if (m_HowToPlayButton == null) {
				m_HowToPlayButton = cachedTransform.FindChild ("MenuSprites/MenuButtons/HowToPlayButton").GetComponent<tk2dButton> ();
			}
			return m_HowToPlayButton;
		}
	}

	public tk2dButton cachedHighScoreButton {
		get {
			if (m_HighScoreButton == null) {
				m_HighScoreButton = cachedTransform.FindChild ("MenuSprites/MenuButtons/HighScoreButton").GetComponent<tk2dButton> ();
			}
			return m_HighScoreButton;
		}
	}

	public tk2dButton cachedMeatLockerButton {
		get {
			if (m_MeatLockerButton == null) {
				m_MeatLockerButton = cachedTransform.FindChild ("MenuSprites/MenuButtons/MeatLockerButton").GetComponent<tk2dButton> ();
			}
			return m_MeatLockerButton;
		}
	}

	public tk2dButton cachedSoundButton {
		get {
			if (m_SoundButton == null) {
				m_SoundButton = cachedTransform.FindChild ("MenuSprites/CornerStuff/UpperRightTrans/SoundButton").GetComponent<tk2dButton> ();
			}
			return m_SoundButton;
		}
	}

	public tk2dButton cachedShareButton {
		get {
			if (m_ShareButton == null) {
				m_ShareButton = cachedTransform.FindChild ("MenuSprites/CornerStuff/LowerRightTrans/ShareButton").GetComponent<tk2dButton> ();
			}
			return m_ShareButton;
		}
	}

	public tk2dButton cachedLogoButton {
		get {
			if (m_LogoButton == null) {
				m_LogoButton = cachedTransform.FindChild ("MenuSprites/CornerStuff/LowerRightTrans/Logo").GetComponent<tk2dButton> ();
			}
			return m_LogoButton;
		}
	}

	public tk2dButton cachedSettingsButton {
		get {
			if (m_SettingsButton == null) {
				m_SettingsButton = cachedTransform.FindChild ("MenuSprites/CornerStuff/UpperRightTrans/SettingsButton").GetComponent<tk2dButton> ();
			}
			return m_SettingsButton;
		}
	}

	public tk2dButton cachedFreeCoinsButton {
		get {
			if (m_FreeCoinsButton == null) {
				m_FreeCoinsButton = cachedTransform.FindChild ("MenuSprites/CornerStuff/UpperRightTrans/FreeCoinsButton").GetComponent<tk2dButton> ();
			}
			return m_FreeCoinsButton;
		}
	}

	/// <summary>
	/// Shared back button. Each screen rewrites its messageName to the method that closes that
	/// screen, and BackPressed is the default.
	/// </summary>
	public tk2dButton cachedBackButton {
		get {
			if (m_BackButton == null) {
				m_BackButton = cachedTransform.FindChild ("MenuSprites/CornerStuff/UpperLeftTrans/BackButton").GetComponent<tk2dButton> ();
			}
			return m_BackButton;
		}
	}
	
	/// <summary>
	/// Order matters: ToggleMenuButtons uses 8, 10 and 11. Entries 13 to 16 come from
	/// GetComponent&lt;tk2dButton&gt;, so tk2dButton must derive from tk2dGuiElement for this array
	/// to compile.
	/// </summary>
	public tk2dGuiElement[] cachedSprites {
		get {
			if (m_Sprites == null) {
				m_Sprites = new tk2dGuiElement[] {	cachedTransform.FindChild ("MenuSprites/Background").GetComponent<tk2dGuiElement> (),
					cachedTransform.FindChild ("MenuSprites/Background/Bushes").GetComponent<tk2dGuiElement> (),
					cachedTransform.FindChild ("MenuSprites/Background/Clouds").GetComponent<tk2dGuiElement> (),
					cachedTransform.FindChild ("MenuSprites/Background/Landscape").GetComponent<tk2dGuiElement> (),
					cachedTransform.FindChild ("MenuSprites/Background/ScreenOutline").GetComponent<tk2dGuiElement> (),
					cachedTransform.FindChild ("MenuSprites/Background/Moon").GetComponent<tk2dGuiElement> (),
					cachedTransform.FindChild ("MenuSprites/Background/BorderBottom").GetComponent<tk2dGuiElement> (),
					cachedTransform.FindChild ("MenuSprites/Background/BorderTop").GetComponent<tk2dGuiElement> (),
					cachedTransform.FindChild ("MenuSprites/CornerStuff/UpperLeftTrans/MenuTitle").GetComponent<tk2dGuiElement> (),
					cachedTransform.FindChild ("MenuSprites/CornerStuff/UpperRightTrans/SettingsButton").GetComponent<tk2dGuiElement> (),
					cachedTransform.FindChild ("MenuSprites/CornerStuff/MiddleRightTrans/Bull").GetComponent<tk2dGuiElement> (),
					cachedTransform.FindChild ("MenuSprites/CornerStuff/MiddleRightTrans/Bull/RunningMan").GetComponent<tk2dGuiElement> (),
					cachedTransform.FindChild ("MenuSprites/CornerStuff/UpperRightTrans/SoundButton").GetComponent<tk2dGuiElement> (),
					cachedTransform.FindChild ("MenuSprites/MenuButtons/PlayButton").GetComponent<tk2dButton> (),
					cachedTransform.FindChild ("MenuSprites/MenuButtons/HowToPlayButton").GetComponent<tk2dButton> (),
					cachedTransform.FindChild ("MenuSprites/MenuButtons/HighScoreButton").GetComponent<tk2dButton> (),
					cachedTransform.FindChild ("MenuSprites/MenuButtons/MeatLockerButton").GetComponent<tk2dButton> (),
					cachedTransform.FindChild ("MenuSprites/CornerStuff/LowerRightTrans/Logo").GetComponent<tk2dGuiElement> (),
					cachedTransform.FindChild ("MenuSprites/CornerStuff/LowerRightTrans/ShareButton").GetComponent<tk2dGuiElement> (),
					cachedTransform.FindChild ("MenuSprites/CornerStuff/LowerLeftTrans/SocialNetwork/LoginBackground").GetComponent<tk2dGuiElement> (),
					cachedTransform.FindChild ("MenuSprites/CornerStuff/LowerLeftTrans/SocialNetwork/LoginBackground/FacebookButton").GetComponent<tk2dGuiElement> (),
					cachedTransform.FindChild ("MenuSprites/CornerStuff/LowerLeftTrans/SocialNetwork/LoginBackground/TwitterButton").GetComponent<tk2dGuiElement> (),
					cachedTransform.FindChild ("MenuSprites/CornerStuff/LowerLeftTrans/SocialNetwork/LoginBackground/FacebookButton/Status").GetComponent<tk2dGuiElement> (),
					cachedTransform.FindChild ("MenuSprites/CornerStuff/LowerLeftTrans/SocialNetwork/LoginBackground/TwitterButton/Status").GetComponent<tk2dGuiElement> (),
					cachedTransform.FindChild ("MenuSprites/CornerStuff/UpperRightTrans/FreeCoinsButton").GetComponent<tk2dGuiElement> ()
				};
			}
			return m_Sprites;
		}
	}

	/// <summary>
	/// All elements under HowToPlay, including the scroll view's content.
	/// </summary>
	public tk2dGuiElement[] cachedHowToPlaySprites {
		get {
			if (m_HowToPlaySprites == null) {
				m_HowToPlaySprites = cachedTransform.FindChild ("MenuSprites/HowToPlay").GetComponentsInChildren<tk2dGuiElement> ();
			}
			return m_HowToPlaySprites;
		}
	}
	
	public tk2dScrollView cachedHowToPlayScrollView {
		get {
			if (m_HowToPlayScrollView == null) {
				m_HowToPlayScrollView = cachedTransform.FindChild ("MenuSprites/HowToPlay/Fence").GetComponent<tk2dScrollView> ();
			}
			return m_HowToPlayScrollView;
		}
	}

	/// <summary>
	/// 0 LatestScore, 1 its value text, 2 the PB value text, 3 PersonalBest; GetScores writes 1 and
	/// 2.
	/// </summary>
	public tk2dGuiElement[] cachedHighScoresSprites {
		get {
			if (m_HighScoreSprites == null) {
				m_HighScoreSprites = new tk2dGuiElement[] {	cachedTransform.FindChild ("MenuSprites/HighScore/LatestScore").GetComponent<tk2dGuiElement> (),
					cachedTransform.FindChild ("MenuSprites/HighScore/LatestScore/Latest").GetComponent<tk2dGuiElement> (),
					cachedTransform.FindChild ("MenuSprites/HighScore/PersonalBest/PB").GetComponent<tk2dGuiElement> (),
					cachedTransform.FindChild ("MenuSprites/HighScore/PersonalBest").GetComponent<tk2dGuiElement> ()
				};
			}
			return m_HighScoreSprites;
		}
	}

	/// <summary>
	/// Settings labels and sliders; the four setting buttons are separate Button children toggled
	/// on their own.
	/// </summary>
	public tk2dGuiElement[] cachedSettingsSprites {
		get {
			if (m_SettingsSprites == null) {
				m_SettingsSprites = new tk2dGuiElement[]{
					cachedTransform.FindChild ("MenuSprites/Settings/MusicTitle").GetComponent<tk2dGuiElement> (),
					cachedTransform.FindChild ("MenuSprites/Settings/EffectsTitle").GetComponent<tk2dGuiElement> (),
					cachedTransform.FindChild ("MenuSprites/Settings/EffectsVolumeLevel").GetComponent<tk2dGuiElement> (),
					cachedTransform.FindChild ("MenuSprites/Settings/MusicVolumeLevel").GetComponent<tk2dGuiElement> (),
					cachedTransform.FindChild ("MenuSprites/Settings/BloodSetting").GetComponent<tk2dGuiElement> (),
					cachedTransform.FindChild ("MenuSprites/Settings/VibrateSetting").GetComponent<tk2dGuiElement> (),
					cachedTransform.FindChild ("MenuSprites/Settings/Replay Video").GetComponent<tk2dGuiElement> (),
					cachedTransform.FindChild ("MenuSprites/Settings/Controls").GetComponent<tk2dGuiElement> ()
				};
			}
			return m_SettingsSprites;
		}
	}

	/// <summary>
	/// 0 to 6 are the panel, the task rows and the title; 7 to 11 are the outcome sprites for
	/// Tweet, Facebook, first item, how-to-play and high scores.
	/// </summary>
	public tk2dGuiElement[] cachedFreeCoinsSprites {
		get {
			if (m_FreeCoinsSprites == null) {
				m_FreeCoinsSprites = new tk2dGuiElement[] {	cachedTransform.FindChild ("MenuSprites/FreeCoins/BackgroundFreeCoins").GetComponent<tk2dGuiElement> (),
					cachedTransform.FindChild ("MenuSprites/FreeCoins/BackgroundFreeCoins/Tweet").GetComponent<tk2dGuiElement> (),
					cachedTransform.FindChild ("MenuSprites/FreeCoins/BackgroundFreeCoins/Facebook").GetComponent<tk2dGuiElement> (),
					cachedTransform.FindChild ("MenuSprites/FreeCoins/BackgroundFreeCoins/BuyFirstItem").GetComponent<tk2dGuiElement> (),
					cachedTransform.FindChild ("MenuSprites/FreeCoins/BackgroundFreeCoins/HowToPlay").GetComponent<tk2dGuiElement> (),
					cachedTransform.FindChild ("MenuSprites/FreeCoins/BackgroundFreeCoins/HighScores").GetComponent<tk2dGuiElement> (),
					cachedTransform.FindChild ("MenuSprites/FreeCoins/BackgroundFreeCoins/Title").GetComponent<tk2dGuiElement> (),
					cachedTransform.FindChild ("MenuSprites/FreeCoins/BackgroundFreeCoins/Tweet/Outcome").GetComponent<tk2dGuiElement> (),
					cachedTransform.FindChild ("MenuSprites/FreeCoins/BackgroundFreeCoins/Facebook/Outcome").GetComponent<tk2dGuiElement> (),
					cachedTransform.FindChild ("MenuSprites/FreeCoins/BackgroundFreeCoins/BuyFirstItem/Outcome").GetComponent<tk2dGuiElement> (),
					cachedTransform.FindChild ("MenuSprites/FreeCoins/BackgroundFreeCoins/HowToPlay/Outcome").GetComponent<tk2dGuiElement> (),
					cachedTransform.FindChild ("MenuSprites/FreeCoins/BackgroundFreeCoins/HighScores/Outcome").GetComponent<tk2dGuiElement> ()
				};
			}
			return m_FreeCoinsSprites;
		}
	}

	/// <summary>
	/// Button child of the BloodSetting node; the label text is on the node itself, as
	/// cachedBloodText.
	/// </summary>
	public tk2dButton cachedBloodButton {
		get {
			if (m_BloodButton == null) {
				m_BloodButton = cachedTransform.FindChild ("MenuSprites/Settings/BloodSetting/Button").GetComponent<tk2dButton> ();
			}
			return m_BloodButton;
		}
	}
	
	public tk2dButton cachedVibrateButton {
		get {
			if (m_VibrateButton == null) {
				m_VibrateButton = cachedTransform.FindChild ("MenuSprites/Settings/VibrateSetting/Button").GetComponent<tk2dButton> ();
			}
			return m_VibrateButton;
		}
	}
	
	public tk2dButton cachedReplayButton {
		get {
			if (m_ReplayButton == null) {
				m_ReplayButton = cachedTransform.FindChild ("MenuSprites/Settings/Replay Video/Button").GetComponent<tk2dButton> ();
			}
			return m_ReplayButton;
		}
	}

	public tk2dButton cachedControlsButton {
		get {
			if (m_ControlsButton == null) {
				m_ControlsButton = cachedTransform.FindChild ("MenuSprites/Settings/Controls/Button").GetComponent<tk2dButton> ();
			}
			return m_ControlsButton;
		}
	}

	/// <summary>
	/// The label text meshes live on the setting nodes, which are the parents of the matching
	/// buttons.
	/// </summary>
	public tk2dTextMesh cachedControlsText {
		get {
			if (m_ControlsText == null) {
				m_ControlsText = cachedTransform.FindChild ("MenuSprites/Settings/Controls").GetComponent<tk2dTextMesh> ();
			}
			return m_ControlsText;
		}
	}

	public tk2dTextMesh cachedBloodText {
		get {
			if (m_BloodText == null) {
				m_BloodText = cachedTransform.FindChild ("MenuSprites/Settings/BloodSetting").GetComponent<tk2dTextMesh> ();
			}
			return m_BloodText;
		}
	}
	
	public tk2dTextMesh cachedVibrateText {
		get {
			if (m_VibrateText == null) {
				m_VibrateText = cachedTransform.FindChild ("MenuSprites/Settings/VibrateSetting").GetComponent<tk2dTextMesh> ();
			}
			return m_VibrateText;
		}
	}
	
	/// <summary>
	/// 0 is the locker text faded by the long animations; 1 and 2 are the enter and achievements
	/// buttons.
	/// </summary>
	public tk2dGuiElement[] cachedMeatLockerSprites {
		get {
			if (m_MeatLockerSprites == null) {
				m_MeatLockerSprites = new tk2dGuiElement[] {	cachedTransform.FindChild ("MenuSprites/MeatLocker/Text").GetComponent<tk2dGuiElement> (),
					cachedTransform.FindChild ("MenuSprites/MeatLocker/EnterMeatLockerButton").GetComponent<tk2dGuiElement> (),
					cachedTransform.FindChild ("MenuSprites/MeatLocker/AchievementsButton").GetComponent<tk2dGuiElement> ()
				};
			}
			return m_MeatLockerSprites;
		}
	}

	/// <summary>
	/// Share screen buttons and text; the buttons are disabled while a post result is shown.
	/// </summary>
	public tk2dGuiElement[] cachedShareSprites {
		get {
			if (m_ShareSprites == null) {
				m_ShareSprites = new tk2dGuiElement[] {	cachedTransform.FindChild ("MenuSprites/Share/FacebookButton").GetComponent<tk2dGuiElement> (),
														cachedTransform.FindChild ("MenuSprites/Share/TwitterButton").GetComponent<tk2dGuiElement> (),
														cachedTransform.FindChild ("MenuSprites/Share/Text").GetComponent<tk2dGuiElement> ()
				};
			}
			return m_ShareSprites;
		}
	}

	/// <summary>
	/// Order used by the long animations: 0 and 1 the bottom and top metal plates, 2 to 6 hooks 1
	/// to 5, 7 the runner, 8 the skewered sprite, and 9 to 14 hooks 6 to 11.
	/// </summary>
	public tk2dGuiElement[] cachedMeatLockerEnteredSprites {
		get {
			if (m_MeatLockerEntered == null) {
				m_MeatLockerEntered = new tk2dGuiElement[] {	cachedTransform.FindChild ("MenuSprites/MeatLockerEntered/MetalBottom").GetComponent<tk2dGuiElement> (),
																cachedTransform.FindChild ("MenuSprites/MeatLockerEntered/MetalTop").GetComponent<tk2dGuiElement> (),
																cachedTransform.FindChild ("MenuSprites/MeatLockerEntered/Hooks/Hook 1").GetComponent<tk2dGuiElement> (),
																cachedTransform.FindChild ("MenuSprites/MeatLockerEntered/Hooks/Hook 2").GetComponent<tk2dGuiElement> (),
																cachedTransform.FindChild ("MenuSprites/MeatLockerEntered/Hooks/Hook 3").GetComponent<tk2dGuiElement> (),
																cachedTransform.FindChild ("MenuSprites/MeatLockerEntered/Hooks/Hook 4").GetComponent<tk2dGuiElement> (),
																cachedTransform.FindChild ("MenuSprites/MeatLockerEntered/Hooks/Hook 5").GetComponent<tk2dGuiElement> (),
																cachedTransform.FindChild ("MenuSprites/CornerStuff/MiddleRightTrans/RunningMan").GetComponent<tk2dGuiElement> (),
																cachedTransform.FindChild ("MenuSprites/CornerStuff/MiddleRightTrans/Skewered").GetComponent<tk2dGuiElement> (),
																cachedTransform.FindChild ("MenuSprites/MeatLockerEntered/Hooks/Hook 6").GetComponent<tk2dGuiElement> (),
																cachedTransform.FindChild ("MenuSprites/MeatLockerEntered/Hooks/Hook 7").GetComponent<tk2dGuiElement> (),
																cachedTransform.FindChild ("MenuSprites/MeatLockerEntered/Hooks/Hook 8").GetComponent<tk2dGuiElement> (),
																cachedTransform.FindChild ("MenuSprites/MeatLockerEntered/Hooks/Hook 9").GetComponent<tk2dGuiElement> (),
																cachedTransform.FindChild ("MenuSprites/MeatLockerEntered/Hooks/Hook 10").GetComponent<tk2dGuiElement> (),
																cachedTransform.FindChild ("MenuSprites/MeatLockerEntered/Hooks/Hook 11").GetComponent<tk2dGuiElement> (),
				};
			}
			return m_MeatLockerEntered;
		}
	}

	/// <summary>
	/// Sprites given an x scale of 1.125 by RepositionCornerTrans.
	/// </summary>
	public tk2dSprite[] cachedExpandingSprites {
		get {
			if (m_ExpandingSprites == null) {
				m_ExpandingSprites = new tk2dSprite[] {	cachedMenuSpritesTransform.FindChild ("GeneralMenuOption/Fence").GetComponent<tk2dSprite> (),
					cachedMenuSpritesTransform.FindChild ("MeatLockerEntered/MetalBottom").GetComponent<tk2dSprite> (),
					cachedMenuSpritesTransform.FindChild ("MeatLockerEntered/MetalTop").GetComponent<tk2dSprite> ()
				};
			}
			return m_ExpandingSprites;
		}
	}

	/// <summary>
	/// 0 the bull ring, 1 its title sprite, 2 the fence, 3 the bull head, 4 the large running man;
	/// the open and close animations move these by index.
	/// </summary>
	public tk2dGuiElement[] cachedGeneralMenuOptionSprites {
		get {
			if (m_GeneralMenuOptions == null) {
				m_GeneralMenuOptions = new tk2dGuiElement[] {	cachedTransform.FindChild ("MenuSprites/GeneralMenuOption/BullRing").GetComponent<tk2dGuiElement> (),
					cachedTransform.FindChild ("MenuSprites/GeneralMenuOption/BullRing/Title").GetComponent<tk2dGuiElement> (),
					cachedTransform.FindChild ("MenuSprites/GeneralMenuOption/Fence").GetComponent<tk2dGuiElement> (),
					cachedTransform.FindChild ("MenuSprites/CornerStuff/LowerRightTrans/BullHead").GetComponent<tk2dGuiElement> (),
					cachedTransform.FindChild ("MenuSprites/CornerStuff/LowerRightTrans/Large-Running-Man").GetComponent<tk2dGuiElement> ()
				};
			}
			return m_GeneralMenuOptions;
		}
	}

	public CloudTiler cachedTiledMist {
		get {
			if (m_TiledMist == null) {
				m_TiledMist = cachedMenuSpritesTransform.FindChild ("MeatLockerEntered/MetalBottom").GetComponent<CloudTiler> ();
			}
			return m_TiledMist;
		}
	}

	//Variables
	private string _userId = string.Empty;
	/// <summary>
	/// Gates ItemPressed; cleared while a dialog or the coin packs cover the shop.
	/// </summary>
	private bool canPressItem = true;
	/// <summary>
	/// Gates CoinPackPressed; cleared when a pack is pressed and set again by HideFeedback or when
	/// the packs open.
	/// </summary>
	private bool canPressCoins = true;
	/// <summary>
	/// Buttons disabled by ButtonDown, waiting for ButtonUp.
	/// </summary>
	public List<tk2dButton> activeButtons = new List<tk2dButton> ();
	
	#endregion
	#region SceneVariables
	/// <summary>
	/// Read by coJump at the start of each jump; set by ToggleMenuButtons.
	/// </summary>
	public bool canJump;
	/// <summary>
	/// Horizontal offset for the side anchors, taken from ScreenEdge in AppearAndEnable.
	/// </summary>
	public float xPos;
	/// <summary>
	/// Vertical offset for the upper and lower anchors; not assigned in this class.
	/// </summary>
	public float yPos;
	/// <summary>
	/// Title sprite name picked by MenuButtonPressed.
	/// </summary>
	public string str;
	/// <summary>
	/// Keeps coFlashSprite pulsing; set when how-to-play opens and cleared by BackPressed.
	/// </summary>
	public bool canFlash;
	/// <summary>
	/// True from RemoveAds until HideFeedbackRemoveAds; tells the billing callbacks that an
	/// ad-removal purchase is pending.
	/// </summary>
	public bool removeAds = false;
	/// <summary>
	/// Picks coFadeIn or coComeFromLeft in AppearAndEnable; any other value starts no appear
	/// animation.
	/// </summary>
	public AppearAnimationType menuSpritesAnimationType;
	public Camera mainMenuCamera;
	#endregion
	/// <summary>
	/// Collection of the open option screen, shared by MenuButtonPressed, BackPressed and
	/// ToggleGenericSpritesCollection.
	/// </summary>
	private tk2dGuiElement[] currentSprites;
	/// <summary>
	/// Pack size chosen in CoinPackPressed; credited and reported by the billing callbacks.
	/// </summary>
	int currentAmount;
	/// <summary>
	/// Price of the pending shop item, 0 for the free first item.
	/// </summary>
	int currentCoins;
	/// <summary>
	/// Item type awaiting ConfirmBuy or CancelBuy.
	/// </summary>
	ItemType currentItem;
	#region StoredComponents
	UnityEngine.Transform m_MenuSpritesTransform;
	FourVertexGradient m_Fade;
	tk2dButton m_PlayButton;
	tk2dButton m_HowToPlayButton;
	tk2dGuiElement[] m_HowToPlaySprites;
	tk2dScrollView m_HowToPlayScrollView;
	tk2dButton m_HighScoreButton;
	tk2dGuiElement[] m_HighScoreSprites;
	tk2dButton m_SettingsButton;
	tk2dGuiElement[] m_SettingsSprites;
	tk2dButton m_FreeCoinsButton;
	tk2dGuiElement[] m_FreeCoinsSprites;
	tk2dButton m_BloodButton;
	tk2dButton m_VibrateButton;
	tk2dButton m_ReplayButton;
	tk2dButton m_ControlsButton;
	tk2dTextMesh m_ControlsText;
	tk2dTextMesh m_BloodText;
	tk2dTextMesh m_VibrateText;
	tk2dButton m_MeatLockerButton;
	tk2dGuiElement[] m_MeatLockerSprites;
	tk2dGuiElement[] m_MeatLockerEntered;
	tk2dGuiElement[] m_GeneralMenuOptions;
	tk2dGuiElement[] m_ShareSprites;
	HoverAnim[] m_HoverAnimSprites;
	Rotate[] m_RotatingSprites;
	Move[] m_MovingSprites;
	tk2dButton m_SoundButton;
	tk2dButton m_LogoButton;
	tk2dButton m_ShareButton;
	tk2dButton m_BackButton;
	tk2dGuiElement[] m_Sprites;
	CloudTiler m_TiledMist;
	UnityEngine.Transform m_LowerLeftTrans;
	UnityEngine.Transform m_LowerRightTrans;
	UnityEngine.Transform m_MiddleLeftTrans;
	UnityEngine.Transform m_MiddleRightTrans;
	UnityEngine.Transform m_UpperLeftTrans;
	UnityEngine.Transform m_UpperRightTrans;
	tk2dSprite[] m_ExpandingSprites;
	Camera m_SecondaryCamera;
	tk2dSprite m_RunningMan;
	tk2dGuiElement[] m_SocialNetworkAssets;
	tk2dGuiElement[] m_RemoveAdsAssets;
	tk2dGuiElement[] m_IAPAssets;
	tk2dGuiElement[] m_AchievementsAssets;
	tk2dGuiElement[] m_StatsAssets;
	tk2dButton m_StatsButton;
	tk2dScrollView m_IAPAssetScroll;
	tk2dGuiElement[] m_IAPCoinsAssets;
	tk2dScrollView m_IAPCoinAssetScroll;
	tk2dGuiElement[] m_BuyMoreCoinsAssets;
	FourVertexGradient m_IAPFade;
	tk2dGuiElement[] m_PuchaseFeedbackAssets;
	tk2dGuiElement[] m_ShopDialogAssets;
	tk2dTextMesh m_TotalCoins;
	Tiler m_HooksTiler;
	tk2dSprite[] m_MeatLockerArrows;
	FourVertexGradient m_AchFade;
	tk2dGuiElement[] m_SocialFeedback;
	tk2dButton m_FacebookButton;
	tk2dButton m_TwitterButton;
	tk2dButton m_AchButton;
	tk2dButton m_EnterLockerButton;
	tk2dSprite m_HowToPlayArrow;
	#endregion
	/// <summary>
	/// Twitter name from the last login; CheckLogInStatus falls back to the saved name while this
	/// is null.
	/// </summary>
	string twitterAndroidUsername;
	/// <summary>
	/// Collection disabled by ShowFeedbackGeneric and restored by HideMessageGeneric.
	/// </summary>
	tk2dGuiElement[] currentHiddenSprites;
}
