/*
 * Runs a loading screen: coAnimIn shows a random tip and bounces a background sprite into view,
 * then AnimOut starts the game or menu load coroutine. Each load coroutine additively loads its
 * scene, lets the sprite fall away with speed that grows every frame, plays the music clip,
 * destroys child sprites and finally destroys this object. The cached properties look up the
 * transform, tip text, background sprite and camera on first use and keep them in fields. coAnimIn
 * tags the camera MainCamera, and the game path later untags and destroys it.
 */
using UnityEngine;
using System.Collections;

public class LoadingScene : MonoBehaviour
{
	Transform m_Transform;
	Camera m_Camera;

	public bool animToMenus;

	public AudioClip clip;

	tk2dSprite m_Sprite;
	tk2dTextMesh m_Tip;

	string[] m_Tips;

	/// <summary>
	/// Built on first read, then the same array is returned every time.
	/// </summary>
	public string[] cachedTips
	{
		get
		{
			if(m_Tips == null)
			{
				m_Tips = new string[]
				{
					"You can buy more coins from the Meat Locker Section!",
					"You can get cool items and upgrades from the Meat Locker Section!",
					"you can get extra coins by pressing the coins total in the main menu and Meat locker!",
					"to make your bull rage last longer get the Rage 60 item from the meat locker!",
					"You can give yourself a boost of points by getting the Full on Item!",
					"to be able to double your points you can get the double up item!",
					"Get a Revive pack from the meat locker to be able to continue your run!",
					"if your stuck on an objective you can simply skip it from the meat locker!",
					"By achieving all the objectives your score multiplier increases!",
				};
			}

			return m_Tips;
		}
	}

	public string GetTip()
	{
		// Integer Random.Range excludes its upper bound, so with nine tips the index is 0 to 8.
		return cachedTips[Random.Range(0, cachedTips.Length)];
	}

	public IEnumerator coAnimIn()
	{
		cachedTipText.text = GetTip();
		// Sizes the mesh's character limit to the chosen tip plus one before committing.
		cachedTipText.maxChars = cachedTipText.text.Length + 1;
		cachedTipText.Commit();

		// Starts 1400 above rest, and the loop below brings y down to 0.
		cachedSprite.cachedTransform.localPosition = new Vector3(0f, 1400f, -1400f);
		cachedTransform.GetComponentInChildren<tk2dSprite>().cachedRenderer.enabled = true;
		cachedCamera.enabled = true;

		float t = 0f;
		float duration = 1f;

		while(t < duration)
		{
			t += Time.deltaTime;
			// Clamping makes the last frame use a ratio of exactly 1, so y ends at 0.
			if(t > duration)
			{
				t = duration;
			}

			// Bounce-out ease moves y down from its start at 1400 at t = 0 to 0 at t = duration; x
			// and z are kept.
			cachedSprite.cachedTransform.localPosition = new Vector3(cachedSprite.cachedTransform.localPosition.x, tk2dEasing.Ease(EasingDirection.Out, EasingType.Bounce, 1400f, 0f, t / duration), cachedSprite.cachedTransform.localPosition.z);
			yield return 0;
		}

		Ads.Current.ShowAd();
		cachedCamera.tag = "MainCamera";
	}

	public void AnimOut(bool animToMenus, bool tutorial)
	{
		// The parameter, not the public field of the same name, picks the path.
		if(animToMenus)
		{
			StartCoroutine(coLoadMenu());
		}
		else
		{
			StartCoroutine(coLoadGame(tutorial));
		}
	}

	IEnumerator coLoadGame(bool tutorial)
	{
		cachedSprite.cachedTransform.localPosition = new Vector3(0f, 0f, -1400f);

		yield return Resources.UnloadUnusedAssets();

		// Set on every game load, tutorial or not.
		PlayerPrefs.SetInt("Tutorial", 1);

		if(tutorial)
		{
			yield return Application.LoadLevelAdditiveAsync("TutorialScene");
		}
		else
		{
			yield return Application.LoadLevelAdditiveAsync("GameScene");
		}

		// Both scenes must contain an object named GameScene with a GameMaster, or this throws.
		GameMaster gameMaster = GameObject.Find("GameScene").GetComponent<GameMaster>();

		if(!tutorial)
		{
			gameMaster.cachedUICam.enabled = gameMaster.cachedOrthoCam.enabled = true;
		}

		// Moves the sprite, the tip and the tip's two parents to layer 10 and brings the sprite
		// forward to z -900.
		cachedSprite.gameObject.layer = 10;
		cachedSprite.cachedTransform.localPosition = new Vector3(0f, 0f, -900f);

		cachedTipText.gameObject.layer = 10;
		cachedTipText.cachedTransform.parent.gameObject.layer = 10;
		cachedTipText.cachedTransform.parent.parent.gameObject.layer = 10;

		yield return new WaitForSeconds(2f);

		if(SoundManager.Current)
		{
			SoundManager.Current.PlayMusic(this.clip, 0.1f);
		}

		float fallSpeed = 50f;
		float fallVel = 100f;

		// Speed rises 100 per frame and y drops speed times deltaTime; at 60 fps the first frame
		// has speed 150 and moves 2.5 units, and the loop ends once y is below -2000.
		while(cachedSprite.cachedTransform.localPosition.y > -2000f)
		{
			fallSpeed += fallVel;
			cachedSprite.cachedTransform.localPosition -= new Vector3(0, fallSpeed / (1f / Time.deltaTime), 0);
			yield return 0;
		}

		cachedCamera.enabled = false;
		// Untagged before destruction so the tag no longer points at a dying camera.
		cachedCamera.tag = "Untagged";
		Destroy(cachedCamera.gameObject);

		yield return new WaitForSeconds(0.5f);

		gameMaster.AppearAndEnable();

		tk2dSprite[] children = cachedSprite.cachedTransform.GetComponentsInChildren<tk2dSprite>();
		// Includes the background sprite itself, because GetComponentsInChildren also returns the
		// object's own component.
		for(int i = children.Length - 1; i >= 0; i--)
		{
			Destroy(children[i].gameObject);
		}

		yield return Resources.UnloadUnusedAssets();

		Destroy(gameObject);
	}

	public IEnumerator coLoadMenuFromSkillz(int score)
	{
		Debug.Log("Loading Main Menu");
		// Not awaited here, unlike the unload in coLoadGame.
		Resources.UnloadUnusedAssets();

		Debug.Log("Resources Done");
		yield return Application.LoadLevelAdditiveAsync("MainMenu");

		Debug.Log("MainMenu Loading Done");

		MainMenu mainMenu = GameObject.Find("MainMenu").GetComponent<MainMenu>();
		Debug.Log("Found Main Menu");

		mainMenu.AppearAndEnable();

		float fallSpeed = 50f;
		float fallVel = 100f;

		// Stops at -1152, a shorter fall than the game path's -2000.
		while(cachedSprite.cachedTransform.localPosition.y > -1152f)
		{
			fallSpeed += fallVel;
			cachedSprite.cachedTransform.localPosition -= new Vector3(0, fallSpeed / (1f / Time.deltaTime), 0);
			yield return 0;
		}

		if(SoundManager.Current)
		{
			SoundManager.Current.PlayMusic(this.clip, 0.1f);
		}

		// Searches under this whole object, not just the background sprite.
		tk2dSprite[] children = cachedTransform.GetComponentsInChildren<tk2dSprite>();
		for(int i = children.Length - 1; i >= 0; i--)
		{
			Destroy(children[i].gameObject);
		}

		Debug.Log("Found Main Menu");
		// The only step that differs from coLoadMenu besides logging.
		mainMenu.ToggleMenuButtons(false);

		yield return Resources.UnloadUnusedAssets();

		Destroy(gameObject);
	}

	public IEnumerator coLoadMenu()
	{
		Debug.Log("Loading Main Menu");
		Resources.UnloadUnusedAssets();

		Debug.Log("Resources Done");
		yield return Application.LoadLevelAdditiveAsync("MainMenu");

		Debug.Log("MainMenu Loading Done");

		MainMenu mainMenu = GameObject.Find("MainMenu").GetComponent<MainMenu>();
		mainMenu.AppearAndEnable();

		float fallSpeed = 50f;
		float fallVel = 100f;

		while(cachedSprite.cachedTransform.localPosition.y > -1152f)
		{
			fallSpeed += fallVel;
			cachedSprite.cachedTransform.localPosition -= new Vector3(0, fallSpeed / (1f / Time.deltaTime), 0);
			yield return 0;
		}

		if(SoundManager.Current)
		{
			SoundManager.Current.PlayMusic(this.clip, 0.1f);
		}

		tk2dSprite[] children = cachedTransform.GetComponentsInChildren<tk2dSprite>();
		for(int i = children.Length - 1; i >= 0; i--)
		{
			Destroy(children[i].gameObject);
		}

		yield return Resources.UnloadUnusedAssets();

		Destroy(gameObject);
	}

	public Transform cachedTransform
	{
		get
		{
			if(m_Transform == null)
			{
				// Each cached property looks up its object once and reuses the stored value
				// afterward.
				m_Transform = GetComponent<Transform>();
			}

			return m_Transform;
		}
	}

	public tk2dTextMesh cachedTipText
	{
		get
		{
			if(m_Tip == null)
			{
				// If any child on this path is absent, FindChild returns null and the GetComponent
				// call throws.
				m_Tip = cachedTransform.FindChild("Background/TipBackground/DYK/Tip").GetComponent<tk2dTextMesh>();
			}

			return m_Tip;
		}
	}

	public tk2dSprite cachedSprite
	{
		get
		{
			if(m_Sprite == null)
			{
				m_Sprite = cachedTransform.FindChild("Background").GetComponent<tk2dSprite>();
			}

			return m_Sprite;
		}
	}

	public Camera cachedCamera
	{
		get
		{
			if(m_Camera == null)
			{
				// Found by object name, not by tag; once the camera is destroyed, Unity's null
				// check makes the next read search again.
				m_Camera = GameObject.Find("Main Camera").GetComponent<Camera>();
			}

			return m_Camera;
		}
	}
}
