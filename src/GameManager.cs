using UnityEngine;

/// <summary>
/// The settings, lifetime stats, objectives, item counts and one-off flags, kept in PlayerPrefs under
/// keys spelled like the fields and saved at every change; achievements; and the Android back key,
/// routed by backID to the back action of the screen that set it.
/// </summary>
public class GameManager : MonoBehaviour
{
	#region Singleton
	public static GameManager Current;
	#endregion

	#region Public Variables
	// Settings, written by the menus under "Blood", "vibrate" and "Controls" (1 Tilt, 2 Swipe).
	public bool isBloodOn;
	public bool vibrate = true;
	public ControlsType controlType = ControlsType.Tilt;

	// The screen that is showing, for the back key; 0 does nothing.
	public int backID;

	// Lifetime stats.
	public int HUMANS_HIT;
	public int WEAPONS_AVOIDED;
	public int FOOD_COLLECTED;
	public int holeAvoided;
	public int normalHuman;
	public int fatHuman;
	public int smallHuman;
	public int truckerHuman;
	public int africanHuman;
	public int gameScore;

	// Objectives: each needs 20 x OBJECTIVE_NUMBER humans, weapons and food, and makes the
	// multiplier 2 x OBJECTIVE_NUMBER.
	public int OBJECTIVE_NUMBER = 1;
	public int MULTIPLIER = 1;

	// Items bought in the shop.
	public int LIVES;
	public int RAGESECONDS_15;
	public int RAGESECONDS_30;
	public int RAGESECONDS_60;
	public int DOUBLEUP;
	public int FULLON;
	public int STEAKANDCHIPS;
	public int PLAYDRESSUP;
	public int VILE;

	// One-off free-coin tasks.
	public bool TWEETED;
	public bool POSTEDONFB;
	public bool FOLLOWED;
	public bool LIKE;
	public bool WATCHTRAILERONE;
	public bool WATCHTRAILERTWO;
	public bool BOUGHTFIRSTITEM;
	public bool HOWTOPLAY;
	public bool HIGHSCORE;
	#endregion

	#region Private Variables
	private const int OBJECTIVE_STEP = 20;
	#endregion

	#region Mono
	void Awake()
	{
		Current = this;
		DontDestroyOnLoad(gameObject);
		Load();
	}

	void Update()
	{
		if (Input.GetKeyUp(KeyCode.Escape))
		{
			BackPressed();
		}
	}
	#endregion

	#region Persistence
	void Load()
	{
		isBloodOn = PlayerPrefs.GetInt("Blood", 0) == 1;
		vibrate = PlayerPrefs.GetInt("vibrate", 1) == 1;
		controlType = PlayerPrefs.GetInt("Controls", 1) == 2 ? ControlsType.Swipe : ControlsType.Tilt;

		HUMANS_HIT = PlayerPrefs.GetInt("HUMANS_HIT");
		WEAPONS_AVOIDED = PlayerPrefs.GetInt("WEAPONS_AVOIDED");
		FOOD_COLLECTED = PlayerPrefs.GetInt("FOOD_COLLECTED");
		holeAvoided = PlayerPrefs.GetInt("HoleAvoided");
		normalHuman = PlayerPrefs.GetInt(HumanType.Normal.ToString());
		fatHuman = PlayerPrefs.GetInt(HumanType.Fat.ToString());
		smallHuman = PlayerPrefs.GetInt(HumanType.Small.ToString());
		truckerHuman = PlayerPrefs.GetInt(HumanType.Trucker.ToString());
		africanHuman = PlayerPrefs.GetInt(HumanType.African.ToString());
		gameScore = PlayerPrefs.GetInt("gameScore");

		OBJECTIVE_NUMBER = PlayerPrefs.GetInt("OBJECTIVE_NUMBER", 1);
		MULTIPLIER = PlayerPrefs.GetInt("MULTIPLIER", 1);

		LIVES = PlayerPrefs.GetInt("LIVES");
		RAGESECONDS_15 = PlayerPrefs.GetInt("RAGESECONDS_15");
		RAGESECONDS_30 = PlayerPrefs.GetInt("RAGESECONDS_30");
		RAGESECONDS_60 = PlayerPrefs.GetInt("RAGESECONDS_60");
		DOUBLEUP = PlayerPrefs.GetInt("DOUBLEUP");
		FULLON = PlayerPrefs.GetInt("FULLON");
		STEAKANDCHIPS = PlayerPrefs.GetInt("STEAKANDCHIPS");
		PLAYDRESSUP = PlayerPrefs.GetInt("PLAYDRESSUP");
		VILE = PlayerPrefs.GetInt("VILE");

		TWEETED = PlayerPrefs.GetInt("TWEETED") == 1;
		POSTEDONFB = PlayerPrefs.GetInt("POSTEDONFB") == 1;
		FOLLOWED = PlayerPrefs.GetInt("FOLLOWED") == 1;
		LIKE = PlayerPrefs.GetInt("LIKE") == 1;
		WATCHTRAILERONE = PlayerPrefs.GetInt("WATCHTRAILERONE") == 1;
		WATCHTRAILERTWO = PlayerPrefs.GetInt("WATCHTRAILERTWO") == 1;
		BOUGHTFIRSTITEM = PlayerPrefs.GetInt("BOUGHTFIRSTITEM") == 1;
		HOWTOPLAY = PlayerPrefs.GetInt("HOWTOPLAY") == 1;
		HIGHSCORE = PlayerPrefs.GetInt("HIGHSCORE") == 1;
	}

	void SaveItems()
	{
		PlayerPrefs.SetInt("LIVES", LIVES);
		PlayerPrefs.SetInt("RAGESECONDS_15", RAGESECONDS_15);
		PlayerPrefs.SetInt("RAGESECONDS_30", RAGESECONDS_30);
		PlayerPrefs.SetInt("RAGESECONDS_60", RAGESECONDS_60);
		PlayerPrefs.SetInt("DOUBLEUP", DOUBLEUP);
		PlayerPrefs.SetInt("FULLON", FULLON);
		PlayerPrefs.SetInt("STEAKANDCHIPS", STEAKANDCHIPS);
		PlayerPrefs.SetInt("PLAYDRESSUP", PLAYDRESSUP);
		PlayerPrefs.SetInt("VILE", VILE);
		PlayerPrefs.Save();
	}
	#endregion

	#region Stats and objectives
	/// <summary>
	/// Stores value under key; the callers read the key straight back.
	/// </summary>
	public void IncreaseStat(string key, int value)
	{
		PlayerPrefs.SetInt(key, value);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// total is the lifetime count of type. Once humans, weapons and food all reach
	/// 20 x OBJECTIVE_NUMBER, the objective is complete.
	/// </summary>
	public void CheckAchievements(AchievementType type, int total)
	{
		int goal = OBJECTIVE_STEP * OBJECTIVE_NUMBER;
		int humans = type == AchievementType.Human ? total : HUMANS_HIT;
		int weapons = type == AchievementType.Weapon ? total : WEAPONS_AVOIDED;
		int food = type == AchievementType.Food ? total : FOOD_COLLECTED;

		if (humans >= goal && weapons >= goal && food >= goal)
		{
			CompleteObjective();
		}
	}

	/// <summary>
	/// The multiplier becomes 2 x OBJECTIVE_NUMBER and the next objective begins.
	/// </summary>
	void CompleteObjective()
	{
		MULTIPLIER = 2 * OBJECTIVE_NUMBER;
		OBJECTIVE_NUMBER++;
		PlayerPrefs.SetInt("MULTIPLIER", MULTIPLIER);
		PlayerPrefs.SetInt("OBJECTIVE_NUMBER", OBJECTIVE_NUMBER);
		PlayerPrefs.Save();
		Debug.Log("Objective " + (OBJECTIVE_NUMBER - 1) + " complete: score multiplier X" + MULTIPLIER);
	}

	public void GameCenterAchievement(string id)
	{
		Social.ReportProgress(id, 100.0, success => Debug.Log("Achievement " + id + (success ? " reported" : " not reported")));
	}
	#endregion

	#region Items
	/// <summary>
	/// Adds what was bought: a Revive pack its lives, the others one use.
	/// </summary>
	public void ApplyItem(ItemType item)
	{
		if (item == ItemType.SkipCurrentObjective)
		{
			CompleteObjective();
		}
		ChangeItem(item, 1);
	}

	/// <summary>
	/// Takes one use away: a Revive pack its lives, the others one.
	/// </summary>
	public void UseItem(ItemType item)
	{
		ChangeItem(item, -1);
	}

	/// <summary>
	/// Changes the count of item by times its size (a Revive pack's lives, else 1), never below 0,
	/// and saves the counts.
	/// </summary>
	void ChangeItem(ItemType item, int times)
	{
		switch (item)
		{
			case ItemType.Revive3x: LIVES = Mathf.Max(0, LIVES + 3 * times); break;
			case ItemType.Revive5x: LIVES = Mathf.Max(0, LIVES + 5 * times); break;
			case ItemType.Revive10x: LIVES = Mathf.Max(0, LIVES + 10 * times); break;
			case ItemType.Revive20x: LIVES = Mathf.Max(0, LIVES + 20 * times); break;
			case ItemType.Rage15: RAGESECONDS_15 = Mathf.Max(0, RAGESECONDS_15 + times); break;
			case ItemType.Rage30: RAGESECONDS_30 = Mathf.Max(0, RAGESECONDS_30 + times); break;
			case ItemType.Rage60: RAGESECONDS_60 = Mathf.Max(0, RAGESECONDS_60 + times); break;
			case ItemType.SteakAndChips: STEAKANDCHIPS = Mathf.Max(0, STEAKANDCHIPS + times); break;
			case ItemType.DoubleUp: DOUBLEUP = Mathf.Max(0, DOUBLEUP + times); break;
			case ItemType.DressUp: PLAYDRESSUP = Mathf.Max(0, PLAYDRESSUP + times); break;
			case ItemType.FullOn: FULLON = Mathf.Max(0, FULLON + times); break;
			case ItemType.Vile: VILE = Mathf.Max(0, VILE + times); break;
		}
		SaveItems();
	}

	/// <summary>
	/// Sets and saves the flag. The code names no coin amount for these, so none is credited.
	/// </summary>
	public void UseOneOffItem(OneOffItemType item)
	{
		switch (item)
		{
			case OneOffItemType.TWEETED: TWEETED = true; break;
			case OneOffItemType.POSTEDONFB: POSTEDONFB = true; break;
			case OneOffItemType.FOLLOWED: FOLLOWED = true; break;
			case OneOffItemType.LIKE: LIKE = true; break;
			case OneOffItemType.WATCHTRAILERONE: WATCHTRAILERONE = true; break;
			case OneOffItemType.WATCHTRAILERTWO: WATCHTRAILERTWO = true; break;
			case OneOffItemType.BOUGHTFIRSTITEM: BOUGHTFIRSTITEM = true; break;
			case OneOffItemType.HOWTOPLAY: HOWTOPLAY = true; break;
			case OneOffItemType.HIGHSCORE: HIGHSCORE = true; break;
		}
		PlayerPrefs.SetInt(item.ToString(), 1);
		PlayerPrefs.Save();
	}
	#endregion

	#region Back key
	/// <summary>
	/// The back action of the screen that set backID, as its back button's message names it.
	/// </summary>
	void BackPressed()
	{
		switch (backID)
		{
			case 1: Application.Quit(); break;
			case 2: SendBack(typeof(MainMenu), "BackPressed"); break;
			case 3: SendBack(typeof(MainMenu), "CloseFreeCoins"); break;
			case 4: SendBack(typeof(MainMenu), "coExitLocker"); break;
			case 5: SendBack(typeof(MainMenu), "coExitAchievements"); break;
			case 6: SendBack(typeof(MainMenu), "coStatsClose"); break;
			case 7: SendBack(typeof(MainMenu), "DoneBuyingCoinsMainMenu"); break;
			case 8: SendBack(typeof(MainMenu), "DoneBuyingCoins"); break;
			case 9: SendBack(typeof(CustomGUI), "PausePressed"); break;
			case 10: SendBack(typeof(CustomGUI), "ResumePressed"); break;
			case 11: SendBack(typeof(CustomGUI), "BackPressed"); break;
			case 12: SendBack(typeof(CustomGUI), "coStatsClose"); break;
		}
	}

	void SendBack(System.Type screen, string message)
	{
		MonoBehaviour target = FindObjectOfType(screen) as MonoBehaviour;

		if (target)
		{
			target.gameObject.SendMessage(message, null);
		}
	}
	#endregion
}
