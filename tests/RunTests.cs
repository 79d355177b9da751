/*
 * Exercises a single run: stored boosts at the start, steering, scoring from humans, food and
 * skulls, lives lost to weapons, holes and jumps, the rage gauge and every pickup. Tests place
 * objects onto the bull with Harness.OntoBull and advance the engine by frames or seconds. They
 * then check score, multipliers, the bull's state and counters stored in PlayerPrefs. Frame loops
 * are capped at 60 times a number of seconds and stop early once their condition holds, so a test
 * fails on the following assertion instead of hanging. Pool and CollectPickup pick live pooled
 * objects, so a test does not depend on which one the level spawned first.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RunTests
{
	const string Gui = Harness.Gui;

	/// <summary>
	/// Returns the first scene component of type T that satisfies which, or simply the first one
	/// when which is null. First throws when nothing matches, which fails the test.
	/// </summary>
	static T Pool<T>(System.Func<T, bool> which = null) where T : Component
	{
		return Object.FindObjectsOfType(typeof(T)).Cast<T>().First(which ?? (x => true));
	}

	[Fact]
	public void StoredItemsAreUsedAtTheStartLongestRageFirst()
	{
		TestBullMover bull = Harness.ToRun(("RAGESECONDS_30", 1), ("RAGESECONDS_60", 1), ("FULLON", 1));
		// With both 30 and 60 second rage stored, only the 60 is used: its count drops to 0 while
		// the 30 stays at 1. FULLON is consumed to set rageBoost.
		Assert.Equal(60f, bull.rageDuration);
		Assert.True(bull.rageBoost);
		Assert.Equal(0, PlayerPrefs.GetInt("RAGESECONDS_60"));
		Assert.Equal(1, PlayerPrefs.GetInt("RAGESECONDS_30"));
		Assert.Equal(0, PlayerPrefs.GetInt("FULLON"));
		Assert.Equal(9, GameManager.Current.backID);
	}

	[Fact]
	public void DressUpOffersTheHatsAndTheRunWaitsForOne()
	{
		Harness.ToMainMenu(("Tutorial", 1), ("PLAYDRESSUP", 1));
		Harness.Tap("MainMenu/MenuSprites/MenuButtons/PlayButton", 14.0f);
		Assert.False(Harness.Bull.gameHasBegun);
		Assert.Equal(0, PlayerPrefs.GetInt("PLAYDRESSUP"));
		Harness.Tap("GameScene/2DStuff/HatSelection/Hat2", 5.0f);
		Assert.Equal("2", Harness.SpriteName("GameScene/3DStuff/Bull/Head/Hat"));
		Assert.True(Harness.Bull.gameHasBegun);
	}

	[Fact]
	public void TiltAndTapSteerTheBullWithinItsBounds()
	{
		TestBullMover bull = Harness.ToRun();
		// A 0.6 tilt moves the bull right within a second. After two more seconds it sits at the
		// 400 limit, and the opposite tilt for four seconds reaches -400.
		Input.acceleration = new Vector3(0.6f, 0, 0);
		Engine.RunSeconds(1.0f);
		float right = bull.transform.localPosition.x;
		Engine.RunSeconds(2.0f);
		Assert.InRange(right, 1f, 400f);
		Assert.Equal(400f, bull.transform.localPosition.x);
		Input.acceleration = new Vector3(-0.6f, 0, 0);
		Engine.RunSeconds(4.0f);
		Assert.Equal(-400f, bull.transform.localPosition.x);

		// A fresh run with Controls 2 uses swipe. A touch at x 900 drives the bull to the right
		// limit, and moving it to x 60 brings it back left.
		bull = Harness.ToRun(("Controls", 2));
		Assert.Equal(ControlsType.Swipe, bull.controlType);
		Input.touches.Add(new Touch { position = new Vector2(900, 320) });
		Engine.RunSeconds(3.0f);
		Assert.Equal(400f, bull.transform.localPosition.x);
		Input.touches[0] = new Touch { position = new Vector2(60, 320) };
		Engine.RunSeconds(1.0f);
		Assert.True(bull.transform.localPosition.x < 400f);
	}

	[Fact]
	public void TramplingScoresByTypeTimesTheMultiplierAndCounts()
	{
		TestBullMover bull = Harness.ToRun(("HUMANS_HIT", 7));
		// Base points per human type. With scoreMultiplier 2, a Fat adds 800 * 2 = 1600.
		var points = new (HumanType type, int points)[] {
			(HumanType.Normal, 100), (HumanType.African, 300), (HumanType.Trucker, 500), (HumanType.Fat, 800), (HumanType.Small, 1000) };
		float gauge = Harness.Find<tk2dSlicedSprite>(Gui + "TopCenter/Fence/ScoreBacking/RageGauge/Rage").borderRight;
		bull.scoreMultiplier = 2;
		bull.tileMover.enabled = false;
		int hits = 0;
		foreach (var p in points)
		{
			float before = bull.score;
			Harness.OntoBull(Pool<HumanController>(h => h.humanType == p.type));
			hits++;
			Assert.Equal(before + p.points * 2, bull.score);
			// Each type has its own PlayerPrefs counter, which reaches 1 after the first kill.
			// HUMANS_HIT continues from the seeded 7, so after three hits it reads 10.
			Assert.Equal(1, PlayerPrefs.GetInt(p.type.ToString()));
			Assert.Equal(7 + hits, PlayerPrefs.GetInt("HUMANS_HIT"));
			Assert.Equal(hits, bull.humansKilled);
		}
		Assert.Equal(hits.ToString(), Harness.Text(Gui + "TopLeft/Fence/PersonBacking/Score"));
		Engine.RunSeconds(1.0f);
		// One second after the kills, the rage gauge's right border must be larger than before.
		Assert.True(Harness.Find<tk2dSlicedSprite>(Gui + "TopCenter/Fence/ScoreBacking/RageGauge/Rage").borderRight > gauge);
		Assert.Empty(Harness.Exceptions());
	}

	[Fact]
	public void FoodAndSkullCoinsScoreAndCount()
	{
		TestBullMover bull = Harness.ToRun();
		bull.scoreMultiplier = 3;
		// Humans are disabled so that only the food and the skull change the score.
		foreach (HumanController h in Object.FindObjectsOfType(typeof(HumanController))) h.enabled = false;
		float before = bull.score;
		int food = PlayerPrefs.GetInt("FOOD_COLLECTED");
		// Picks an active food item that is not a crate.
		FoodController burger = Pool<FoodController>(f => f.GetComponent<Collider>().enabled && f.obstacleType != FoodController.FoodType.Crate);
		Harness.OntoBull(burger);

		// At multiplier 3 the food adds 150, and the skull then adds 30 more, reaching before +
		// 180. Each also raises its own stored counter by one.
		Assert.Equal(before + 150, bull.score);
		Assert.Equal(food + 1, PlayerPrefs.GetInt("FOOD_COLLECTED"));

		int coins = PlayerPrefs.GetInt("coins");
		Harness.OntoBull(Pool<SkullController>(k => k.GetComponent<Collider>().enabled));
		Assert.Equal(before + 180, bull.score);
		Assert.Equal(coins + 1, PlayerPrefs.GetInt("coins"));
		Assert.Empty(Harness.Exceptions());
	}

	[Fact]
	public void WeaponsCostLivesAndTheLastOneEndsTheRunWithTheContinueOffer()
	{
		TestBullMover bull = Harness.ToRun();
		Assert.Equal(3, bull.lifesAvailable.Count);
		// Steered to the left edge, the bull meets the weapons that fly in from the left.
		Input.acceleration = new Vector3(-0.6f, 0, 0);
		int lives = 3;
		// The loop is capped at 90 seconds of frames. Each frame may cost at most one life, and
		// the loop stops once all three are gone.
		for (int i = 0; i < 60 * 90 && lives > 0; i++)
		{
			Engine.Step();
			Assert.InRange(bull.lifesAvailable.Count, lives - 1, lives);
			lives = bull.lifesAvailable.Count;
		}
		// All lives are gone while backID is still 9, and at least one avoided weapon has been
		// counted.
		Assert.Empty(bull.lifesAvailable);
		Assert.Equal(9, GameManager.Current.backID);
		Assert.True(PlayerPrefs.GetInt("WEAPONS_AVOIDED") > 0);

		// Waits up to 30 seconds for the game-over screen, which sets backID 0 and shows no
		// continue because no lives are left.
		for (int i = 0; i < 60 * 30 && GameManager.Current.backID == 9; i++) Engine.Step();
		Assert.Equal("No Lives Left!!", Harness.Text(Gui + "GameOverMenu/GameOver/ContinuePlaying/ContinuePlayingBackground/ContinueButton/AmountBackground/Amount"));
		Assert.Equal(0, GameManager.Current.backID);
		Assert.Empty(Harness.Exceptions());
	}

	/// <summary>Runs down the middle of the road until a pickup lies in a slot.</summary>
	static void RunUntilAPickupIsCollected(TestBullMover bull)
	{
		// Steps up to 15 seconds for the first pickup, then asserts that exactly one slot is
		// filled and lets its button settle for a second.
		for (int i = 0; i < 60 * 15 && bull.pickUpsUsed.Count == 0; i++) Engine.Step();
		Assert.Single(bull.pickUpsUsed);
		Engine.RunSeconds(1.0f);
	}

	[Fact]
	public void APickupOnTheRoadGoesIntoASlotAndWorksWhenItsSlotIsPressed()
	{
		TestBullMover bull = Harness.ToRun();
		RunUntilAPickupIsCollected(bull);
		// Pressing the golden-hoof slot doubles the multiplier and clears pickUpsUsed.
		Harness.Tap(Gui + "BottomLeft/Fence/BullHornBacking/BullHorn/golden-hoof", 2.0f);
		Assert.Equal(2f, bull.scoreMultiplier);
		Assert.Empty(bull.pickUpsUsed);
	}

	/// <summary>One frame of the attack zone: a weapon counts as avoided only after a flight across the screen.</summary>
	static void Fly(ATWeaponController[] weapons, int[] flying)
	{
		// Snapshots each weapon's avoided count and steps one frame. Any weapon whose count rose
		// must have spent more than 60 consecutive frames in ATWeaponMoving. flying counts those
		// frames and resets to 0 whenever the weapon leaves the moving state.
		int[] avoided = weapons.Select(w => w.weaponsAvoided).ToArray();
		Engine.Step();
		for (int w = 0; w < weapons.Length; w++)
		{
			if (weapons[w].weaponsAvoided > avoided[w]) Assert.True(flying[w] > 60, "a zone weapon was avoided after " + flying[w] + " frames");
			flying[w] = weapons[w].stateMachine.currentState == Singleton<ATWeaponMoving>.Instance ? flying[w] + 1 : 0;
		}
	}

	[Fact]
	public void TheTimeChallengeCountsTheZoneWeaponsThatHitTheBull()
	{
		TestBullMover bull = Harness.ToRun();
		// Every pickup is renamed, so whichever one is collected fills the time-challenge slot.
		foreach (PickUpController p in Object.FindObjectsOfType(typeof(PickUpController))) p.name = "time-challenge";
		RunUntilAPickupIsCollected(bull);
		float challenge = Time.time;
		Harness.Tap(Gui + "BottomLeft/Fence/BullHornBacking/BullHorn/time-challenge", 1.0f);
		AttackZoneBull zone = Harness.Find<AttackZoneBull>("GameScene/3DStuff/Bull/AttackZoneBull");
		Assert.True(zone.enabled);
		ATWeaponController[] weapons = Object.FindObjectsOfType(typeof(ATWeaponController)).Cast<ATWeaponController>().ToArray();
		// Flights already under way count as long ones.
		int[] flying = weapons.Select(w => w.stateMachine.currentState == Singleton<ATWeaponMoving>.Instance ? 100 : 0).ToArray();
		// Steps up to 18 seconds until the zone reports a hit and expects the on-screen count of
		// 1. It then keeps flying until 19.5 seconds after the press, so Fly checks every avoided
		// weapon for the rest of the challenge.
		for (int i = 0; i < 60 * 18 && zone.weaponsHit == 0; i++) Fly(weapons, flying);
		Assert.Equal("1", Harness.Text("GameScene/AttackZone/Hit/Count"));
		while (Time.time < challenge + 19.5f) Fly(weapons, flying);
		Assert.Empty(Harness.Exceptions());
	}

	[Fact]
	public void AJumpClearsAHoleAndAHoleOnTheGroundEndsTheRun()
	{
		TestBullMover bull = Harness.ToRun();
		HoleController hole = Pool<HoleController>();
		// Pressing the horn and stepping one frame puts the bull in the air. A hole arriving then
		// counts as avoided instead of ending the run.
		Harness.Find<tk2dButton>(Gui + "BottomLeft/Fence/BullHornBacking/BullHorn").Press();
		Engine.Step();
		Assert.True(bull.isJumping);
		Harness.OntoBull(hole);
		Assert.Equal(1, PlayerPrefs.GetInt("HoleAvoided"));
		Assert.True(bull.gameHasBegun);

		Engine.RunSeconds(1.0f);
		// Jumping by tilt: a climb on z from 0.3 to 0.8 does not start a jump, while going from
		// -0.1 to 0.8 does. The second hole is then avoided as well.
		Input.acceleration = new Vector3(0, 0, 0.3f);
		Engine.RunSeconds(0.2f);
		Input.acceleration = new Vector3(0, 0, 0.8f);
		Engine.RunSeconds(0.1f);
		Assert.False(bull.isJumping);
		Input.acceleration = new Vector3(0, 0, -0.1f);
		Engine.RunSeconds(0.1f);
		Input.acceleration = new Vector3(0, 0, 0.8f);
		Engine.RunSeconds(0.1f);
		Assert.True(bull.isJumping);
		Harness.OntoBull(hole);
		Assert.Equal(2, PlayerPrefs.GetInt("HoleAvoided"));

		// After a second the bull has landed, and a hole on the ground ends the run with no lives
		// left.
		Engine.RunSeconds(1.0f);
		Assert.False(bull.isJumping);
		Harness.OntoBull(hole);
		Assert.Equal("No Lives Left!!", Harness.Text(Gui + "GameOverMenu/GameOver/ContinuePlaying/ContinuePlayingBackground/ContinueButton/AmountBackground/Amount"));
		Assert.Empty(Harness.Exceptions());
	}

	[Fact]
	public void AFullRageGaugeArmsTheButtonAndRageMultipliesTheScoreByFour()
	{
		TestBullMover bull = Harness.ToRun(("FULLON", 1));
		bull.tileMover.enabled = false;
		tk2dButton rage = Harness.Find<tk2dButton>(Gui + "TopCenter/Fence/ScoreBacking/RageGauge/RageButton");
		HumanController human = Pool<HumanController>();
		Assert.False(rage.enabled);
		// Up to 14 kills of the same human, with 6 frames between them, until the rage button
		// becomes enabled and the bull reports full.
		for (int i = 0; i < 14 && !rage.enabled; i++)
		{
			Harness.OntoBull(human);
			Engine.Step(6);
		}
		Assert.True(rage.enabled);
		Assert.True(bull.full);

		rage.Press();
		Engine.RunSeconds(1.0f);
		// Rage sets the multiplier to 4, so a Fat adds 800 * 4 = 3200. Twelve seconds later it is
		// back to 1.
		Assert.Equal(4f, bull.scoreMultiplier);
		float before = bull.score;
		Harness.OntoBull(Pool<HumanController>(h => h.humanType == HumanType.Fat));
		Assert.Equal(before + 3200, bull.score);
		Engine.RunSeconds(12.0f);
		Assert.Equal(1f, bull.scoreMultiplier);
		Assert.Empty(Harness.Exceptions());
	}

	static tk2dButton CollectPickup(string name)
	{
		// Renames the first pooled pickup so that, once collected, the slot button path below
		// matches the given name.
		PickUpController pickup = Pool<PickUpController>();
		pickup.name = name;
		Harness.OntoBull(pickup);
		Engine.RunSeconds(1.0f);
		return Harness.Find<tk2dButton>(Gui + "BottomLeft/Fence/BullHornBacking/BullHorn/" + name);
	}

	[Fact]
	public void EachPickupGoesIntoASlotAndWorksWhenItsSlotIsPressed()
	{
		// The signed-in pref lets each pickup report progress to Social, which is checked through
		// the log at the end.
		TestBullMover bull = Harness.ToRun(("alreadySignedInToGP", 1));
		Assert.True(Social.localUser.authenticated);
		bull.tileMover.enabled = false;

		WeaponController weapon = Pool<WeaponController>();
		// One weapon hit takes lives from 3 to 2. Weapons are then disabled so that only
		// extra-life can restore the third.
		Harness.OntoBull(weapon);
		Assert.Equal(2, bull.lifesAvailable.Count);
		foreach (WeaponController w in Object.FindObjectsOfType(typeof(WeaponController))) w.enabled = false;
		CollectPickup("extra-life").Press();
		Engine.RunSeconds(2.0f);
		Assert.Equal(3, bull.lifesAvailable.Count);

		CollectPickup("the-horn").Press();
		Engine.RunSeconds(0.5f);
		// After the horn is used, every food item moves to the player.
		Assert.All(Object.FindObjectsOfType(typeof(FoodController)).Cast<FoodController>(), f => Assert.True(f.moveToPlayer));
		Engine.RunSeconds(21.0f);

		float before = bull.score;
		// Before horse-in-it, every human is placed at (0, -320, 2000). The score is then only
		// required to rise.
		foreach (HumanController h in Object.FindObjectsOfType(typeof(HumanController))) h.transform.localPosition = new Vector3(0, -320, 2000);
		CollectPickup("horse-in-it").Press();
		Engine.RunSeconds(3.0f);
		Assert.True(bull.score > before);

		before = bull.score;
		CollectPickup("stomping-time").Press();
		Engine.RunSeconds(3.0f);
		Assert.True(bull.score > before);

		CollectPickup("golden-hoof").Press();
		Engine.RunSeconds(2.0f);
		// golden-hoof doubles the multiplier, and the effect has ended within 30 seconds.
		Assert.Equal(2f, bull.scoreMultiplier);
		Engine.RunSeconds(30.0f);
		Assert.Equal(1f, bull.scoreMultiplier);

		CollectPickup("load-a-bull").Press();
		// load-a-bull may take up to 15 seconds before the multiplier turns 2.
		for (int i = 0; i < 60 * 15 && bull.scoreMultiplier != 2f; i++) Engine.Step();
		Assert.Equal(2f, bull.scoreMultiplier);
		Engine.RunSeconds(30.0f);

		CollectPickup("time-challenge").Press();
		Engine.RunSeconds(3.0f);
		Assert.True(Harness.Find<AttackZoneBull>("GameScene/3DStuff/Bull/AttackZoneBull").enabled);
		// time-challenge enables the bull's attack zone and counts one attack zone.
		Assert.Equal(1, bull.attackZones);

		// Each pickup reports under its own id, which differs from its slot name.
		foreach (string id in new[] { "extralife", "thehorn", "horseinit", "stompingtime", "goldenhoof", "bullloader", "timechallenge" })
			Assert.Contains(Engine.log, l => l.StartsWith("Social.ReportProgress: " + id + " "));
		Assert.Empty(Harness.Exceptions());
	}
}
