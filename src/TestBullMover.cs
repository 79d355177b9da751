/*
 * Runs the player's bull in a sideways runner. FixedUpdate reads tilt, touch or arrow keys and
 * calls Run, which moves the bull and camera and sets the scroll speed of six level layers.
 * OnTriggerEnter handles hits with food, coins, pickups, humans, weapons and holes, and these feed
 * the score, a rage gauge that unlocks Rage, and a three-slot pickup fan that coPickupPressed and
 * WhichBonus spend. Start uses up owned items and then leads through coWaitBeforeStart and
 * StartGame to coStart, which enables the scene's entities and starts the looping animations. The
 * timed effects are coroutines that share scoreMultiplier, Time.timeScale and the paused flag, and
 * most of them hold while paused is set. Scene objects are found on first use by child paths, so
 * the hierarchy names must match these strings.
 */
using UnityEngine;
using System.Collections;
using P31;
using System.Collections.Generic;
using Prime31;

public class TestBullMover : MonoBehaviour
{
		/// <summary>
		/// Scales the accelerometer reading in TiltControl. With the default 5 and a 0.02 s step,
		/// the sideways reading must be larger than 0.075 in size before the 0.0075 run threshold
		/// is crossed.
		/// </summary>
		public float TiltSpeed = 5.0f;			//These are set in Editor.
		public float tiltSpeedZ = 5.0f;
		/// <summary>
		/// Start overwrites this with GameManager's control type, so any value set in the Inspector
		/// is replaced when play begins.
		/// </summary>
		public ControlsType controlType;

		/// <summary>
		/// Gates tilt and arrow-key running. coLoadABull clears it while it holds the bull at the
		/// centre, and coStart and the end of coLoadABull set it again.
		/// </summary>
		public bool canTilt = true;				//Bools to check whether the bull can tilt
		/// <summary>
		/// The level's m_LayerSpeeds array is written at indexes 0 to 5 throughout, so it needs at
		/// least six entries. Pause and both game-over paths disable the level.
		/// </summary>
		public TiledLevelController level;

		/// <summary>
		/// Holds the sideways accelerometer value after it is scaled by the step time and
		/// TiltSpeed. TiltControl compares it against its run and stop thresholds.
		/// </summary>
		public float tiltAngle;					//float for working out the angle we're tilting at.
		public float tiltAngleZ;
		/// <summary>
		/// The baseline forward reading for jump detection. Start stores it, and FixedUpdate adopts
		/// the current reading after it has differed for more than a second.
		/// </summary>
		public float originalZ;

		public bool isRight;					//is bull facing right or left?

		public bool canMove;					//check if the player CAN move.
		public float moveSpeed;					//speed the bull moves

		/// <summary>
		/// Doubles every layer speed that Run sets. For example, layer 3 goes from 15 to 30.
		/// </summary>
		public bool nitroBoost;					//determine if the platform is multipled by 2

		/// <summary>
		/// Is the product of the active bonuses: rage multiplies by 4, golden hoof by 2 and
		/// load-a-bull by 2. Each bonus divides its factor back out when it ends. All three at once
		/// give 16, so a Small human scores 1000 × 16 = 16000.
		/// </summary>
		public float scoreMultiplier = 1.0f;	//used as bonus

		/// <summary>
		/// Start replaces this with the result of CheckForGameStatus (10, 15, 30 or 60).
		/// ChargeUpRage passes it to coUseRage as the time the gauge takes to drain.
		/// </summary>
		public float rageDuration = 10.0f;		//put down here due to potential changes.

		/// <summary>
		/// coBreath loops while this is true. GameOver and GameOverHole end the loop with
		/// StopCoroutine instead.
		/// </summary>
		private bool m_Breath = true;

		/// <summary>
		/// Is the loop condition of coAnimateBull, coAnimateExtraBulls and coSpeedFlash. While it
		/// is false, Run and TiltControl set all six layer speeds to zero. coStart and
		/// ContinuePlaying set it.
		/// </summary>
		public bool animate;					//determine whether the bull is in enabled or not

		/// <summary>
		/// Holds the free fan slots. StartGame fills it with the three cachedPickups.
		/// pickUpCollected moves index 0 into pickUpsUsed, and coPickupPressed appends a spent slot
		/// back at the end.
		/// </summary>
		public List <tk2dGuiElement> pickUpsAvailable = new List<tk2dGuiElement>();
		public List <tk2dGuiElement> pickUpsUsed = new List<tk2dGuiElement>();
		/// <summary>
		/// Is cleared while golden hoof, load-a-bull or the time challenge runs. Only the
		/// golden-hoof, load-a-bull and time-challenge cases of coPickupPressed check it.
		/// </summary>
		private bool m_CanUsePickUp = true;

		/// <summary>
		/// Holds the life icons that are still whole. LoseLife takes from the end, so with the
		/// Live1..Live3 order Live3 is lost first.
		/// </summary>
		public List <tk2dGuiElement> lifesAvailable = new List<tk2dGuiElement>();
		/// <summary>
		/// Holds the lost life icons in the order they were lost. coAddLife restores the most
		/// recent one.
		/// </summary>
		private List <tk2dGuiElement> lifesLost = new List<tk2dGuiElement>();
	
		/// <summary>
		/// These are the bounds of the bull's vertical bob in coAnimateBull. coTimeChallenge raises
		/// them to -375/-400, and Rage, Unrage and the end of the challenge set them back to
		/// -445/-490.
		/// </summary>
		public float m_BullHigestY = -445f;
		public float m_BullLowestY = -490f;

		/// <summary>
		/// coStart enables this once the intro fade and countdown are over.
		/// </summary>
		public CloudTiler tileMover;			//the object that moves the level

		/// <summary>
		/// Run moves the bull and the camera by this many units on each call. Starting from x 0,
		/// the bull reaches its 400 limit after 40 calls.
		/// </summary>
		private float bullSpeed = 10.0f;		//the speed that all the platforms move
		/// <summary>
		/// Is false while load-a-bull runs. During that time weapon and hole triggers are ignored,
		/// so the bull can neither be hurt nor fall.
		/// </summary>
		private bool canHitHole = true;
		
		/// <summary>
		/// Start wires ButtonUpEvent to Jump, and ContinuePlaying re-enables the button.
		/// </summary>
		public tk2dButton hornButton;
		/// <summary>
		/// StartGame targets this button at this object. Rage and Unrage switch its messageName
		/// between "Rage" and "Unrage", and coAnimateRageGauge enables it when the gauge fills.
		/// </summary>
		public tk2dButton rageBull;

		/// <summary>
		/// Holds the GameObject name of the last collected pickup. coAnimatedCollected renames a
		/// fan slot to it and builds the slot's sprite names from it, and coPickupPressed later
		/// switches on that name.
		/// </summary>
		public string pickUpNameString;
		/// <summary>
		/// Counts the occupied fan slots. pickUpCollected multiplies it by -55 to get the next slot
		/// angle, and WhichBonus decrements it when a bonus is spent.
		/// </summary>
		public int pickupsCollected;

		public float score;
		public int humansKilled;
		/// <summary>
		/// Set when the rage gauge reaches 1 and cleared once the rage has drained.
		/// </summary>
		public bool full;
		/// <summary>
		/// Set when the gauge fills and cleared in Rage. CheckRageBull returns it.
		/// </summary>
		private bool isRageButtonOn = false;
		public bool paused;
		/// <summary>
		/// Is true from the moment the gauge fills until Unrage. While it is set, new gauge
		/// additions are skipped and the small rage glow keeps pulsing.
		/// </summary>
		public bool rageOn = false;		//go into default mode

		/// <summary>
		/// Is true from Rage to Unrage. While it is set, the time-challenge pickup cannot be used.
		/// </summary>
		public bool ragingBull;
		
		/// <summary>
		/// Counts coins (skulls) collected this run. CoinCollected reports it as the "coins" stat.
		/// </summary>
		public int coins;

		/// <summary>
		/// Comes from CheckForRageBoost in Start. It doubles every gauge addition, so a human gives
		/// 20, food 10 and a coin 4.
		/// </summary>
		public bool rageBoost;

		/// <summary>
		/// blood and trampled effects: bloodEffect fires on a weapon hit when blood is on, and
		/// trampledEffect fires on every human hit.
		/// </summary>
		public ParticleEmitter bloodEffect;
		public ParticleEmitter trampledEffect;

		/// <summary>
		/// Emitted in coJump on the last frame of the descent.
		/// </summary>
		public ParticleEmitter jumpEffect;

		/// <summary>
		/// Starts emitting when the gauge fills and stops in Unrage.
		/// </summary>
		public ParticleEmitter sparksEffect;

		public bool punching = false;
		public bool isJumping = false;

		/// <summary>
		/// Accumulates while the forward reading stays above the baseline and resets when it drops
		/// below it. A jump fires only while this is under 0.1 s.
		/// </summary>
		public float jumpTime = 0.0f;
		/// <summary>
		/// Accumulates while the forward reading differs from the baseline. Once it passes 1 s, the
		/// baseline is replaced.
		/// </summary>
		public float recalibrateTime = 0.0f;
		
		/// <summary>
		/// Run writes this after moving and reads it on its next call. Layer speeds therefore react
		/// to an edge limit one call late.
		/// </summary>
		public bool canScroll;					//Bool to check if we can scroll or not
		
		/// <summary>
		/// Counts time challenges, capped at 3, and sets their length to 20 × this value.
		/// </summary>
		public int attackZones;

		/// <summary>
		/// stompingMat is swapped onto skull effects during stomping time and coinCollected
		/// restores them. normal/normal2 and crate/crate2 are chosen per food in FoodCollected.
		/// </summary>
		public Material stompingMat;
		public Material coinCollected;
		public Material normal;
		public Material normal2;
		public Material crate;
		public Material crate2;

		/// <summary>
		/// Holds CheckForDressUp's result.
		/// </summary>
		public bool dressup;

		/// <summary>
		/// Each flag marks that one of the seven bonus types has been used once this run, so
		/// WhichBonus counts every type only once in pickupsUsed.
		/// </summary>
		bool goldenHoof;
		bool loadABull;
		bool theHorn;
		bool extraLife;
		bool stompingTime;
		bool horseInIt;
		bool timeChallenge;

		/// <summary>
		/// Counts the distinct bonus types used. When it is 7, WhichBonus starts the all-pickups
		/// achievement after 3 s.
		/// </summary>
		int pickupsUsed;
		
		/// <summary>
		/// Counts holes jumped this run. HoleAvoided reports an achievement when it reaches exactly
		/// 100.
		/// </summary>
		int holeAvoided;

	/// <summary>
	/// Set at the end of coStart and cleared during the time challenge. coAnimateBull moves the
	/// whole bull only while it is set, and OnApplicationPause acts only while it is set.
	/// </summary>
	public bool gameHasBegun;
	
		#region Holding Cached Objects
		/// <summary>
		/// These fields back the cached properties below. Each stays null until its property is
		/// first read.
		/// </summary>
		private Transform m_Transform;
		private tk2dSprite m_Back;
		private tk2dSprite m_Head;
		private tk2dSprite m_Ring;
		private tk2dSprite m_RightArm;
		private tk2dSprite m_LeftArm;
		private tk2dGuiElement [] m_ChangeableAssets;
		private GameMaster m_GameMaster;
		private BoxCollider m_Collider;
		private CustomGUI m_GUI;
		private tk2dGuiElement [] m_Pickups;
		private tk2dGuiElement [] m_Lifes;
		private tk2dGuiElement [] m_LeftSideBull;
		private tk2dGuiElement [] m_RightSideBull;
		private tk2dSprite m_RageGlow;
		private tk2dSlicedSprite m_RageGauge;
		private tk2dSprite m_PunchEffect;
		private tk2dSprite m_BreathLeft;
		private tk2dSprite m_BreathRight;
		private tk2dSprite m_TextSprite;
		private tk2dSprite m_ScoreSprite;
		private tk2dGuiElement [] m_RageAssets;

		private tk2dSprite [] m_SpeedFlash;
		
		private tk2dSprite m_SmallRageGlow;
		private tk2dSprite m_HornSmallGlow;

		private FourVertexGradient m_HumanFlash;
		private FourVertexGradient m_CoinFlash;
		private FourVertexGradient m_FoodFlash;
		private tk2dSprite m_HumanHitSplatter;
		private tk2dSprite m_BullHitSplatter;

		private tk2dSprite m_BullHitSplat;

		private tk2dSprite m_BullHitGreenSplat;
		
		private tk2dGuiElement [] m_HatSelection;
		private tk2dSprite m_Hat;

		private tk2dSprite m_HumanHead;

		private FourVertexGradient m_BigFade;

		private tk2dTextMesh m_CountdownText;

		private tk2dSlicedSprite m_PickUpProgress;
		#endregion
		
		private Vector3 directionVector;
		
		/// <summary>
		/// Start sets this to 1, and SwipeControl compares the touch's world x against it.
		/// </summary>
		private float xLimit; 				// This is set at runtime, to determine which way to run.
		
		#region Cached Objects

		/// <summary>
		/// Each cached property looks up its object on the first read and keeps it. Unity reports a
		/// destroyed object as equal to null, so the lookup also runs again after destruction. A
		/// wrong path makes FindChild return null, and the following GetComponent call then throws.
		/// </summary>
		public FourVertexGradient cachedBigFade
		{
			get
			{
				if(this.m_BigFade == null)
				{
					// Start shows this full-screen fade at z -609, and coStart fades its alpha
					// from 1 to 0 over one second.
					this.m_BigFade = this.cachedGameMaster.cachedTranform.FindChild("2DStuff/BigFade1").GetComponent<FourVertexGradient>();
				}
				return this.m_BigFade;
			}
		}

		public tk2dTextMesh cachedCountdownText
		{
			get
			{
				if(this.m_CountdownText == null)
				{
					// coTimeChallenge shows this text and writes the remaining seconds to it.
					this.m_CountdownText = this.cachedGameMaster.cachedTranform.FindChild("AttackZone/Countdown").GetComponent<tk2dTextMesh>();
				}
				return this.m_CountdownText;
			}
		}

		public tk2dSlicedSprite cachedPickUpProgress
		{
			get
			{
				if(this.m_PickUpProgress == null)
				{
					// coAnimatePickUpProgress shrinks this bar and resets it while a timed bonus
					// runs.
					this.m_PickUpProgress = this.cachedGUI.cachedTransform.FindChild("BottomRight/Fence/ProgressBar").GetComponent<tk2dSlicedSprite>();
				}
				return this.m_PickUpProgress;
			}
		}
		public tk2dSprite cachedHat
		{
			get
			{
				if(this.m_Hat == null)
				{
					// Is the hat sprite under the bull's head. RandomiseHatSelection and
					// HatSelected set it.
					this.m_Hat = this.cachedTransform.FindChild("Head/Hat").GetComponent<tk2dSprite>();
				}
				return this.m_Hat;
			}
		}
		
		public tk2dSprite cachedHumanHead
		{
			get
			{
				if(this.m_HumanHead == null)
				{
					this.m_HumanHead = this.cachedGUI.cachedTransform.FindChild("FlashHuman/HumanHead").GetComponent<tk2dSprite>();
				}
				return this.m_HumanHead;
			}
		}

		public tk2dSprite cachedSmallRageGlow
		{
			get
			{
				if(this.m_SmallRageGlow == null)
				{
					// Is a glow under the rage button. It pulses through coScaleSprite while
					// rageOn is set.
					this.m_SmallRageGlow = this.rageBull.cachedTransform.FindChild("Glow").GetComponent<tk2dSprite>();
				}
				return this.m_SmallRageGlow;
			}
		}
		public tk2dGuiElement[] cachedHatSelection
		{
			get
			{
				if(this.m_HatSelection == null)
				{
					// Array-valued lookups are cached once they are non-null. An empty result is
					// still non-null, so it is never looked up again.
					this.m_HatSelection = this.cachedGUI.cachedTransform.parent.FindChild("HatSelection").GetComponentsInChildren<tk2dGuiElement>();
				}
				return this.m_HatSelection;
			}
		}

		public tk2dSprite cachedBullHitSplat
		{
			get
			{
				if(this.m_BullHitSplat == null)
				{
					this.m_BullHitSplat = this.cachedTransform.FindChild("BloodSplat").GetComponent<tk2dSprite>();
				}
				return this.m_BullHitSplat;
			}
		}

		public tk2dSprite cachedBullHitGreenSplat
		{
			get
			{
				if(this.m_BullHitGreenSplat == null)
				{
					this.m_BullHitGreenSplat = this.cachedTransform.FindChild("GreenSplat").GetComponent<tk2dSprite>();
				}
				return this.m_BullHitGreenSplat;
			}
		}

		/// <summary>
		/// Is the on-screen splatter that coBullHit places at a random spot and shows for a weapon
		/// hit.
		/// </summary>
		public tk2dSprite cachedBullHitAssets
		{
			get
			{
				if(this.m_BullHitSplatter == null)
				{
					this.m_BullHitSplatter = this.cachedGameMaster.cachedTranform.FindChild("2DStuff/CustomGUI/BullHitAssets/BloodSplatter").GetComponent<tk2dSprite>();
				}
				return this.m_BullHitSplatter;
			}
		}
		
		/// <summary>
		/// Is the trampling splatter that coFlash places at the hit human's x.
		/// </summary>
		public tk2dSprite cachedHumanHitAssets
		{
			get
			{
				if(this.m_HumanHitSplatter == null)
				{
					this.m_HumanHitSplatter = this.cachedGameMaster.cachedTranform.FindChild("2DStuff/CustomGUI/HumanHitAssets/BloodSplatter").GetComponent<tk2dSprite>();
				}
				return this.m_HumanHitSplatter;
			}
		}

		/// <summary>
		/// Is the horn button's glow. Jump pulses it once through coScaleSprite.
		/// </summary>
		public tk2dSprite cachedHornSmallGlow
		{
			get
			{
				if(this.m_HornSmallGlow == null)
				{
					this.m_HornSmallGlow = this.cachedGameMaster.cachedTranform.FindChild("2DStuff/CustomGUI/BottomLeft/Fence/BullHornBacking/BullHorn/Glow").GetComponent<tk2dSprite>();
				}
				return this.m_HornSmallGlow;
			}
		}

		/// <summary>
		/// Holds the speed-line sprites beside the bull. coSpeedFlash blinks them, and Start, Rage
		/// and Unrage set their tint.
		/// </summary>
		public tk2dSprite [] cachedSpeedFlash
		{
			get
			{
				if(this.m_SpeedFlash == null)
				{
					this.m_SpeedFlash = this.cachedTransform.parent.FindChild("SpeedLines").GetComponentsInChildren<tk2dSprite>();
				}
				return this.m_SpeedFlash;
			}
		}

		/// <summary>
		/// A plain read of bullSpeed with no lookup.
		/// </summary>
		public float cachedBullSpeed
		{
			get
			{
				return this.bullSpeed;
			}
		}
		
		public tk2dSprite cachedPunchEffect
		{
			get
			{
				if(this.m_PunchEffect == null)
				{
					this.m_PunchEffect = this.cachedTransform.FindChild("PunchEffect").GetComponent<tk2dSprite>();
				}
				return this.m_PunchEffect;
			}
		}
		
		/// <summary>
		/// Every element needs a RageAssetsAnimation component, because AnimateRage and Unrage
		/// fetch it and use it without a null check.
		/// </summary>
		public tk2dGuiElement [] cachedRageAssets
		{
			get
			{
				if(this.m_RageAssets == null)
				{
					this.m_RageAssets = this.cachedGameMaster.cachedTranform.FindChild("2DStuff/Background/BackgroundAssets/RageAssets").GetComponentsInChildren<tk2dGuiElement>();
				}
				return this.m_RageAssets;
			}
		}
		
		public tk2dSprite cachedBreathLeft
		{
			get
			{
				if(this.m_BreathLeft == null)
				{
					this.m_BreathLeft = this.cachedTransform.FindChild("Head/BreathLeft").GetComponent<tk2dSprite>();
				}
				return this.m_BreathLeft;
			}
		}
		
		public tk2dSprite cachedBreathRight
		{
			get
			{
				if(this.m_BreathRight == null)
				{
					this.m_BreathRight = this.cachedTransform.FindChild("Head/BreathRight").GetComponent<tk2dSprite>();
				}
				return this.m_BreathRight;
			}
		}
		
		public tk2dSprite cachedText
		{
			get
			{
				if(this.m_TextSprite == null)
				{
					this.m_TextSprite = this.cachedGUI.cachedTransform.FindChild("TextSprite").GetComponent<tk2dSprite>();
				}
				return this.m_TextSprite;
			}
		}
		
		public tk2dSprite cachedScoreSprite
		{
			get
			{
				if(this.m_ScoreSprite == null)
				{
					this.m_ScoreSprite = this.cachedGUI.cachedTransform.FindChild("ScoreSprite").GetComponent<tk2dSprite>();
				}
				return this.m_ScoreSprite;
			}
		}
		
		/// <summary>
		/// The gauge's borderRight is used as its fill fraction, and 1 counts as full.
		/// coAnimateRageGauge and coUseRage convert between this fraction and widths by multiplying
		/// by size.x.
		/// </summary>
		public tk2dSlicedSprite cachedRageGauge
		{
			get
			{
				if(this.m_RageGauge == null)
				{
					this.m_RageGauge = this.cachedGUI.cachedTransform.FindChild("TopCenter/Fence/ScoreBacking/RageGauge/Rage").GetComponent<tk2dSlicedSprite>();
				}
				return this.m_RageGauge;
			}
		}
		
		public Transform cachedTransform
		{
			get
			{
				if(this.m_Transform == null)
				{
					this.m_Transform = this.transform;
				}
				return this.m_Transform;
			}
		}
		
		public BoxCollider cachedCollider
		{
			get
			{
				if(this.m_Collider == null)
				{
					this.m_Collider = this.GetComponent<BoxCollider>();
				}
				return this.m_Collider;
			}
		}
		
		public CustomGUI cachedGUI
		{
			get
			{
				if(this.m_GUI == null)
				{
					this.m_GUI = this.cachedGameMaster.cachedTranform.FindChild("2DStuff/CustomGUI").GetComponent<CustomGUI>();
				}
				return this.m_GUI;
			}
		}
		
		public tk2dSprite cachedRageGlow
		{
			get
			{
				if(this.m_RageGlow == null)
				{
					this.m_RageGlow = this.cachedTransform.FindChild("RageGlow").GetComponent<tk2dSprite>();
				}
				return this.m_RageGlow;
			}
		}
		
		/// <summary>
		/// Holds the three fan slots in the fixed order Pickup1, Pickup2, Pickup3. StartGame copies
		/// them in that order, so Pickup1 is the first slot filled.
		/// </summary>
		public tk2dGuiElement [] cachedPickups
		{
			get
			{
				if(this.m_Pickups == null)
				{
					this.m_Pickups = new tk2dGuiElement[]
					{
						this.cachedGameMaster.cachedTranform.FindChild("2DStuff/CustomGUI/BottomLeft/Fence/BullHornBacking/BullHorn/Pickup1").GetComponent<tk2dGuiElement>(),
						this.cachedGameMaster.cachedTranform.FindChild("2DStuff/CustomGUI/BottomLeft/Fence/BullHornBacking/BullHorn/Pickup2").GetComponent<tk2dGuiElement>(),
						this.cachedGameMaster.cachedTranform.FindChild("2DStuff/CustomGUI/BottomLeft/Fence/BullHornBacking/BullHorn/Pickup3").GetComponent<tk2dGuiElement>()};
				}
				return this.m_Pickups;
			}
		}
		
		/// <summary>
		/// Holds the three life icons in the order Live1..Live3. coStart and ContinuePlaying
		/// rebuild lifesAvailable from this array.
		/// </summary>
		public tk2dGuiElement [] cachedLifes
		{
			get
			{
				if(this.m_Lifes == null)
				{
					this.m_Lifes = new tk2dGuiElement[]{
						this.cachedGameMaster.cachedTranform.FindChild("2DStuff/CustomGUI/BottomRight/Fence/Lives/Live1").GetComponent<tk2dGuiElement>(),
						this.cachedGameMaster.cachedTranform.FindChild("2DStuff/CustomGUI/BottomRight/Fence/Lives/Live2").GetComponent<tk2dGuiElement>(),
						this.cachedGameMaster.cachedTranform.FindChild("2DStuff/CustomGUI/BottomRight/Fence/Lives/Live3").GetComponent<tk2dGuiElement>()};
				}
				return this.m_Lifes;
			}
		}
		
		/// <summary>
		/// coLoadABull slides the parent of element 0, so Back and Head must share one parent.
		/// </summary>
		public tk2dGuiElement [] cachedRightSideBull
		{
			get
			{
				if(this.m_RightSideBull == null)
				{
					this.m_RightSideBull = new tk2dGuiElement[]{
						this.cachedTransform.FindChild("RightSideBull/Back").GetComponent<tk2dGuiElement>(),
						this.cachedTransform.FindChild("RightSideBull/Head").GetComponent<tk2dGuiElement>()
					};
				}
				return this.m_RightSideBull;
			}
		}
		
		public tk2dGuiElement [] cachedLeftSideBull
		{
			get
			{
				if(this.m_LeftSideBull == null)
				{
					this.m_LeftSideBull = new tk2dGuiElement[]{
						this.cachedTransform.FindChild("LeftSideBull/Back").GetComponent<tk2dGuiElement>(),
						this.cachedTransform.FindChild("LeftSideBull/Head").GetComponent<tk2dGuiElement>()
					};
				}
				return this.m_LeftSideBull;
			}
		}
		
		public tk2dSprite cachedHead
		{
			get
			{
				if(m_Head == null)
				{
					this.m_Head = this.transform.FindChild("Head").GetComponent<tk2dSprite>();
				}
				return this.m_Head;
			}
		}

		public tk2dSprite cachedRing
		{
			get
			{
				if(m_Ring == null)
				{
					this.m_Ring = this.transform.FindChild("Head/Ring").GetComponent<tk2dSprite>();
				}
				return this.m_Ring;
			}
		}

		public tk2dSprite cachedBack
		{
			get
			{
				if(m_Back == null)
				{
					this.m_Back = this.transform.FindChild("Back").GetComponent<tk2dSprite>();
				}
				return this.m_Back;
			}
		}
		
		public tk2dSprite cachedRightArm
		{
			get
			{
				if(m_RightArm == null)
				{
					this.m_RightArm = this.transform.FindChild("ArmRight").GetComponent<tk2dSprite>();
				}
				return this.m_RightArm;
			}
		}
		
		public tk2dSprite cachedLeftArm
		{
			get
			{
				if(m_LeftArm == null)
				{
					this.m_LeftArm = this.transform.FindChild("ArmLeft").GetComponent<tk2dSprite>();
				}
				return this.m_LeftArm;
			}
		}
		
		/// <summary>
		/// Is found on the bull's grandparent. Many other lookups go through it, so the bull must
		/// sit exactly two levels below the GameMaster object.
		/// </summary>
		public GameMaster cachedGameMaster
		{
			get
			{
				if(this.m_GameMaster == null)
				{
					this.m_GameMaster = this.cachedTransform.parent.parent.GetComponent<GameMaster>();
				}
				return this.m_GameMaster;
			}
		}
		
		/// <summary>
		/// Holds 46 background sprites: skies, sun and clouds (31), then City (3) and Hills (12).
		/// Rage and Unrage split them by name, swapping the sprite for the 15 City/Hills entries
		/// and tinting the other 31.
		/// </summary>
		public tk2dGuiElement [] cachedChangeableAssets
		{
			get
			{
				if(this.m_ChangeableAssets == null)
				{
					this.m_ChangeableAssets = new tk2dGuiElement[]
					{
						this.cachedTransform.parent.parent.FindChild("2DStuff/Background/BackgroundAssets/Background/BackgroundSky1").GetComponent<tk2dGuiElement>(),
						this.cachedTransform.parent.parent.FindChild("2DStuff/Background/BackgroundAssets/Background/BackgroundSky2").GetComponent<tk2dGuiElement>(),
						this.cachedTransform.parent.parent.FindChild("2DStuff/Background/BackgroundAssets/Background/BackgroundSky3").GetComponent<tk2dGuiElement>(),
						this.cachedTransform.parent.parent.FindChild("2DStuff/Background/BackgroundAssets/Background/Sun").GetComponent<tk2dGuiElement>(),
						this.cachedTransform.parent.parent.FindChild("2DStuff/Background/BackgroundAssets/Background/Sun/Clouds1/Clouds1").GetComponent<tk2dGuiElement>(),
						this.cachedTransform.parent.parent.FindChild("2DStuff/Background/BackgroundAssets/Background/Sun/Clouds1/Clouds2").GetComponent<tk2dGuiElement>(),
						this.cachedTransform.parent.parent.FindChild("2DStuff/Background/BackgroundAssets/Background/Sun/Clouds1/Clouds3").GetComponent<tk2dGuiElement>(),
						this.cachedTransform.parent.parent.FindChild("2DStuff/Background/BackgroundAssets/Background/Sun/Clouds1/Clouds4").GetComponent<tk2dGuiElement>(),
						this.cachedTransform.parent.parent.FindChild("2DStuff/Background/BackgroundAssets/Background/Sun/Clouds1/Clouds5").GetComponent<tk2dGuiElement>(),
						this.cachedTransform.parent.parent.FindChild("2DStuff/Background/BackgroundAssets/Background/Sun/Clouds1/Clouds6").GetComponent<tk2dGuiElement>(),
						this.cachedTransform.parent.parent.FindChild("2DStuff/Background/BackgroundAssets/Background/Sun/Clouds1/Clouds7").GetComponent<tk2dGuiElement>(),
						this.cachedTransform.parent.parent.FindChild("2DStuff/Background/BackgroundAssets/Background/Sun/Clouds1/Clouds8").GetComponent<tk2dGuiElement>(),
						this.cachedTransform.parent.parent.FindChild("2DStuff/Background/BackgroundAssets/Background/Sun/Clouds1/Clouds9").GetComponent<tk2dGuiElement>(),
						this.cachedTransform.parent.parent.FindChild("2DStuff/Background/BackgroundAssets/Background/Sun/Clouds2/Clouds1").GetComponent<tk2dGuiElement>(),
						this.cachedTransform.parent.parent.FindChild("2DStuff/Background/BackgroundAssets/Background/Sun/Clouds2/Clouds2").GetComponent<tk2dGuiElement>(),
						this.cachedTransform.parent.parent.FindChild("2DStuff/Background/BackgroundAssets/Background/Sun/Clouds2/Clouds3").GetComponent<tk2dGuiElement>(),
						this.cachedTransform.parent.parent.FindChild("2DStuff/Background/BackgroundAssets/Background/Sun/Clouds2/Clouds4").GetComponent<tk2dGuiElement>(),
						this.cachedTransform.parent.parent.FindChild("2DStuff/Background/BackgroundAssets/Background/Sun/Clouds2/Clouds5").GetComponent<tk2dGuiElement>(),
						this.cachedTransform.parent.parent.FindChild("2DStuff/Background/BackgroundAssets/Background/Sun/Clouds2/Clouds6").GetComponent<tk2dGuiElement>(),
						this.cachedTransform.parent.parent.FindChild("2DStuff/Background/BackgroundAssets/Background/Sun/Clouds2/Clouds7").GetComponent<tk2dGuiElement>(),
						this.cachedTransform.parent.parent.FindChild("2DStuff/Background/BackgroundAssets/Background/Sun/Clouds2/Clouds8").GetComponent<tk2dGuiElement>(),
						this.cachedTransform.parent.parent.FindChild("2DStuff/Background/BackgroundAssets/Background/Sun/Clouds2/Clouds9").GetComponent<tk2dGuiElement>(),
						this.cachedTransform.parent.parent.FindChild("2DStuff/Background/BackgroundAssets/Background/Sun/Clouds3/Clouds1").GetComponent<tk2dGuiElement>(),
						this.cachedTransform.parent.parent.FindChild("2DStuff/Background/BackgroundAssets/Background/Sun/Clouds3/Clouds2").GetComponent<tk2dGuiElement>(),
						this.cachedTransform.parent.parent.FindChild("2DStuff/Background/BackgroundAssets/Background/Sun/Clouds3/Clouds3").GetComponent<tk2dGuiElement>(),
						this.cachedTransform.parent.parent.FindChild("2DStuff/Background/BackgroundAssets/Background/Sun/Clouds3/Clouds4").GetComponent<tk2dGuiElement>(),
						this.cachedTransform.parent.parent.FindChild("2DStuff/Background/BackgroundAssets/Background/Sun/Clouds3/Clouds5").GetComponent<tk2dGuiElement>(),
						this.cachedTransform.parent.parent.FindChild("2DStuff/Background/BackgroundAssets/Background/Sun/Clouds3/Clouds6").GetComponent<tk2dGuiElement>(),
						this.cachedTransform.parent.parent.FindChild("2DStuff/Background/BackgroundAssets/Background/Sun/Clouds3/Clouds7").GetComponent<tk2dGuiElement>(),
						this.cachedTransform.parent.parent.FindChild("2DStuff/Background/BackgroundAssets/Background/Sun/Clouds3/Clouds8").GetComponent<tk2dGuiElement>(),
						this.cachedTransform.parent.parent.FindChild("2DStuff/Background/BackgroundAssets/Background/Sun/Clouds3/Clouds9").GetComponent<tk2dGuiElement>(),
						this.cachedTransform.parent.parent.FindChild("2DStuff/Background/BackgroundAssets/City/City1").GetComponent<tk2dGuiElement>(),
						this.cachedTransform.parent.parent.FindChild("2DStuff/Background/BackgroundAssets/City/City2").GetComponent<tk2dGuiElement>(),
						this.cachedTransform.parent.parent.FindChild("2DStuff/Background/BackgroundAssets/City/City3").GetComponent<tk2dGuiElement>(),
						this.cachedTransform.parent.parent.FindChild("2DStuff/Background/BackgroundAssets/Hills1/Hills1").GetComponent<tk2dGuiElement>(),
						this.cachedTransform.parent.parent.FindChild("2DStuff/Background/BackgroundAssets/Hills1/Hills2").GetComponent<tk2dGuiElement>(),
						this.cachedTransform.parent.parent.FindChild("2DStuff/Background/BackgroundAssets/Hills1/Hills3").GetComponent<tk2dGuiElement>(),
						this.cachedTransform.parent.parent.FindChild("2DStuff/Background/BackgroundAssets/Hills2/Hills1").GetComponent<tk2dGuiElement>(),
						this.cachedTransform.parent.parent.FindChild("2DStuff/Background/BackgroundAssets/Hills2/Hills2").GetComponent<tk2dGuiElement>(),
						this.cachedTransform.parent.parent.FindChild("2DStuff/Background/BackgroundAssets/Hills2/Hills3").GetComponent<tk2dGuiElement>(),
						this.cachedTransform.parent.parent.FindChild("2DStuff/Background/BackgroundAssets/Hills3/Hills1").GetComponent<tk2dGuiElement>(),
						this.cachedTransform.parent.parent.FindChild("2DStuff/Background/BackgroundAssets/Hills3/Hills2").GetComponent<tk2dGuiElement>(),
						this.cachedTransform.parent.parent.FindChild("2DStuff/Background/BackgroundAssets/Hills3/Hills3").GetComponent<tk2dGuiElement>(),
						this.cachedTransform.parent.parent.FindChild("2DStuff/Background/BackgroundAssets/Hills4/Hills1").GetComponent<tk2dGuiElement>(),
						this.cachedTransform.parent.parent.FindChild("2DStuff/Background/BackgroundAssets/Hills4/Hills2").GetComponent<tk2dGuiElement>(),
						this.cachedTransform.parent.parent.FindChild("2DStuff/Background/BackgroundAssets/Hills4/Hills3").GetComponent<tk2dGuiElement>()};
				}
				return this.m_ChangeableAssets;
			}
		}
		
		/// <summary>
		/// Holds the screen flashes: coFlash blinks the human flash, and coGoldenHoof shows the
		/// coin flash briefly.
		/// </summary>
		public FourVertexGradient cachedHumanFlash
		{
			get
			{
				if(this.m_HumanFlash == null)
				{
					this.m_HumanFlash = this.cachedGameMaster.cachedTranform.FindChild("2DStuff/CustomGUI/FlashHuman").GetComponent<FourVertexGradient>();
				}
				return this.m_HumanFlash;
			}
		}
		
		public FourVertexGradient cachedCoinFlash
		{
			get
			{
				if(this.m_CoinFlash == null)
				{
					this.m_CoinFlash = this.cachedGameMaster.cachedTranform.FindChild("2DStuff/CustomGUI/FlashCoin").GetComponent<FourVertexGradient>();
				}
				return this.m_CoinFlash;
			}
		}
		
		public FourVertexGradient cachedFoodFlash
		{
			get
			{
				if(this.m_FoodFlash == null)
				{
					this.m_FoodFlash = this.cachedGameMaster.cachedTranform.FindChild("2DStuff/CustomGUI/FlashFood").GetComponent<FourVertexGradient>();
				}
				return this.m_FoodFlash;
			}
		}
		#endregion
		
		/// <summary>
		/// Picks the longest rage item the player owns, uses up one of it and returns its length in
		/// seconds, or 10 if none is owned. For example, with one 30 and two 15 items it returns
		/// 30, and the next run returns 15.
		/// </summary>
		private float CheckForGameStatus()
		{		
			var val = 10.0f;

			if(GameManager.Current.RAGESECONDS_60 > 0)
			{
				GameManager.Current.UseItem(ItemType.Rage60);
				return val = 60.0f;
			}
			else if(GameManager.Current.RAGESECONDS_30 > 0)
			{
				GameManager.Current.UseItem(ItemType.Rage30);
				return val = 30.0f;
			}
			else if(GameManager.Current.RAGESECONDS_15 > 0)
			{
				GameManager.Current.UseItem(ItemType.Rage15);
				return val = 15.0f;
			}

			return val;
		}
		
		/// <summary>
		/// Uses up one FullOn item if any is owned and returns true, which doubles gauge gains for
		/// this run.
		/// </summary>
		private bool CheckForRageBoost()
		{
			if(GameManager.Current.FULLON > 0)
			{
				GameManager.Current.UseItem(ItemType.FullOn);

				return true;
			}
			
			return false;
		}
		
		/// <summary>
		/// When a dress-up item is owned, it shows the hat choices, uses up the item and returns
		/// true, and the game then waits for RandomiseHatSelection or HatSelected to start the
		/// countdown. Otherwise it starts coWaitBeforeStart itself.
		/// </summary>
		private bool CheckForDressUp()
		{
			if(GameManager.Current.PLAYDRESSUP > 0)
			{
				foreach(var element in this.cachedHatSelection)
				{
					if(element.cachedRenderer != null)
					{
						element.cachedRenderer.enabled = true;
					}
				}
				
				GameManager.Current.UseItem(ItemType.DressUp);

				return true;
			}
			
			this.StartCoroutine(coWaitBeforeStart());
			return false;
		}
		
		/// <summary>
		/// Integer Random.Range excludes its upper bound, so rnd is 1 to 16, and the hat sprite is
		/// looked up by that number as its name.
		/// </summary>
		private void RandomiseHatSelection()
		{			
			PlaySound("button-pressed");
			
			var rnd = Random.Range(1, 17);
			
			this.cachedHat.spriteId = this.cachedHat.GetSpriteIdByName(rnd.ToString());

			this.cachedHat.cachedRenderer.enabled = true;
			
			this.StartCoroutine(this.coWaitBeforeStart());
		}
		
		/// <summary>
		/// Copies the sprite name shown on the pressed button's Hat child onto the bull's hat, then
		/// starts the countdown.
		/// </summary>
		private void HatSelected(tk2dButton sender)
		{
			PlaySound("button-pressed");
			
			tk2dSprite sprite = sender.cachedTransform.FindChild("Hat").GetComponent<tk2dSprite>();
			
			var hatSet = sprite.collection.spriteDefinitions[sprite.spriteId].name;
			
			this.cachedHat.spriteId = this.cachedHat.GetSpriteIdByName(hatSet);

			this.cachedHat.cachedRenderer.enabled = true;
			
			this.StartCoroutine(this.coWaitBeforeStart());
		}

		/// <summary>
		/// Runs the item checks in order. CheckForDressUp may already start coWaitBeforeStart here,
		/// and that coroutine runs up to its first yield before the rest of Start continues.
		/// </summary>
		private void Start()
		{
			//This is how we get our control type
			this.controlType = GameManager.Current.controlType;
			
			// A touch right of world x 1 runs right in SwipeControl.
			this.xLimit = 1f;
			
			this.rageDuration = this.CheckForGameStatus();
			
			this.dressup = this.CheckForDressUp();
			
			this.rageBoost = this.CheckForRageBoost();
			
			// Makes the black fade cover the screen before the intro. coStart fades it out and
			// hides it.
			this.cachedBigFade.cachedRenderer.enabled = true;
			
			this.cachedBigFade.cachedTransform.localPosition = new Vector3(0.0f, 0.0f, -609.0f);
			
			foreach(var flash in this.cachedSpeedFlash)
			{
				flash.color = new Color(flash.color.r, flash.color.g, flash.color.b, 0.1372549f);
			}
			
			//set the ACTION of hornButton. When hornButton.ButtonUpEvent is called, enter the method Jump
			//As this is tk2dButton, there are multiple options to take advantage of.
			this.hornButton.ButtonUpEvent += Jump;
			
			//store the starting tilt
			this.tiltAngleZ = Input.acceleration.z;
			// Forward tilt is measured against this starting value, so the phone's resting angle
			// does not count as a jump.
			this.originalZ = this.tiltAngleZ;
		}
		
		//Overload method in case we forget to add volume.
		private void PlaySound(string sound, float volume)
		{
			if(SoundManager.Current)
			{
				SoundManager.Current.PlaySound(SoundManager.Current.cachedSoundBox.GetSoundForKey(sound), volume);
			}
		}
		
		private void PlaySound(string sound)
		{
			if(SoundManager.Current)
			{
				SoundManager.Current.PlaySound(SoundManager.Current.cachedSoundBox.GetSoundForKey(sound));
			}
		}
		
		/// <summary>
		/// Hides and disables every hat-selection element, then waits about one second of unpaused
		/// time before StartGame. Time is added once per outer step, and the inner loop only holds
		/// while paused is set.
		/// </summary>
		private IEnumerator coWaitBeforeStart()
		{
			foreach(var element in this.cachedHatSelection)
			{
				if(element.cachedButton != null)
				{
					element.cachedButton.enabled = false;
				}
				
				if(element.cachedRenderer != null)
				{
					element.cachedRenderer.enabled = false;
				}
			}
			
			var t = 0.0f;
			var duration = 1.0f;
			
			while(t < duration)
			{
				t += Time.deltaTime;
				if(t >= duration)
				{
					t = duration;
				}

				while(this.paused)
				{
					yield return 0;
				}
				
				yield return 0;
			}
			
			this.StartGame();
		}
		
		/// <summary>
		/// Makes the rage button visible and aims its "Rage" message at this object. It then fills
		/// the three free fan slots and starts the intro and the breath loop.
		/// </summary>
		private void StartGame()
		{
			//make the object visible
			this.rageBull.cachedSprite.cachedRenderer.enabled = true;
			
			this.rageBull.targetObject = this.cachedTransform.gameObject;
			
			this.rageBull.messageName = "Rage";
			
			foreach(var pickUp in this.cachedPickups)
			{
				this.pickUpsAvailable.Add(pickUp);
			}
			
			SoundManager.Current.cachedBackgroundDrumRoll.mute = true;
			
			this.StartCoroutine(this.coStart(true));
			// These coroutines are started by name so that GameOver and GameOverHole can stop them
			// by name.
			this.StartCoroutine("coBreath");
		}
		
		/// <summary>
		/// Shows the begin text, turns on both cameras, fades the black cover out over 1 s, then
		/// spends 2 s either fading the text or waiting. After that it unpauses and starts play.
		/// With showText false it leaves out the text fade and the bend movement loops.
		/// </summary>
		private IEnumerator coStart(bool showText)
		{
			//begin our chase of the bull
			var text = this.cachedGUI.cachedTransform.parent.FindChild("BigFade1/BeginText").GetComponent<tk2dSprite>();
			
			// Both the perspective and the orthographic camera are enabled together.
			this.cachedGameMaster.cachedPersCam.enabled = this.cachedGameMaster.cachedOrthoCam.enabled = true;
			
			text.cachedRenderer.enabled = true;
			
			this.cachedGUI.Begin();

			foreach(var element in this.cachedGUI.cachedUIAssets)
			{
				if(element.cachedRenderer != null)
				{
					element.cachedRenderer.enabled = true;
				}
			}

			var t = 0.0f;
			var duration = 1.0f;
			
			while(t < duration)
			{
				t += Time.deltaTime;
				if(t >= duration)
				{
					t = duration;
				}
				
				// Alpha goes from 1 to 0 as t/duration goes from 0 to 1. Clamping t makes the last
				// step use a ratio of exactly 1.
				var val = tk2dEasing.Ease(1.0f, 0.0f, t / duration);
				
				this.cachedBigFade.color = new Color(0.0f, 0.0f, 0.0f, val);
				
				yield return 0;
			}
			this.cachedBigFade.cachedRenderer.enabled = false;
			
			//start ready go!
			t = 0.0f;
			duration = 2.0f;

			// The 2 s phase always takes place. Only the first start fades the begin text out
			// during it, and that fade holds while paused.
			if(showText == true)
			{
				while(t < duration)
				{
					t += Time.deltaTime;
					if(t >= duration)
					{
						t = duration;
					}
					
					var val = tk2dEasing.Ease(1.0f, 0.0f, t / duration);
					
					while(this.paused)
					{
						yield return 0;
					}
					
					text.color = new Color(1.0f, 1.0f, 1.0f, val);
					
					yield return 0;
				}
			}
			else
			{
				while(t < duration)
				{
					t += Time.deltaTime;
					if(t >= duration)
					{
						t = duration;
					}
					
					yield return 0;
				}
			}
			
			text.cachedRenderer.enabled = false;
			
			// Clears any pause left over from before a continue.
			this.paused = false;
			
			// Before any input arrives, all six layers drift at -0.5.
			this.level.m_LayerSpeeds[0] = -0.5f;
			this.level.m_LayerSpeeds[1] = -0.5f;
			this.level.m_LayerSpeeds[2] = -0.5f;
			this.level.m_LayerSpeeds[3] = -0.5f;
			this.level.m_LayerSpeeds[4] = -0.5f;
			this.level.m_LayerSpeeds[5] = -0.5f;
			
			this.tileMover.enabled = true;
			
			//allow the bull to be animated.
			this.animate = true;
			
			// Re-enables the buttons of pickups held in the fan, so they work again after a
			// continue.
			foreach(var elemt in this.pickUpsUsed)
			{
				if(elemt.cachedButton != null)
				{
					elemt.cachedButton.enabled = true;
				}
			}
			
			// Enables the scene's foods, weapons and humans. FindObjectsOfType only returns active
			// objects, so inactive ones are left as they are.
			foreach(var food in this.GetAllFoods())
			{
				food.enabled = true;
			}
			
			//for each type of entity
			foreach(var weapon in this.GetAllWeapons())
			{
				//enable scripts
				weapon.enabled = true;
			}
			
			foreach(var human in this.GetAllHumans())
			{
				//enable scripts
				human.enabled = true;
				
				//assign enemys that they're alive
				human.isAlive = true;
			}
			
			foreach(var human in this.GetAllHumansAnimation())
			{
				//enable scripts
				human.enabled = true;
			}
			
			// The bend's movement loops restart themselves, so a continue leaves the running ones.
			if(showText == true)
			{
				this.StartCoroutine(this.cachedGameMaster.YMovement(1.0f, Random.Range(-1.0f, 1.0f)));
				this.StartCoroutine(this.cachedGameMaster.XMovement(1.0f, Random.Range(-1.0f, 1.0f)));
			}
			
			foreach(var element in this.cachedGUI.cachedUIAssets)
			{
				if(element.cachedButton != null)
				{
					element.cachedButton.enabled = true;
				}
			}
			
			// The life icons are added to lifesAvailable here, after it is emptied, so a continue
			// that runs this again does not duplicate entries.
			this.lifesAvailable.Clear();
			foreach(var element in this.cachedLifes)
			{
				this.lifesAvailable.Add(element);

				if(element.cachedRenderer != null)
				{
					element.cachedRenderer.enabled = true;
				}
			}
			
			// Input is accepted from this point, and gameHasBegun turns on the whole-bull bob and
			// the application-pause handling.
			this.canTilt = true;
			
	this.gameHasBegun = true;
			
			GameManager.Current.backID = 9;

			// Play begins with one hop through coJump. coAnimateBull and coSpeedFlash are started
			// by name so the game-over paths can stop them.
			this.StartCoroutine(this.coJump());
			if(SoundManager.Current)
			{
				SoundManager.Current.PlayMusicBullRunning();
			}
			this.StartCoroutine("coAnimateBull");
			this.StartCoroutine("coSpeedFlash");
		}
		
		#region COLLISIONS
		
		//An important check to consider, is if a trigger has a rigibody on it. Bad things will happen.
		//Set the trigger up like a platform
		
		private void OnTriggerEnter(Collider other)
		{
			//GetComponent on a script in FMOD will complain, but just retrun null. Do not worry.
			//So make sure these are the only scripts on the objects tagged "Obstacle."
			var entity = other.GetComponent<BaseEntity>();
			
			// This is the Human component on the same collider. The human branch calls Died on it
			// and later schedules its respawn.
			var human = other.GetComponent<Human>();

			// Dispatch uses exact GetType equality, so a subclass of a listed controller matches
			// no branch. Weapon and hole hits are ignored while canHitHole is false.
			if(entity)
			{
				if(entity.GetType() == typeof(FoodController))
				{
					FoodCollected(entity);
				}
				else if(entity.GetType() == typeof(WeaponController))
				{
					if(this.canHitHole == true)
					{
						BullInjured(entity);
					}
				}
				else if(entity.GetType() == typeof(SkullController))
				{
					CoinCollected(entity);
				}
				else if(entity.GetType() == typeof(PickUpController))
				{
					PickupCollected(entity);
				}
				else if (entity.GetType() == typeof(HumanController))
				{		
					var me = (HumanController)entity;
					
					//send to method for stat and tracking
					switch(me.humanType)
					{
					// Base points per human type are Normal 100, African 300, Trucker 500, Fat 800
					// and Small 1000, times scoreMultiplier. A Fat human during rage (×4) gives
					// 3200.
					case HumanType.Normal:
						this.AddPointsToScore(100.0f * this.scoreMultiplier);
						GameManager.Current.normalHuman++;
						GameManager.Current.IncreaseStat(me.humanType.ToString(), GameManager.Current.normalHuman);
						break;
					case HumanType.Fat:
						this.AddPointsToScore(800.0f * this.scoreMultiplier);
						GameManager.Current.fatHuman++;
						GameManager.Current.IncreaseStat(me.humanType.ToString(), GameManager.Current.fatHuman);
						break;
					case HumanType.Trucker:
						this.AddPointsToScore(500.0f * this.scoreMultiplier);
						GameManager.Current.truckerHuman++;
						GameManager.Current.IncreaseStat(me.humanType.ToString(), GameManager.Current.truckerHuman);
						break;
					case HumanType.African:
						this.AddPointsToScore(300.0f * this.scoreMultiplier);
						GameManager.Current.africanHuman++;
						GameManager.Current.IncreaseStat(me.humanType.ToString(), GameManager.Current.africanHuman);
						break;
					case HumanType.Small:
						this.AddPointsToScore(1000.0f * this.scoreMultiplier);
						GameManager.Current.smallHuman++;
						GameManager.Current.IncreaseStat(me.humanType.ToString(), GameManager.Current.smallHuman);
						break;
					}
					
					this.humansKilled++;
					
					GameManager.Current.HUMANS_HIT++;

					GameManager.Current.IncreaseStat("HUMANS_HIT", GameManager.Current.HUMANS_HIT);
					// The achievement check reads the saved "HUMANS_HIT" value from PlayerPrefs,
					// not the in-memory counter.
					GameManager.Current.CheckAchievements(AchievementType.Human, PlayerPrefs.GetInt("HUMANS_HIT"));
					
					this.cachedGUI.cachedHumanScoreText.text = this.humansKilled.ToString();
					this.cachedGUI.cachedHumanScoreText.Commit();
					
					// Adds 10 to the gauge (20 with rage boost), but only while rage is not
					// already available.
					if(this.rageOn == false)
					{
						this.StartCoroutine(this.coAnimateRageGauge(10.0f));
					}

					human.Died();
					
					trampledEffect.Emit();
					
					WhichHead(me.humanType);
					
					// The flash and blood are placed at the human's local x.
					this.StartCoroutine(this.coFlash(this.cachedHumanFlash, other.transform.localPosition.x));
					
					this.StartCoroutine(this.coRespawnHuman(human));
					
					// Range(0, 10) yields 0 to 9, so values 6 to 9 play the first cry (4 in 10)
					// and the rest play the second. HumanHit plays in both cases.
					if(Random.Range(0, 10) > 5)
					{
						PlaySound("person-hit-1");
					}
					else
					{
						PlaySound("person-hit-2");
					}

					PlaySound("HumanHit");
				}
				else if(entity.GetType() == typeof(HoleController))
				{
					// A hole reached during a hop counts as avoided, and the bull falls only when
					// it is not jumping.
					if(this.canHitHole == true)
					{
						if(this.isJumping == false)
						{
							this.GameOverHole(entity);
						}
						else
						{
							HoleAvoided();
						}
					}
				}
			}
			else if (other.name == "Hole")
			{
			}
		}
		#endregion
		
		public void AddPointsToScore(int amount)
		{
			this.score += amount;
			
			this.cachedGUI.cachedScoreText.text = this.score.ToString();
			this.cachedGUI.cachedScoreText.Commit();
		}
		
		// Overload method incase a point value is a float
		public void AddPointsToScore(float amount)
		{
			int val;
			
			int.TryParse(amount.ToString(), out val);
			
			this.score += val;
			
			this.cachedGUI.cachedScoreText.text = this.score.ToString();
			this.cachedGUI.cachedScoreText.Commit();
		}
		
		/// <summary>
		/// Slides counter 1 from x 130 to 260 while counter 3 slides from 130 to 0 over 0.5 s. It
		/// then shows the amount on counter 1 and raises it from y 65 to 215 while it fades. Only
		/// after that does it add the points and reset both counters to "000" at (130, 65). The
		/// counters array needs at least four entries.
		/// </summary>
		public IEnumerator coComeBackFromAttackZone(int amount)
		{
			var timeDuration = 0.5f;
			var timeCounter = 0f;
			
			// move the points across
			while(timeCounter < timeDuration)
			{
				timeCounter += Time.deltaTime;
				
				if(timeCounter >= timeDuration)
				{
					timeCounter = timeDuration;
				}

				while(this.paused)
				{
					yield return 0;
				}
				
				var val = tk2dEasing.Ease(130f, 260f, timeCounter / timeDuration);
				
				var val2 = tk2dEasing.Ease(130f, 0f, timeCounter / timeDuration);
				
				this.cachedGUI.cachedAttackZoneBull.cachedAttackZoneCounters[1].cachedTransform.localPosition = new Vector3(val, 65.0f, -1.0f);
				
				this.cachedGUI.cachedAttackZoneBull.cachedAttackZoneCounters[3].cachedTransform.localPosition = new Vector3(val2, 65.0f, -1.0f);
				
				yield return 0;
			}
			
			this.cachedGUI.cachedAttackZoneBull.cachedAttackZoneCounters[3].cachedRenderer.enabled = false;
			
			this.cachedGUI.cachedAttackZoneBull.cachedAttackZoneCounters[1].cachedText.text = amount.ToString();
			this.cachedGUI.cachedAttackZoneBull.cachedAttackZoneCounters[1].cachedText.Commit();
			
			timeCounter = 0f;
			
			// move the points up
			while(timeCounter < timeDuration)
			{
				timeCounter += Time.deltaTime;
				
				if(timeCounter >= timeDuration)
				{
					timeCounter = timeDuration;
				}

				while(this.paused)
				{
					yield return 0;
				}
				
				var val = tk2dEasing.Ease(1.0f, 0.0f, timeCounter / timeDuration);
				
				var val2 = tk2dEasing.Ease(65.0f, 215.0f, timeCounter / timeDuration);

				this.cachedGUI.cachedAttackZoneBull.cachedAttackZoneCounters[1].cachedTransform.localPosition = new Vector3(260.0f, val2, 0.0f);

				this.cachedGUI.cachedAttackZoneBull.cachedAttackZoneCounters[1].cachedText.color = new Color(val, val, val, val);
				this.cachedGUI.cachedAttackZoneBull.cachedAttackZoneCounters[1].cachedText.Commit();

				yield return 0;
			}
			
			// The points reach the score only after both 0.5 s animations, so a game over during
			// them loses the amount.
			this.AddPointsToScore(amount);
			
			this.cachedGUI.cachedObjectiveDoneEffect.Emit();
			
			foreach(var points in this.cachedGUI.cachedAttackZoneBull.cachedAttackZoneCounters)
			{
				if(points.cachedRenderer)
				{
					points.cachedRenderer.enabled = false;
				}
			}

			this.cachedGUI.cachedMultiplierText.cachedRenderer.enabled = true;
			
			this.cachedGUI.cachedAttackZoneBull.cachedAttackZoneCounters[1].cachedTransform.localPosition = this.cachedGUI.cachedAttackZoneBull.cachedAttackZoneCounters[3].cachedTransform.localPosition = new Vector3(130, 65f, -1.0f);
			
			this.cachedGUI.cachedAttackZoneBull.cachedAttackZoneCounters[1].cachedText.color = new Color(0.0f, 1.0f, 0.58f, 1.0f);
			this.cachedGUI.cachedAttackZoneBull.cachedAttackZoneCounters[1].cachedText.text = "000";
			this.cachedGUI.cachedAttackZoneBull.cachedAttackZoneCounters[3].cachedText.text = "000";
			this.cachedGUI.cachedAttackZoneBull.cachedAttackZoneCounters[1].cachedText.Commit();
			this.cachedGUI.cachedAttackZoneBull.cachedAttackZoneCounters[3].cachedText.Commit();
		}
		
		/// <summary>
		/// The rage button calls this through its "Rage" message. It recolours the scene and the
		/// bull, enlarges the bull, moves the colliders in depth and hands the timing to
		/// ChargeUpRage.
		/// </summary>
		private void Rage()
		{
			this.ragingBull = true;
			// The drum roll plays during rage unless sound is muted, and Unrage mutes it again.
			if(!SoundManager.Current.isMuted)
			{
				SoundManager.Current.cachedBackgroundDrumRoll.mute = false;
			}
			
			this.rageBull.enabled = false;
			
			this.isRageButtonOn = false;

			this.rageBull.messageName = "Unrage";

			//start the rage
			PlaySound("BullRage");
			// ChargeUpRage runs the whole rage: zoom in, drain, zoom out, and finally Unrage.
			this.StartCoroutine(this.ChargeUpRage(true));
			this.StartCoroutine (this.coAnimateSprite(this.cachedText, 2.0f, "rage-it-pop-up"));
			
			//change the background colors
			foreach(var spr in this.cachedChangeableAssets)
			{
				// City and Hills sprites change to their name plus "-rage", so every such sprite
				// needs a "-rage" twin in its collection. The other backgrounds are tinted red.
				if(spr.name.Contains("City") || spr.name.Contains("Hills"))
				{
					spr.cachedSprite.spriteId = spr.cachedSprite.GetSpriteIdByName(spr.cachedSprite.collection.spriteDefinitions[spr.cachedSprite.spriteId].name + "-rage");
				}
				else
				{
					spr.cachedSprite.color = new Color(1.0f, 0.0f, 0.0f, 1.0f);
				}
			}
			
			foreach(var line in this.cachedSpeedFlash)
			{
				line.color = new Color(1f, 0.0f, 0.0f, 0.1372549f);
			}
			
			var val = "bull-nose-breath";

			this.cachedBreathRight.spriteId = this.cachedBreathRight.GetSpriteIdByName(val + "-rage");
			
			this.cachedBreathLeft.spriteId = this.cachedBreathLeft.GetSpriteIdByName(val + "-rage");
			
			foreach(var ass in this.cachedRageAssets)
			{
				ass.cachedRenderer.enabled = true;
			}
			
			// During rage the bull has scale 1, and Unrage returns it to 0.77.
			this.cachedTransform.localScale = new Vector3(1f, 1f, 1f);
			
			m_BullLowestY = -490.0f;
			
			m_BullHigestY = -445.0f;
			
			// Rage sets human colliders to a depth centre of -200 and the bull's to -600. Unrage
			// sets 400 and -300.
			foreach(var human in this.GetAllHumans())
			{
				var boxCollider = human.cachedTransform.GetComponent<BoxCollider>();
				
				boxCollider.center = new Vector3(boxCollider.center.x, boxCollider.center.y, -200.0f);
			}

			this.cachedCollider.center = new Vector3(this.cachedCollider.center.x, this.cachedCollider.center.y, -600.0f);
		}
		
		/// <summary>
		/// Multiplies the score by 4, then spends 1 s spinning the glow and easing the camera's
		/// field of view from the GUI's original value to 140. It then swaps the bull to rage
		/// sprites and drains the gauge over rageDuration. Afterwards it divides the multiplier by
		/// 4, zooms back over 1 s and calls Unrage.
		/// </summary>
		private IEnumerator ChargeUpRage(bool chargeUp)
		{			
			var t = 0.0f;
			
			var duration = 1.0f;

			this.scoreMultiplier = this.scoreMultiplier * 4.0f;

			this.cachedRageGlow.cachedRenderer.enabled = true;
			
			while(t < duration)
			{
				t += Time.deltaTime;
				if(t >= duration)
				{
					t = duration;
				}

				while(this.paused)
				{
					yield return 0;
				}
				
				var val = tk2dEasing.Ease(this.cachedGUI.originalPers, 140, t / duration);
				
				var scale = tk2dEasing.Ease(0.1f, 1.0f, t / duration);
				
				var rotate = tk2dEasing.Ease(0f, 720.0f, t / duration);
				
				this.cachedRageGlow.cachedTransform.localScale = new Vector3(scale, scale, scale);
				
				this.cachedRageGlow.cachedTransform.localEulerAngles += new Vector3(0.0f, 0.0f, rotate); 
				
				this.cachedGameMaster.cachedPersCam.fieldOfView = val;
				
				yield return 0;
			}
			
			this.ChangeBull();
			this.StartCoroutine(AnimateRage());
			
			this.cachedRageGlow.cachedRenderer.enabled = false;
			
			//this sets the meter going down.
			yield return this.StartCoroutine(this.coUseRage(-279.0f, this.rageDuration));
			
			// Dividing instead of resetting keeps the factors of any golden hoof or load-a-bull
			// that is still running.
			this.scoreMultiplier = this.scoreMultiplier / 4.0f;

			this.cachedRageGlow.cachedRenderer.enabled = true;
			
			this.full = false;
			
			t = 0.0f;
			while(t < duration)
			{
				t += Time.deltaTime;
				if(t >= duration)
				{
					t = duration;
				}

				while(this.paused)
				{
					yield return 0;
				}
				
				var val = tk2dEasing.Ease(140, this.cachedGUI.originalPers, t / duration);
				
				var scale = tk2dEasing.Ease(0.1f, 1.0f, t / duration);
				
				var rotate = tk2dEasing.Ease(0f, 720.0f, t / duration);
				
				this.cachedRageGlow.cachedTransform.localScale = new Vector3(scale, scale, scale);
				
				this.cachedRageGlow.cachedTransform.localEulerAngles = new Vector3(0.0f, 0.0f, rotate); 
				
				this.cachedGameMaster.cachedPersCam.fieldOfView = val;
				
				yield return 0;
			}
			
			this.Unrage();
			this.cachedRageGlow.cachedRenderer.enabled = false;
		}
		
		/// <summary>
		/// Starts the rage assets one by one, 0.05 s apart, so ten assets take half a second to all
		/// start.
		/// </summary>
		private IEnumerator AnimateRage()
		{
			for(var i = 0; i < this.cachedRageAssets.Length; i++)
			{
				var rage = this.cachedRageAssets[i].GetComponent<RageAssetsAnimation>();
				
				rage.animate = true;
				
				rage.Animate();
				
				yield return new WaitForSeconds(0.05f);
			}
		}
		
		/// <summary>
		/// Appends "-rage" to the current sprite name of the back, head and both arms. Unrage
		/// strips it off again.
		/// </summary>
		private void ChangeBull()
		{
			this.cachedBack.spriteId = this.cachedBack.GetSpriteIdByName(this.cachedBack.collection.spriteDefinitions[this.cachedBack.spriteId].name + "-rage");
			
			this.cachedHead.spriteId = this.cachedHead.GetSpriteIdByName(this.cachedHead.collection.spriteDefinitions[this.cachedHead.spriteId].name + "-rage");
			
			this.cachedLeftArm.spriteId = this.cachedLeftArm.GetSpriteIdByName(this.cachedLeftArm.collection.spriteDefinitions[this.cachedLeftArm.spriteId].name + "-rage");
			
			this.cachedRightArm.spriteId = this.cachedRightArm.GetSpriteIdByName(this.cachedRightArm.collection.spriteDefinitions[this.cachedRightArm.spriteId].name + "-rage");
		}
		
		/// <summary>
		/// Ends the rage. It resets the rage flags and the button message, takes "-rage" off the
		/// sprite names, restores the tints, scale and collider depths, hides the rage assets and
		/// stops the sparks.
		/// </summary>
		private void Unrage()
		{
			this.rageOn = false;
			
			this.ragingBull = false;

			this.rageBull.messageName = "Rage";

			// Releases the rage button's toggled state so it can be pressed again once the gauge
			// refills.
			this.rageBull.UnToggle();
			
			foreach(var spr in this.cachedChangeableAssets)
			{
				if(spr.name.Contains("City") || spr.name.Contains("Hills"))
				{
					var name = spr.cachedSprite.collection.spriteDefinitions[spr.cachedSprite.spriteId].name;
					
					name = name.Replace("-rage", string.Empty);
					
					spr.cachedSprite.spriteId = spr.cachedSprite.GetSpriteIdByName(name);
				}
				else
				{
					spr.cachedSprite.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
				}
			}
			
			var val = "bull-nose-breath";
			
			this.cachedBreathRight.spriteId = this.cachedBreathRight.GetSpriteIdByName(val);
			
			this.cachedBreathLeft.spriteId = this.cachedBreathLeft.GetSpriteIdByName(val);

			foreach(var line in this.cachedSpeedFlash)
			{
				line.color = new Color(1f, 1f, 1f, 0.1372549f);
			}
			
			var back = this.cachedBack.collection.spriteDefinitions[this.cachedBack.spriteId].name;
			back = back.Replace("-rage", string.Empty);
			
			var head = this.cachedHead.collection.spriteDefinitions[this.cachedHead.spriteId].name;
			head = head.Replace("-rage", string.Empty);
			
			var left = this.cachedLeftArm.collection.spriteDefinitions[this.cachedLeftArm.spriteId].name;
			left = left.Replace("-rage", string.Empty);
			
			var right = this.cachedRightArm.collection.spriteDefinitions[this.cachedRightArm.spriteId].name;
			right = right.Replace("-rage", string.Empty);
			
			this.m_BullLowestY = -490.0f;
			
			this.m_BullHigestY = -445.0f;
			
			foreach(var ass in this.cachedRageAssets)
			{
				ass.cachedRenderer.enabled = false;
				
				var rage = ass.GetComponent<RageAssetsAnimation>();
				
				rage.animate = false;
			}
			
			this.cachedTransform.localScale = new Vector3(0.77f, 0.77f, 0.77f);
			
			this.cachedBack.spriteId = this.cachedBack.GetSpriteIdByName(back);
			this.cachedHead.spriteId = this.cachedHead.GetSpriteIdByName(head);
			this.cachedLeftArm.spriteId = this.cachedLeftArm.GetSpriteIdByName(left);
			this.cachedRightArm.spriteId = this.cachedRightArm.GetSpriteIdByName(right);
			
			this.cachedCollider.center = new Vector3(this.cachedCollider.center.x, this.cachedCollider.center.y, -300f);
			
			foreach(var human in this.GetAllHumans())
			{
				var boxCollider = human.cachedTransform.GetComponent<BoxCollider>();
				
				boxCollider.center = new Vector3(boxCollider.center.x, boxCollider.center.y, 400.0f);
			}
			
			this.sparksEffect.emit = false;
			
			SoundManager.Current.cachedBackgroundDrumRoll.mute = true;
		}
		
		/// <summary>
		/// The per-run count triggers the achievement only when it equals 100, so it fires at most
		/// once a run. The GameManager count is kept as a stat.
		/// </summary>
		private void HoleAvoided()
		{
			holeAvoided++;
			GameManager.Current.holeAvoided++;
			GameManager.Current.IncreaseStat("HoleAvoided", GameManager.Current.holeAvoided);
			
			if(holeAvoided == 100)
			{
				if(Social.localUser.authenticated)
				{
					GameManager.Current.GameCenterAchievement("bulljumper");
				}
			}
		}

		/// <summary>
		/// Disables the food's collider first, so the same item cannot trigger twice while its
		/// effects play.
		/// </summary>
		private void FoodCollected(BaseEntity entity)
		{
			FoodController food = (FoodController)entity;

			food.cachedCollider.enabled = false;
			
			// Compares the enum value's name with "Crate". Crates get crate materials, random
			// rotation and a smash sound, and other food gets the normal materials and the coin
			// sound.
			if(food.obstacleType.ToString() != "Crate")
			{
				food.effect1.renderer.material = this.normal;
				food.effect2.renderer.material = this.normal2;
			
				food.effect1.rndRotation = food.effect2.rndRotation = false;	

				PlaySound("CoinCollected");
			}
			else
			{
				food.effect1.renderer.material = this.crate;
				food.effect2.renderer.material = this.crate2;
			
				food.effect1.rndRotation = food.effect2.rndRotation = true;	

				PlaySound("crate-smashed");
			}
			
			this.AddPointsToScore(50.0f * this.scoreMultiplier);
			
			GameManager.Current.FOOD_COLLECTED++;
			
			GameManager.Current.IncreaseStat("FOOD_COLLECTED", GameManager.Current.FOOD_COLLECTED);
			
			if(this.rageOn == false)
			{
				this.StartCoroutine(this.coAnimateRageGauge(5.0f));
			}

			// The food goes idle at once, and coScaleFoodSprite moves it to its collected state
			// one second later.
			this.StartCoroutine(coScaleFoodSprite(food.cachedGlowSprite));
			
			food.stateMachine.ChangeState(Singleton<FoodIdle>.Instance);
			
			GameManager.Current.CheckAchievements(AchievementType.Food, PlayerPrefs.GetInt("FOOD_COLLECTED"));
			
			food.effect1.Emit();
			food.effect2.Emit();
			
			// The flash name follows the points awarded, for example "50-points" at ×1 or
			// "200-points" at ×4.
			new ScreenFlash((50.0f * scoreMultiplier).ToString() + "-points");
		}
		
		/// <summary>
		/// Gives 10 × multiplier points and adds 2 to the gauge (4 with boost). It hides the skull
		/// and hands it to coScaleSkullSprite, which marks it collected after one second.
		/// </summary>
		private void CoinCollected(BaseEntity entity)
		{
			this.AddPointsToScore(10.0f * this.scoreMultiplier);
			
			SkullController skull = (SkullController)entity;

			skull.cachedRenderer.enabled = false;
			
			this.StartCoroutine(coScaleSkullSprite(skull.cachedGlowSprite));
			
			if(this.rageOn == false)
			{
				this.StartCoroutine(this.coAnimateRageGauge(2.0f));
			}
			
			coins++;
			
			skull.effect1.Emit();
			skull.effect2.Emit();
			
			PlaySound("CoinCollected");
			
			new ScreenFlash((10.0f * scoreMultiplier).ToString() + "-points");
			
			GameManager.Current.IncreaseStat("coins", coins);
		}
		
		/// <summary>
		/// Takes a life first, which may end the game. A StabbyMan weapon then flies upward, and
		/// any other weapon goes idle.
		/// </summary>
		private void BullInjured(BaseEntity entity)
		{
			this.LoseLife();
			
			WeaponController weap = (WeaponController)entity;
			
			if(weap.obstacleType == WeaponController.WeaponType.StabbyMan)
			{
				this.StabbyManFlyAway(weap);
			}
			else
			{
				weap.stateMachine.ChangeState(Singleton<WeaponIdle>.Instance);
			}

			this.StartCoroutine(this.coBullHit());
			
			PlaySound("WeaponHit", 0.2f);

		}
		
		/// <summary>
		/// Marks the weapon as hit, changes its sprite and sets its upward speed to 400.
		/// </summary>
		private void StabbyManFlyAway(WeaponController weapController)
		{
			weapController.stabbyHit = true;
			
			weapController.cachedSprite.spriteId = weapController.cachedSprite.GetSpriteIdByName("Character-2-f2");
			
			weapController.yMoveSpeed = 400.0f;
		}
		/// <summary>
		/// Places a splatter at a random screen spot (x within ±550, y within ±900), using variant
		/// 1 or 2. When blood is on, it also grows the bull's own splat to 0.5 over 0.25 s and
		/// shrinks it back.
		/// </summary>
		public IEnumerator coBullHit()
		{

			var rnd = Random.Range(1, 3);
			
			var xPos = Random.Range(-550.0f, 550.0f);
			
			var yPos = Random.Range(-900f, 900f);


			this.cachedBullHitAssets.cachedTransform.localPosition = new Vector3(xPos, yPos, 0.0f);

			this.cachedBullHitAssets.spriteId = this.cachedHumanHitAssets.GetSpriteIdByName("Blood-splatter-" + rnd);

			this.cachedBullHitAssets.cachedRenderer.enabled = true;
			
			if(GameManager.Current.isBloodOn == true)
			{			
				this.bloodEffect.Emit();
				this.cachedBullHitSplat.cachedRenderer.enabled = true;

				var t = 0.0f;
				
				var dur = 0.25f;
				
				while(t < dur)
				{
					t += Time.deltaTime;
					if(t >= dur)
					{
						t = dur;
					}
					
					var val = tk2dEasing.Ease(0.0f, 0.5f, t / dur);
					
					this.cachedBullHitSplat.cachedTransform.localScale = new Vector3(val, val, val);
					
					yield return 0;
				}
				
				t = 0.0f;
					
				while(t < dur)
				{
					t += Time.deltaTime;
					if(t >= dur)
					{
						t = dur;
					}
					
					var val = tk2dEasing.Ease(0.5f, 0.0f, t / dur);
					
					this.cachedBullHitSplat.cachedTransform.localScale = new Vector3(val, val, val);
					
					yield return 0;
				}

				this.cachedBullHitSplat.cachedRenderer.enabled = false;
			}
			
			this.cachedBullHitAssets.cachedRenderer.enabled = false;
		}
		
		/// <summary>
		/// Stores the pickup's name before the slot animation starts, because pickUpCollected reads
		/// it from the field. When all three slots are full, the pickup is still taken but fills no
		/// slot.
		/// </summary>
		private void PickupCollected(BaseEntity entity)
		{
			var pickUp = (PickUpController)entity;
			
			this.pickUpNameString = pickUp.cachedTransform.name;
						
			pickUp.stateMachine.ChangeState(Singleton<PickUpCollected>.Instance);
			
			this.StartCoroutine(this.pickUpCollected());
			pickUp.effect1.Emit();
			pickUp.effect2.Emit();
			
			PlaySound("PickUpCollected");
		}

		
		/// <summary>
		/// Moves the last whole icon to the lost list with a bloody sprite. With three icons the
		/// bull survives three hits: the fourth finds the list empty and calls GameOver.
		/// </summary>
		public void LoseLife()
		{
			if(this.LifesAvailable())
			{
				this.lifesAvailable[this.lifesAvailable.Count - 1].cachedSprite.spriteId = this.lifesAvailable[this.lifesAvailable.Count - 1].cachedSprite.GetSpriteIdByName("Bull-life-lo-bloody");
				
				this.lifesLost.Add(this.lifesAvailable[this.lifesAvailable.Count - 1]);
				this.lifesAvailable.Remove(this.lifesAvailable[this.lifesAvailable.Count - 1]);
			}
			else
			{
				this.GameOver();
			}
		}
		
		/// <summary>
		/// WaitForSeconds uses scaled time, so during a 0.2 time scale the respawn takes five real
		/// seconds.
		/// </summary>
		public IEnumerator coRespawnHuman(Human human)
		{
			yield return new WaitForSeconds(2.0f);
			human.Respawn();
		}
		
		/// <summary>
		/// Shows the head sprite that matches the human type (Normal 1, Small 2, Fat 3, African 4,
		/// Trucker 5) and sends it flying.
		/// </summary>
		private void WhichHead(HumanType humanType)
		{
			switch(humanType)
			{
			case HumanType.Normal:
				this.cachedHumanHead.spriteId = this.cachedHumanHead.GetSpriteIdByName("character-head-1");
				this.StartCoroutine(this.HumanHeadFly());
				break;
			case HumanType.Fat:
				this.cachedHumanHead.spriteId = this.cachedHumanHead.GetSpriteIdByName("character-head-3");
				this.StartCoroutine(this.HumanHeadFly());
				break;
			case HumanType.Small:
				this.cachedHumanHead.spriteId = this.cachedHumanHead.GetSpriteIdByName("character-head-2");
				this.StartCoroutine(this.HumanHeadFly());
				break;
			case HumanType.Trucker:
				this.cachedHumanHead.spriteId = this.cachedHumanHead.GetSpriteIdByName("character-head-5");
				this.StartCoroutine(this.HumanHeadFly());
				break;
			case HumanType.African:
				this.cachedHumanHead.spriteId = this.cachedHumanHead.GetSpriteIdByName("character-head-4");
				this.StartCoroutine(this.HumanHeadFly());
				break;
			}
		}
		
		/// <summary>
		/// Flies the head to x -1 or +1 at random while y rises from -1 to 0.75 over 0.5 s, then
		/// hides it.
		/// </summary>
		private IEnumerator HumanHeadFly()
		{
			this.cachedHumanHead.cachedRenderer.enabled = true;
			
			var t = 0.0f;
			var duration = 0.5f;
			
			var xVal = 0f;
			if(Random.Range(0, 2) > 0)
			{
				xVal = -1f;
			}
			else
			{
				xVal = 1.0f;
			}
			
			while(t < duration)
			{
				t += Time.deltaTime;
				if(t >= duration)
				{
					t = duration;
				}

				while(this.paused)
				{
					yield return 0;
				}
				
				var val = tk2dEasing.Ease(0.0f, xVal, t / duration);
				
				var val2 = tk2dEasing.Ease(-1.0f, 0.75f, t / duration);
				
				this.cachedHumanHead.cachedTransform.localPosition = new Vector3(val, val2, this.cachedHumanHead.cachedTransform.localPosition.z);
				
				yield return 0;
			}
			
			this.cachedHumanHead.cachedRenderer.enabled = false;
		}
		
		/// <summary>
		/// True while at least one fan slot is free.
		/// </summary>
		private bool SpacesAvailable()
		{
			if(this.pickUpsAvailable.Count != 0)
			{
				return true;
			}
			
			return false;
		}
		
		private bool LifesAvailable()
		{
			if(this.lifesAvailable.Count != 0)
			{
				return true;
			}
			
			return false;
		}

		/// <summary>
		/// True while there is a lost icon for coAddLife to restore.
		/// </summary>
		private bool LifesLeft()
		{
			if(this.lifesLost.Count != 0)
			{
				return true;
			}
			
			return false;
		}
		
		public bool CheckRageBull()
		{
			return this.isRageButtonOn;
		}
		
		private IEnumerator pickUpCollected()
		{
			if(this.SpacesAvailable())
			{
				// Each collected pickup fans out 55 degrees further: the first sits at 0, the
				// second at -55, the third at -110. pickupsCollected is lowered again in
				// WhichBonus so freed slots are reused. The slot is taken before it animates, so a
				// pickup collected during the animation gets the next one.
				var endRot = this.pickupsCollected * -55.0f;
				
				var pickUp = this.pickUpsAvailable[0];
				
				this.pickUpsUsed.Add(pickUp);
				this.pickUpsAvailable.Remove(pickUp);
				
				this.pickupsCollected++;
				
				// The slot spins in from -180° to its fan angle over 0.5 s.
				yield return this.StartCoroutine(this.coAnimatedCollected(pickUp, endRot, this.pickUpNameString, -180f, true));
			}
			else
			{
				yield return 0;
			}
		}
		
		/// <summary>
		/// Renames the slot to the pickup's name, which coPickupPressed later switches on. It sets
		/// the button's up and pressed sprites to "&lt;name&gt;-button-lo" and the down sprite to
		/// "&lt;name&gt;-button-hi", then rotates the slot from startRotation to endRotation. When
		/// on is true, the slot is shown during the spin.
		/// </summary>
		private IEnumerator coAnimatedCollected(tk2dGuiElement pickUp, float endRotation, string pickUpName, float startRotation, bool on)
		{
			pickUp.cachedTransform.name = pickUpName;

			pickUp.cachedSprite.spriteId = pickUp.cachedSprite.GetSpriteIdByName(pickUpName + "-button-lo");

			pickUp.cachedButton.buttonPressedSprite = pickUp.cachedButton.buttonUpSprite = pickUpName + "-button-lo";

			pickUp.cachedButton.buttonDownSprite = pickUpName + "-button-hi";
			
			var id = -1;
			
			if(id == -1)
			{
				// If no "-button-hi" sprite exists, id stays -1 and that is what SetDownID
				// receives.
				pickUp.cachedSprite.TryGetSpriteIdByName(pickUpName + "-button-hi", out id);
			}
			
			pickUp.cachedButton.SetDownID(id);

			pickUp.cachedButton.SetUpID(pickUp.cachedSprite.spriteId);
			pickUp.cachedButton.SetPressedID(pickUp.cachedSprite.spriteId);

			// tot this rotation
			var timeDuration = 0.5f;
			var timeCounter = 0f;
			
			while(timeCounter < timeDuration)
			{
				timeCounter += Time.deltaTime;
				
				if(timeCounter >= timeDuration)
				{
					timeCounter = timeDuration;
				}

				while(this.paused)
				{
					yield return 0;
				}
				
				var val = tk2dEasing.Ease(startRotation, endRotation, timeCounter / timeDuration);
				
				pickUp.cachedTransform.localEulerAngles = new Vector3(0.0f, 0.0f, val);
				
				if(on == true)
				{
					pickUp.cachedRenderer.enabled = on;
				}
				
				yield return 0;
			}

			pickUp.cachedRenderer.enabled = on;
			pickUp.cachedButton.enabled = on;
		}
		
		/// <summary>
		/// Re-fans a slot after a time challenge in the same way as coAnimatedCollected, but it
		/// ends with the slot hidden and its button disabled.
		/// </summary>
		private IEnumerator coAnimatedCollectedTC(tk2dGuiElement pickUp, float endRotation, string pickUpName, float startRotation)
		{
			pickUp.cachedTransform.name = pickUpName;

			pickUp.cachedSprite.spriteId = pickUp.cachedSprite.GetSpriteIdByName(pickUpName + "-button-lo");

			pickUp.cachedButton.buttonPressedSprite = pickUp.cachedButton.buttonUpSprite = pickUpName + "-button-lo";

			pickUp.cachedButton.buttonDownSprite = pickUpName + "-button-hi";
			
			var id = -1;
			
			if(id == -1)
			{
				pickUp.cachedSprite.TryGetSpriteIdByName(pickUpName + "-button-hi", out id);
			}
			
			pickUp.cachedButton.SetDownID(id);

			pickUp.cachedButton.SetUpID(pickUp.cachedSprite.spriteId);
			pickUp.cachedButton.SetPressedID(pickUp.cachedSprite.spriteId);

			// tot this rotation
			var timeDuration = 0.5f;
			var timeCounter = 0f;
			
			while(timeCounter < timeDuration)
			{
				timeCounter += Time.deltaTime;
				
				if(timeCounter >= timeDuration)
				{
					timeCounter = timeDuration;
				}

				while(this.paused)
				{
					yield return 0;
				}
				
				var val = tk2dEasing.Ease(startRotation, endRotation, timeCounter / timeDuration);
				
				pickUp.cachedTransform.localEulerAngles = new Vector3(0.0f, 0.0f, val);

				yield return 0;
			}
			pickUp.cachedRenderer.enabled = false;
			pickUp.cachedButton.enabled = false;
		}
		
		/// <summary>
		/// Spins a spent slot to 180° while its alpha fades from 1 to 0 over 0.5 s. It then hides
		/// the slot, disables the button and restores alpha 1 so the slot can be refilled.
		/// </summary>
		private IEnumerator coPickupUsed(tk2dGuiElement pickUp, float endRotation, float startRotation)
		{
			// tot this rotation
			var timeDuration = 0.5f;
			var timeCounter = 0f;
			
			while(timeCounter < timeDuration)
			{
				timeCounter += Time.deltaTime;
				
				if(timeCounter >= timeDuration)
				{
					timeCounter = timeDuration;
				}

				while(this.paused)
				{
					yield return 0;
				}
				
				var val = tk2dEasing.Ease(startRotation, endRotation, timeCounter / timeDuration);
				
				var val2 = tk2dEasing.Ease(1.0f, 0.0f, timeCounter / timeDuration);
				
				pickUp.cachedSprite.color = new Color(pickUp.cachedSprite.color.r, pickUp.cachedSprite.color.g, pickUp.cachedSprite.color.b, val2);
				
				pickUp.cachedTransform.localEulerAngles = new Vector3(0.0f, 0.0f, val);
				
				yield return 0;
			}

			pickUp.cachedRenderer.enabled = false;
			pickUp.cachedButton.enabled = false;
			
			pickUp.cachedSprite.color = new Color(pickUp.cachedSprite.color.r, pickUp.cachedSprite.color.g, pickUp.cachedSprite.color.b, 1.0f);
		}
		
		/// <summary>
		/// Spends the pressed slot's bonus, spins the slot away, returns it to the free list and
		/// moves the remaining slots up one position.
		/// </summary>
		private IEnumerator coPickupPressed(tk2dButton sender)
		{
			//as these objects are external, it will be worth it to just case each one, and have the same string name for anything else.
			switch(sender.name)
			{
				#region SWITCH PICKUPS AVAILABLE
			case "golden-hoof":
			case "load-a-bull":
				if(this.m_CanUsePickUp == true)
				{
					this.WhichBonus(sender.name);

					sender.enabled = false;
					
					var obj = sender.GetComponent<tk2dGuiElement>();

					// The slot goes back to the free list only after its 0.5 s spin, so a pickup
					// collected during the spin cannot take it yet.
					yield return this.StartCoroutine(this.coPickupUsed(obj, 180f, sender.cachedTransform.localEulerAngles.z));
					
					this.pickUpsUsed.Remove(sender.GetComponent<tk2dGuiElement>());
					this.pickUpsAvailable.Add(sender.GetComponent<tk2dGuiElement>());

					foreach(var element in this.pickUpsUsed)
					{
						var val = element.cachedTransform.localEulerAngles.z; 
						// The switch matches the angle, rounded to whole degrees, as text: 0, 305
						// (that is -55) and 250 (that is -110), as set by pickUpCollected's
						// count * -55.
						switch(Mathf.RoundToInt(val).ToString())
						{
						case "0":
							yield return 0;
							
							break;
						case "305":
							// For example, with slots at 0 and -55, using the one at 0 leaves
							// pickUpsUsed[0] at 305, which is not 0, so it moves to 0. Using the
							// -55 one instead leaves pickUpsUsed[0] at 0, and nothing moves.
							if(this.pickUpsUsed[0].cachedTransform.localEulerAngles.z != 0)
							{
								this.StartCoroutine(this.coAnimatedCollected(element, 0.0f, element.name, -55, true));
							}
							break;
						case "250":
							this.StartCoroutine(this.coAnimatedCollected(element, -55.0f, element.name, -110, true));
							break;
						}
					}
				}
				break;
			// Needs the pickup flag and also no active rage.
			case "time-challenge":
				if(this.m_CanUsePickUp == true && this.ragingBull == false)
				{
					this.WhichBonus(sender.name);

					sender.enabled = false;
					
					var obj = sender.GetComponent<tk2dGuiElement>();
					
					yield return this.StartCoroutine(this.coPickupUsed(obj, 180f, sender.cachedTransform.localEulerAngles.z));
					
					this.pickUpsUsed.Remove(sender.GetComponent<tk2dGuiElement>());
					this.pickUpsAvailable.Add(sender.GetComponent<tk2dGuiElement>());
					
					foreach(var element in this.pickUpsUsed)
					{
						var val = element.cachedTransform.localEulerAngles.z; 
						switch(Mathf.RoundToInt(val).ToString())
						{
						case "0":
							yield return 0;
							
							break;
						case "305":
							if(this.pickUpsUsed[0].cachedTransform.localEulerAngles.z != 0)
							{
								this.StartCoroutine(this.coAnimatedCollectedTC(element, 0.0f, element.name, -55));
							}
							break;
						case "250":
							this.StartCoroutine(this.coAnimatedCollectedTC(element, -55.0f, element.name, -110));
							break;
						}
					}

				}
				break;
			#endregion

				#region SWITCH PICKUPS USED
			case "the-horn":
			case "extra-life":
			case "stomping-time":
			case "horse-in-it":
				this.WhichBonus(sender.name);

				sender.enabled = false;
				
				var usedObj = sender.GetComponent<tk2dGuiElement>();

				yield return this.StartCoroutine(this.coPickupUsed(usedObj, 180f, sender.cachedTransform.localEulerAngles.z));
				
				this.pickUpsUsed.Remove(sender.GetComponent<tk2dGuiElement>());
					this.pickUpsAvailable.Add(sender.GetComponent<tk2dGuiElement>());
				
				foreach(var element in this.pickUpsUsed)
				{
					var val = element.cachedTransform.localEulerAngles.z; 
					switch(Mathf.RoundToInt(val).ToString())
					{
					case "0":
						yield return 0;
						
						break;
					case "305":
						if(this.pickUpsUsed[0].cachedTransform.localEulerAngles.z != 0)
						{
							this.StartCoroutine(this.coAnimatedCollected(element, 0.0f, element.name, -55, true));
						}
						break;
					case "250":
							this.StartCoroutine(this.coAnimatedCollected(element, -55.0f, element.name, -110, true));
						break;
					}
				}
				break;
			#endregion	
			}
		}
		
		/// <summary>
		/// Waits the given seconds of scaled time, then reports the all-pickups achievement if the
		/// player is signed in.
		/// </summary>
		private IEnumerator coWaitForSecondsGC(float seconds)
		{
			yield return new WaitForSeconds(seconds);
			
			if(Social.localUser.authenticated)
			{
				GameManager.Current.GameCenterAchievement("expertpickups");
			}
		}
		
		/// <summary>
		/// Starts the coroutine for the named bonus. On the first use of each type this run, it
		/// reports that type's achievement if the player is signed in and counts the type toward
		/// the seven. Unknown names start nothing but still free a slot and play the pop-up.
		/// </summary>
		private void WhichBonus(string name)
		{
			var text = string.Empty;
			
			switch(name)
			{
			case "golden-hoof":
				this.StartCoroutine(this.coGoldenHoof());
				text = "goldenhoof";
				if(goldenHoof == false)
				{
					if(Social.localUser.authenticated)
					{
						GameManager.Current.GameCenterAchievement(text);
					}
					pickupsUsed++;
					goldenHoof = true;
				}
				break;
			case "load-a-bull":
				this.StopCoroutine("coLoadBull");
				this.StartCoroutine(this.coLoadABull());
				text = "bullloader";
				if(loadABull == false)
				{
					if(Social.localUser.authenticated)
					{
						GameManager.Current.GameCenterAchievement(text);
					}
					pickupsUsed++;
					loadABull = true;
				}
				break;
			case "the-horn":
				this.StartCoroutine(this.coTheHorn());
				text = "thehorn";
				if(theHorn == false)
				{
					if(Social.localUser.authenticated)
					{
						GameManager.Current.GameCenterAchievement(text);
					}
					pickupsUsed++;
					theHorn = true;
				}
				break;
			case "extra-life":
				this.StartCoroutine(this.coAddLife());
				text = "extralife";
				if(extraLife == false)
				{
					if(Social.localUser.authenticated)
					{
						GameManager.Current.GameCenterAchievement(text);
					}
					pickupsUsed++;
					extraLife = true;
				}
				break;
			case "stomping-time":
				this.StartCoroutine(this.coStompingTime());
				text = "stompingtime";
				if(stompingTime == false)
				{
					if(Social.localUser.authenticated)
					{
						GameManager.Current.GameCenterAchievement(text);
					}
					pickupsUsed++;
					stompingTime = true;
				}
				break;
			case "horse-in-it":
				this.StartCoroutine(this.coHorseInIt());
				text = "horseinit";
				if(horseInIt == false)
				{
					if(Social.localUser.authenticated)
					{
						GameManager.Current.GameCenterAchievement(text);
					}
					pickupsUsed++;
					horseInIt = true;
				}
				break;
			case "time-challenge":
				this.StartCoroutine(this.coTimeChallenge());
				text = "timechallenge";
				if(timeChallenge == false)
				{
					if(Social.localUser.authenticated)
					{
						if(Social.localUser.authenticated)
						{
							GameManager.Current.GameCenterAchievement(text);
						}
					}
					pickupsUsed++;
					timeChallenge = true;
				}
				break;
			}
			
			// Frees a fan position, so the next collected pickup gets the angle of the lowest free
			// count.
			this.pickupsCollected--;
			
			// Shows "<name>-pop-up" for 1 s through coAnimateSprite and plays the sound keyed by
			// the same name.
			this.StartCoroutine(this.coAnimateSprite(this.cachedText, 1.0f, name + "-pop-up"));
			
			if(pickupsUsed == 7)
			{
				this.StartCoroutine(this.coWaitForSecondsGC(3.0f));
				Debug.Log("All Used");
			}
			
			PlaySound(name);
		}
		
		#region COROUTINES
		
		/// <summary>
		/// Swings both golden arms in slow motion, flashes, and then doubles the score for 20 s
		/// while the progress bar drains. Pickups that check the flag stay blocked for the whole
		/// effect.
		/// </summary>
		private IEnumerator coGoldenHoof()
		{
			var val = this.cachedRightArm; val.spriteId = this.cachedRightArm.GetSpriteIdByName("Arm-left-golden-hoof");
			
			var val2 = this.cachedLeftArm; val2.spriteId = val.spriteId;
			
			// Time.deltaTime follows timeScale, so at 0.2 each 0.1 s swing takes half a real
			// second.
			Time.timeScale = 0.2f;
			this.m_CanUsePickUp = false;
			
			this.cachedLeftArm.cachedRenderer.enabled = this.cachedRightArm.cachedRenderer.enabled = true;
			
			var t = 0.0f;
			
			var duration = 0.1f;

			while(t < duration)
			{
				t += Time.deltaTime;
				if(t >= duration)
				{
					t = duration;
				}

				while(this.paused)
				{
					yield return 0;
				}
				
				var val3 = tk2dEasing.Ease(60.0f, -35.0f, t / duration);
				
				var val4 = tk2dEasing.Ease(-60.0f, 35.0f, t / duration);
				
				this.cachedLeftArm.cachedTransform.localEulerAngles = new Vector3(0.0f, 0.0f, val3);
				
				this.cachedRightArm.cachedTransform.localEulerAngles = new Vector3(0.0f, 0.0f, val4);
				
				yield return 0;
			}
			
			this.cachedCoinFlash.cachedRenderer.enabled = true;
			
			var shineRight = this.cachedRightArm; shineRight.spriteId = this.cachedRightArm.GetSpriteIdByName("Arm-left-golden-hoof-shine");
			
			var shineLeft = this.cachedLeftArm; shineLeft.spriteId = val.spriteId;
			
			this.cachedPunchEffect.cachedRenderer.enabled = true;

			t = 0.0f;

			this.StartCoroutine(this.coAnimatePickUpProgress(-279.0f, 20.0f, "golden-hoof"));
			
			while(t < duration)
			{
				t += Time.deltaTime;
				if(t >= duration)
				{
					t = duration;
				}

				while(this.paused)
				{
					yield return 0;
				}
				
				var val5 = tk2dEasing.Ease(-35.0f, 60.0f, t / duration);
				
				var val6 = tk2dEasing.Ease(35.0f, -60.0f, t / duration);
				
				this.cachedLeftArm.cachedTransform.localEulerAngles = new Vector3(0.0f, 0.0f, val5);
				
				this.cachedRightArm.cachedTransform.localEulerAngles = new Vector3(0.0f, 0.0f, val6);
				
				// The punch effect and coin flash are hidden once the return swing is past 0.05 s.
				if(t > 0.05f)
				{
					this.cachedPunchEffect.cachedRenderer.enabled = false;
					this.cachedCoinFlash.cachedRenderer.enabled = false;
				}
				
				yield return 0;
			}

			this.cachedLeftArm.cachedRenderer.enabled = this.cachedRightArm.cachedRenderer.enabled = false;
			
			// The ×2 starts after the swings, at normal time scale, and lasts 20 s of unpaused
			// time.
			this.scoreMultiplier = this.scoreMultiplier * 2.0f;
			
			Time.timeScale = 1.0f;
			
			t = 0.0f;
			
			duration = 20.0f;

			while(t < duration)
			{
				t += Time.deltaTime;
				if(t >= duration)
				{
					t = duration;
				}

				while(this.paused)
				{
					yield return 0;
				}
				
				yield return 0;
			}
			
			this.scoreMultiplier = this.scoreMultiplier / 2.0f;
			
			// Both arms return to the "Arm-left" sprite.
			var normalRight = this.cachedRightArm; normalRight.spriteId = this.cachedRightArm.GetSpriteIdByName("Arm-left");
			
			var normalLeft = this.cachedLeftArm; normalLeft.spriteId = normalRight.spriteId;
			
			this.m_CanUsePickUp = true;
		}
		
		/// <summary>
		/// In slow motion it disables tilt and hole or weapon hits, centres the bull and camera,
		/// widens the collider to 1000 and slides two extra bulls out to ±800. It then doubles the
		/// score for 20 s, slides the bulls back and restores everything.
		/// </summary>
		private IEnumerator coLoadABull()
		{
			Time.timeScale = 0.2f;
			this.m_CanUsePickUp = false;
			this.canHitHole = false;
			this.canTilt = false;
			
			// Centring runs only when the bull is off centre and takes 0.3 s of scaled time, which
			// is 1.5 real seconds at 0.2. Each step eases from the current position, so the last
			// step lands on 0.
			if(this.cachedTransform.localPosition.x != 0.0f)
			{
				//make the bull centralised
				var s = 0.0f;
				
				var dr = 0.3f;
				
				while(s < dr)
				{
					s += Time.deltaTime;
					if(s >= dr)
					{
						s = dr;
					}

					while(this.paused)
					{
						yield return 0;
					}
					
					var val = tk2dEasing.Ease(this.cachedTransform.localPosition.x, 0.0f, s / dr);
					
					var val2 = tk2dEasing.Ease(this.cachedGameMaster.cachedPersCam.transform.localPosition.x, 0.0f, s / dr);
					
					this.cachedTransform.localPosition = new Vector3(val, this.cachedTransform.localPosition.y, this.cachedTransform.localPosition.z);
					
					this.cachedGameMaster.cachedPersCam.transform.localPosition = new Vector3(val2, this.cachedGameMaster.cachedPersCam.transform.localPosition.y, this.cachedGameMaster.cachedPersCam.transform.localPosition.z);
					
					yield return 0;
				}
			}
			// The wide collider lets the extra bulls collect across the screen. At the end the
			// width is set to 250 rather than to its earlier value.
			this.cachedCollider.size = new Vector3(1000.0f, this.cachedCollider.size.y, this.cachedCollider.size.z);
			
			var t = 0.0f;
			
			var d = 1.0f;
			
			foreach(var spr in this.cachedRightSideBull)
			{
				spr.cachedRenderer.enabled = true;
			}
			
			foreach(var spr in this.cachedLeftSideBull)
			{
				spr.cachedRenderer.enabled = true;
			}
			
			// This slide-out still runs at time scale 0.2, so its one second takes five real
			// seconds.
			while(t < d)
			{
				t += Time.deltaTime;
				if(t >= d)
				{
					t = d;
				}

				while(this.paused)
				{
					yield return 0;
				}
				
				var val = tk2dEasing.Ease(0.0f, 800.0f, t / d);
				
				this.cachedRightSideBull[0].cachedTransform.parent.localPosition = new Vector3(val, this.cachedRightSideBull[0].cachedTransform.parent.localPosition.y, this.cachedRightSideBull[0].cachedTransform.parent.localPosition.z);
				
				// The left bull uses the right bull's y and z, which keeps the two level.
				this.cachedLeftSideBull[0].cachedTransform.parent.localPosition = new Vector3(-val, this.cachedRightSideBull[0].cachedTransform.parent.localPosition.y, this.cachedRightSideBull[0].cachedTransform.parent.localPosition.z);
				
				yield return 0;
			}
			
			// The extra bulls' heads bob until animate is cleared.
			this.StartCoroutine(this.coAnimateExtraBulls(this.cachedLeftSideBull[0].cachedTransform.parent));
			
			this.StartCoroutine(this.coAnimateExtraBulls(this.cachedRightSideBull[0].cachedTransform.parent));
			
			Time.timeScale = 1.0f;
			
			this.scoreMultiplier = this.scoreMultiplier * 2.0f;
			
			t = 0.0f;
			
			this.StartCoroutine(this.coAnimatePickUpProgress(-279.0f, 20.0f, "load-a-bull"));
			
			while(t < 20.0f)
			{
				t += Time.deltaTime;
				if(t >= 20.0f)
				{
					t = 20.0f;
				}

				while(this.paused)
				{
					yield return 0;
				}
				
				yield return 0;
			}
			
			this.scoreMultiplier = this.scoreMultiplier / 2.0f;
			
			t = 0.0f;
			while(t < d)
			{
				t += Time.deltaTime;
				if(t >= d)
				{
					t = d;
				}

				while(this.paused)
				{
					yield return 0;
				}
				
				var val = tk2dEasing.Ease(800.0f, 0.0f, t / d);
				
				this.cachedRightSideBull[0].cachedTransform.parent.localPosition = new Vector3(val, this.cachedRightSideBull[0].cachedTransform.parent.localPosition.y, this.cachedRightSideBull[0].cachedTransform.parent.localPosition.z);
				
				this.cachedLeftSideBull[0].cachedTransform.parent.localPosition = new Vector3(-val, this.cachedRightSideBull[0].cachedTransform.parent.localPosition.y, this.cachedRightSideBull[0].cachedTransform.parent.localPosition.z);
				
				yield return 0;
			}
			
			foreach(var spr in this.cachedRightSideBull)
			{
				spr.cachedRenderer.enabled = false;
			}
			
			foreach(var spr in this.cachedLeftSideBull)
			{
				spr.cachedRenderer.enabled = false;
			}
			
			this.cachedCollider.size = new Vector3(250.0f, this.cachedCollider.size.y, this.cachedCollider.size.z);
			
			this.canTilt = true;
			this.m_CanUsePickUp = true;
			this.canHitHole = true;
			
		}
		
		/// <summary>
		/// Moves the most recently lost icon back to the whole list. It then resets every whole
		/// icon to the unhurt sprite, full colour and visible. With no lost life it does nothing.
		/// </summary>
		private IEnumerator coAddLife()
		{
			if(this.LifesLeft())
			{
				this.lifesAvailable.Add(this.lifesLost[this.lifesLost.Count - 1]);
				this.lifesLost.Remove(this.lifesLost[this.lifesLost.Count - 1]);
				
				foreach(var ele in this.lifesAvailable)
				{
					ele.cachedSprite.spriteId = ele.cachedSprite.GetSpriteIdByName("Bull-life-hi");
					ele.cachedSprite.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
					ele.cachedRenderer.enabled = true;
				}
			}
			else
			{
				yield return 0;
			}
		}
		
		/// <summary>
		/// Runs each living human's horseshoe sequence one after another, waiting for each to
		/// finish, then flashes the screen once.
		/// </summary>
		private IEnumerator coHorseInIt()
		{
			var humans = this.GetAllHumans();
			
			for(var i = 0; i < humans.Length; i++)
			{
				if(humans[i].isAlive == true)
				{
					yield return this.StartCoroutine(humans[i].coHorseShoe());
				}
			}
			
			this.StartCoroutine(coFlash(this.cachedHumanFlash, 0.0f));
			
			yield return 0;
		}
		
		/// <summary>
		/// Pulls every food and skull present at this moment toward the player for 20 s of unpaused
		/// time. The arrays are captured at the start, so items that appear later are not pulled,
		/// and at the end only the captured ones are released.
		/// </summary>
		private IEnumerator coTheHorn()
		{
			var foodItems = (FoodController[])FindObjectsOfType(typeof(FoodController));

			foreach(var food in foodItems)
			{
				food.moveToPlayer = true;
				food.stateMachine.ChangeState(Singleton<FoodMoving>.Instance);
			}
			
			var skulls = (SkullController[])FindObjectsOfType(typeof(SkullController));
			
			foreach(var skull in skulls)
			{
				skull.stateMachine.ChangeState(Singleton<SkullMoving>.Instance);
				skull.moveToPlayer = true;
			}
			
			yield return 0;

			var t = 0.0f;
			
			var duration = 20.0f;

			while(t < duration)
			{
				t += Time.deltaTime;
				if(t >= duration)
				{
					t = duration;
				}

				while(this.paused)
				{
					yield return 0;
				}
				
				yield return 0;
			}
			
			foreach(var skull in skulls)
			{
				skull.stateMachine.ChangeState(Singleton<SkullMoving>.Instance);
				skull.moveToPlayer = false;
			}
			
			foreach(var food in foodItems)
			{
				food.moveToPlayer = false;
				food.stateMachine.ChangeState(Singleton<FoodMoving>.Instance);
			}
		}
		
		/// <summary>
		/// Clears gameHasBegun, raises the bob bounds, opens the attack zone with its own music and
		/// counts down. It then restores the bounds, normal music and gameHasBegun.
		/// </summary>
		private IEnumerator coTimeChallenge()
		{
			this.gameHasBegun = false;
			this.m_CanUsePickUp = false;

			//make the bull go to the middle
			this.m_BullHigestY = -375.0f;
			this.m_BullLowestY = -400.0f;
			
			// The first challenge lasts 20 s, the second 40 s, and the third and any later ones 60
			// s.
			if(this.attackZones < 3)
			{
				this.attackZones++;
			}
			
			var t = 0.0f;
			
			var duration = 20.0f * this.attackZones;
			
			//varies times 20, for 3, 4, 5
			this.cachedGUI.cachedMultiplierText.cachedRenderer.enabled = false;
			
			this.cachedGUI.AttackZoneEnable();
			
			GameManager.Current.backID = 0;

			if(SoundManager.Current)
			{
				SoundManager.Current.PlayMusic(SoundManager.Current.cachedSoundBox.GetMusicForKey("time-challenge"), 1.0f);
			}
			
			this.cachedCountdownText.cachedRenderer.enabled = true;
			
			while(t < duration)
			{
				t += Time.deltaTime;
				if(t >= duration)
				{
					t = duration;
				}

				while(this.paused)
				{
					yield return 0;
				}
				
				//To only get 2 places for digits
				var count = duration - t;
				
				// "n2" gives two decimals, so 37.456 s left shows as "37.46".
				this.cachedCountdownText.text = count.ToString("n2");
				this.cachedCountdownText.Commit();
				
				yield return 0;
			}
			
			this.cachedCountdownText.cachedRenderer.enabled = false;
			
			this.cachedGUI.AttackZoneDisable();
			
			GameManager.Current.backID = 9;
	
			this.m_CanUsePickUp = true;
			this.gameHasBegun = true;
			
			this.m_BullHigestY = -445.0f;
			this.m_BullLowestY = -490.0f;

			if(SoundManager.Current)

			{

				SoundManager.Current.PlayMusic(SoundManager.Current.cachedSoundBox.GetMusicForKey("normal"), 0.5f);

			}
		}
		
		/// <summary>
		/// Collects every food, skull and human at once, then shakes the camera in slow motion: x
		/// eases to +20, then to -20, over 0.25 s of scaled time each (1.25 real seconds at 0.2).
		/// </summary>
		private IEnumerator coStompingTime()
		{
			var foodItems = (FoodController[])FindObjectsOfType(typeof(FoodController));
			
			for(var i = 0; i < foodItems.Length; i++)
			{
				foodItems[i].Collected();
			}
			
			var skulls = (SkullController[])FindObjectsOfType(typeof(SkullController));
			
			foreach(var skull in skulls)
			{
				skull.effect1.renderer.material = this.stompingMat;
				
				skull.Collected();
			}
			
			foreach(var human in this.GetAllHumans())
			{
				human.Collected();
			}
			
			Time.timeScale = 0.2f;
			
			var t = 0.0f;
			
			var d = 0.25f;
			
			var originalPos = this.cachedGameMaster.cachedPersCam.transform.localPosition.x;
			
			while(t < d)
			{
				t += Time.deltaTime;
				if(t >= d)
				{
					t = d;
				}
				
				var val = tk2dEasing.Ease(originalPos, originalPos + 20.0f, t / d);
				
				this.cachedGameMaster.cachedPersCam.transform.localPosition = new Vector3(val, this.cachedGameMaster.cachedPersCam.transform.localPosition.y, this.cachedGameMaster.cachedPersCam.transform.localPosition.z);
				
				yield return 0;
			}
			
			t = 0.0f;
			
			while(t < d)
			{
				t += Time.deltaTime;
				if(t >= d)
				{
					t = d;
				}
				
				var val = tk2dEasing.Ease(originalPos + 20.0f, originalPos + 20.0f - 40.0f, t / d);
				
				this.cachedGameMaster.cachedPersCam.transform.localPosition = new Vector3(val, this.cachedGameMaster.cachedPersCam.transform.localPosition.y, this.cachedGameMaster.cachedPersCam.transform.localPosition.z);
				
				yield return 0;
			}
			
			Time.timeScale = 1.0f;
			
			// After the shake, camera x is set to 0 rather than to its starting value.
			this.cachedGameMaster.cachedPersCam.transform.localPosition = new Vector3(0.0f, this.cachedGameMaster.cachedPersCam.transform.localPosition.y, this.cachedGameMaster.cachedPersCam.transform.localPosition.z);
			
			foreach(var skull in skulls)
			{
				skull.effect1.renderer.material = this.coinCollected;
			}
			
			yield return 0;
		}
		
		/// <summary>
		/// Grows the sprite from 0 to full scale over half the time, shrinks it back over the other
		/// half, then hides it. For example, 0.5 gives 0.25 s each way.
		/// </summary>
		private IEnumerator coScaleHitAsset(tk2dSprite sprite, float seconds)
		{
			sprite.cachedRenderer.enabled = true;
			sprite.cachedTransform.localScale = Vector3.zero;
			var t = 0f;
			var duration = seconds / 2f;
			while(t < duration)
			{
				t += Time.deltaTime;
				if(t >= duration)
				{
					t = duration;
				}
				var val = tk2dEasing.Ease(0f, 1f, t/duration);
				sprite.cachedTransform.localScale = new Vector3(val, val, val);
				yield return 0;
			}
			t = 0f;
			while(t < duration)
			{
				t += Time.deltaTime;
				if(t >= duration)
				{
					t = duration;
				}
				var val = tk2dEasing.Ease(1f, 0f, t/duration);
				sprite.cachedTransform.localScale = new Vector3(val, val, val);
				yield return 0;
			}
			sprite.cachedRenderer.enabled = false;
		}
		
		/// <summary>
		/// When blood is on, it places a trampling splat at (xpos, -495) and scales it in and out
		/// over 0.5 s. Both branches blink the gradient on, off, on, off at 0.1 s steps.
		/// </summary>
		private IEnumerator coFlash(FourVertexGradient gradient, float xpos)
		{
			var rnd = UnityEngine.Random.Range(1, 2);
			
			if(GameManager.Current.isBloodOn == true)
			{
				this.cachedHumanHitAssets.cachedTransform.localPosition = new Vector3(xpos, -495f, 0f);

				this.cachedHumanHitAssets.spriteId = this.cachedHumanHitAssets.GetSpriteIdByName("Trampled-blood-" + rnd);
				
				this.cachedHumanHitAssets.cachedTransform.localScale = Vector3.zero;
				
				this.StartCoroutine(this.coScaleHitAsset(cachedHumanHitAssets, 0.5f));
				
				yield return new WaitForSeconds(0.1f);
				
				cachedHumanHitAssets.cachedRenderer.enabled = true;
				gradient.cachedRenderer.enabled = true;
				yield return new WaitForSeconds(0.1f);
				gradient.cachedRenderer.enabled = false;
				yield return new WaitForSeconds(0.1f);
				gradient.cachedRenderer.enabled = true;
				yield return new WaitForSeconds(0.1f);
				gradient.cachedRenderer.enabled = false;
				
				cachedHumanHitAssets.cachedRenderer.enabled = false;
			}
			else
			{
				yield return new WaitForSeconds(0.1f);
				gradient.cachedRenderer.enabled = true;
				yield return new WaitForSeconds(0.1f);
				gradient.cachedRenderer.enabled = false;
				yield return new WaitForSeconds(0.1f);
				gradient.cachedRenderer.enabled = true;
				yield return new WaitForSeconds(0.1f);
				gradient.cachedRenderer.enabled = false;
			}
		}
		#endregion
		
		//tk2d machine function
		private void Jump(tk2dButton sender)
		{
			// FixedUpdate calls this with null, and only when no hop is running. The horn glow
			// pulses once.
			this.StartCoroutine(this.coJump());
			this.StartCoroutine(this.coScaleSprite(this.cachedHornSmallGlow, false));
		}
		//Jump on machine function.....
		private IEnumerator coJump()
		{
			// Raises the camera's y from -140 to 100 over 0.3 s and lowers it back, with z pinned
			// at -1001. isJumping covers both halves, so holes are jumped for 0.6 s.
			this.isJumping = true;
			
			var t = 0.0f;
			
			var duration = 0.3f;
			
			while(t < duration)
			{
				t += Time.deltaTime;
				if(t >= duration)
				{
					t = duration;
				}
				
				
				while(this.paused)
				{
					yield return 0;
				}
				
				var val = tk2dEasing.Ease(-140f, 100f, t / duration);
				
				this.cachedGameMaster.cachedPersCam.transform.localPosition = new Vector3(this.cachedGameMaster.cachedPersCam.transform.localPosition.x, val, -1001.0f);
				
				yield return 0;
			}
			
			t = 0.0f;

			while(t < duration)
			{
				t += Time.deltaTime;
				if(t >= duration)
				{
					t = duration;
				}

				while(this.paused)
				{
					yield return 0;
				}

				var val = tk2dEasing.Ease(100f, -140f, t / duration);
				
				this.cachedGameMaster.cachedPersCam.transform.localPosition = new Vector3(this.cachedGameMaster.cachedPersCam.transform.localPosition.x, val, -1001.0f);
				
				// The jump effect is emitted on landing, at the end of the descent.
				if(t >= duration)
				{
					this.jumpEffect.Emit();
				}
				
				yield return 0;
			}
			
			if(GameManager.Current.vibrate == true)
			{
				Handheld.Vibrate();
			}
			
			this.isJumping = false;
		}
		
		/// <summary>
		/// Moves the sprite from its current y to 0 in the first half of the time and from 0 to
		/// -1000 in the second half, then hides it. With 2 s, each half lasts 1 s.
		/// </summary>
		private IEnumerator coAnimateSprite(tk2dSprite sprite, float fullDuration, string spriteName)
		{
			//poppped up, out the way, not to be seen
			var t = 0.0f;
			var d = fullDuration / 2.0f;

			sprite.spriteId = sprite.GetSpriteIdByName(spriteName);
			
			sprite.cachedRenderer.enabled = true;
			
			while(t < d)
			{
				t += Time.deltaTime;
				if(t >= d)
				{
					t = d;
				}
				
				var val = tk2dEasing.Ease(sprite.cachedTransform.localPosition.y, 0.0f, t / d);
				
				sprite.cachedTransform.localPosition = new Vector3(sprite.cachedTransform.localPosition.x, val, sprite.cachedTransform.localPosition.z);

				yield return 0;
			}
			
			t = 0.0f;
			
			while(t < d)
			{
				t += Time.deltaTime;
				if(t >= d)
				{
					t = d;
				}
				
				var val = tk2dEasing.Ease(0.0f, -1000.0f, t / d);
				
				sprite.cachedTransform.localPosition = new Vector3(sprite.cachedTransform.localPosition.x, val, sprite.cachedTransform.localPosition.z);
				
				yield return 0;
			}
			
			sprite.cachedRenderer.enabled = false;
		}
		
		/// <summary>
		/// Each 0.2 s cycle bobs the bull between m_BullLowestY and m_BullHigestY and moves the
		/// head and ring. While gameHasBegun is false, only the Back sprite bobs. The loop ends
		/// after the cycle in which animate turns false.
		/// </summary>
		public IEnumerator coAnimateBull()
		{
			while(this.animate)
			{
				var t = 0.0f;
				
				var duration = 0.1f;
				
				this.cachedRing.cachedRenderer.enabled = true;
				
				while(t < duration)
				{
					t += Time.deltaTime;
					if(t >= duration)
					{
						t = duration;
					}

					while(this.paused)
					{
						yield return 0;
					}
					
					if(this.gameHasBegun == true)
					{
						this.cachedTransform.localPosition = new Vector3(this.cachedTransform.localPosition.x, tk2dEasing.Ease(this.m_BullLowestY, this.m_BullHigestY, t/duration), this.cachedTransform.localPosition.z);
					}
					else
					{
						this.cachedBack.cachedTransform.localPosition = new Vector3(this.cachedBack.cachedTransform.localPosition.x, tk2dEasing.Ease(this.m_BullLowestY, this.m_BullHigestY, t/duration), this.cachedBack.cachedTransform.localPosition.z);
					}
					
					this.cachedHead.cachedTransform.localPosition = new Vector3(0.0f, tk2dEasing.Ease(-144.0f, -200.0f, t/duration), 1.0f);

					this.cachedRing.cachedTransform.localPosition = new Vector3(0.0f, tk2dEasing.Ease(65f, -35f, t / duration), 1f);
					
					yield return 0;
				}
				
				t = 0.0f;
				
				while(t < duration)
				{
					t += Time.deltaTime;
					if(t >= duration)
					{
						t = duration;
					}

					while(this.paused)
					{
						yield return 0;
					}
					
					if(this.gameHasBegun == true)
					{
						this.cachedTransform.localPosition = new Vector3(this.cachedTransform.localPosition.x, tk2dEasing.Ease(this.m_BullHigestY, this.m_BullLowestY, t/duration), this.cachedTransform.localPosition.z);
					}
					else
					{
						this.cachedBack.cachedTransform.localPosition = new Vector3(this.cachedBack.cachedTransform.localPosition.x, tk2dEasing.Ease(this.m_BullHigestY, this.m_BullLowestY, t/duration), this.cachedBack.cachedTransform.localPosition.z);
					}
					
					this.cachedHead.cachedTransform.localPosition = new Vector3(0.0f, tk2dEasing.Ease(-300.0f, -144.0f, t/duration), 1.0f);

					this.cachedRing.cachedTransform.localPosition = new Vector3(0.0f, tk2dEasing.Ease(-35f, 65f, t / duration), 1f);
					
					yield return 0;
				}
				
				this.cachedRing.cachedRenderer.enabled = false;
			}
		}
		
		/// <summary>
		/// Bobs the given extra bull's Head on the same 0.2 s cycle as the main bull, for as long
		/// as animate stays set.
		/// </summary>
		public IEnumerator coAnimateExtraBulls(Transform bull)
		{
			var head = bull.FindChild("Head").transform;
			
			while(this.animate)
			{
				var t = 0.0f;
				
				var duration = 0.1f;
				
				while(t < duration)
				{
					t += Time.deltaTime;
					if(t >= duration)
					{
						t = duration;
					}

					while(this.paused)
					{
						yield return 0;
					}
					
					head.localPosition = new Vector3(0.0f, tk2dEasing.Ease(-144.0f, -200.0f, t/duration), 1.0f);
					
					yield return 0;
				}
				
				t = 0.0f;
				
				while(t < duration)
				{
					t += Time.deltaTime;
					if(t >= duration)
					{
						t = duration;
					}

					while(this.paused)
					{
						yield return 0;
					}
					
					head.localPosition = new Vector3(0.0f, tk2dEasing.Ease(-300.0f, -144.0f, t/duration), 1.0f);

					yield return 0;
				}
			}
		}
		
		/// <summary>
		/// Blinks the speed lines on and off every 0.1 s while animate is set.
		/// </summary>
		public IEnumerator coSpeedFlash()
		{
			while(this.animate)
			{
				yield return new WaitForSeconds(0.1f);
				
				foreach(var lines in this.cachedSpeedFlash)
				{
					lines.cachedRenderer.enabled = true;
				}
				
				yield return new WaitForSeconds(0.1f);
				
				foreach(var lines in this.cachedSpeedFlash)
				{
					lines.cachedRenderer.enabled = false;
				}
			}
		}
		
		/// <summary>
		/// Every 0.5 s it puffs both nostril sprites outward for 0.5 s. They grow from 0 to 1, move
		/// from x ±186 to ±500 and y 0 to 300, turn 10° a frame in opposite directions and fade
		/// from alpha 1 to 0.
		/// </summary>
		public IEnumerator coBreath()
		{
			while(this.m_Breath)
			{
				yield return new WaitForSeconds(0.5f);
				
				float t = 0.0f;
				
				var duration = 0.5f;

				this.cachedBreathLeft.cachedTransform.localEulerAngles = Vector3.zero;
				this.cachedBreathRight.cachedTransform.localEulerAngles = Vector3.zero;
				
				while(t < duration)
				{
					t += Time.deltaTime;
					if(t >= duration)
					{
						t = duration;
					}
					
					
					while(this.paused)
					{
						yield return 0;
					}
					
					var val = tk2dEasing.Ease(0.0f, 1.0f, t / duration);
					
					var val2 = tk2dEasing.Ease(-186f, -500f, t / duration);
					
					var val3 = tk2dEasing.Ease(0.0f, 300.0f, t / duration);
					
					var val4 = tk2dEasing.Ease(1f, 0f, t / duration);
					
					var val5 = tk2dEasing.Ease(186.0f, 500.0f, t / duration);
					
					this.cachedBreathLeft.cachedTransform.localScale = new Vector3(val, val, val);
					this.cachedBreathLeft.cachedTransform.localPosition = new Vector3(val2, val3, this.cachedBreathLeft.cachedTransform.localPosition.z);
					
					this.cachedBreathLeft.cachedTransform.Rotate(0.0f, 0.0f, -10.0f);
					
					this.cachedBreathLeft.color = new Color(this.cachedBreathLeft.color.r, this.cachedBreathLeft.color.g, this.cachedBreathLeft.color.b, val4);

					this.cachedBreathRight.cachedTransform.localScale = new Vector3(val, val, val);
					this.cachedBreathRight.cachedTransform.localPosition = new Vector3(val5, val3, this.cachedBreathRight.cachedTransform.localPosition.z);
					
					this.cachedBreathRight.cachedTransform.Rotate(0.0f, 0.0f, 10.0f);
					
					this.cachedBreathRight.color = new Color(this.cachedBreathRight.color.r, this.cachedBreathRight.color.g, this.cachedBreathRight.color.b, val4);
					
					yield return 0;
				}
			}
		}
		
		//This animates the meter hich tells the user how long they stay in mad mad mode
		private IEnumerator coUseRage(float used, float duration)
		{			
			var t = 0.0f;
			
			// For example, if size.x were 279 and the gauge full, original would be 279, and used
			// -279 would take borderRight from 1 to 0 over the duration.
			var original = this.cachedRageGauge.borderRight * this.cachedRageGauge.size.x;
			
			var finalValue = original + used;
			
			while(t < duration)
			{
				t += Time.deltaTime;
				if(t >= duration)
				{
					t = duration;
				}

				while(this.paused)
				{
					yield return 0;
				}
				
				var val = tk2dEasing.Ease(original / this.cachedRageGauge.size.x, finalValue / this.cachedRageGauge.size.x, t / duration);
				
				this.cachedRageGauge.borderRight = val;
				
				this.cachedRageGauge.Build();
				
				yield return 0;
			}
		}
		
		/// <summary>
		/// Grows and shrinks the sprite over 0.5 s each way and hides it. It does this once when
		/// repitive is false, or keeps repeating while rageOn stays set.
		/// </summary>
		private IEnumerator coScaleSprite(tk2dSprite sprite, bool repitive)
		{
			if(repitive == false)
			{
				var t = 0.0f;
				
				var duration = 0.5f;
				
				sprite.cachedRenderer.enabled = true;
				
				while(t < duration)
				{
					t += Time.deltaTime;
					if(t >= duration)
					{
						t = duration;
					}
					
					var val = tk2dEasing.Ease(0.0f, 1.0f, t / duration);
					
					sprite.cachedTransform.localScale = new Vector3(val, val, val);
					
					yield return 0;
				}
				
				t = 0.0f;
				
				while(t < duration)
				{
					t += Time.deltaTime;
					if(t >= duration)
					{
						t = duration;
					}
					
					var val = tk2dEasing.Ease(1.0f, 0.0f, t / duration);
					
					sprite.cachedTransform.localScale = new Vector3(val, val, val);
					
					yield return 0;
				}
				
				sprite.cachedRenderer.enabled = false;
			}
			else
			{
				while(this.rageOn)
				{
					var t = 0.0f;
					
					var duration = 0.5f;
					
					sprite.cachedRenderer.enabled = true;
					
					while(t < duration)
					{
						t += Time.deltaTime;
						if(t >= duration)
						{
							t = duration;
						}
						
						var val = tk2dEasing.Ease(0.0f, 1.0f, t / duration);
						
						sprite.cachedTransform.localScale = new Vector3(val, val, val);
						
						yield return 0;
					}
					
					t = 0.0f;
					
					while(t < duration)
					{
						t += Time.deltaTime;
						if(t >= duration)
						{
							t = duration;
						}
						
						var val = tk2dEasing.Ease(1.0f, 0.0f, t / duration);
						
						sprite.cachedTransform.localScale = new Vector3(val, val, val);
						
						yield return 0;
					}
					
					sprite.cachedRenderer.enabled = false;
				}
			}
		}
		
		/// <summary>
		/// Widens the gauge by addition, doubled with rage boost, over 0.1 s. For example, with
		/// size.x 200 and borderRight 0.5, a human adds 10 and takes borderRight to 0.55. It does
		/// nothing once the gauge is already full width.
		/// </summary>
		private IEnumerator coAnimateRageGauge(float addition)
		{
			var t = 0.0f;
			
			var duration = 0.1f;
			
			var original = this.cachedRageGauge.borderRight * this.cachedRageGauge.size.x;
			
			var finalValue = original + (this.rageBoost == true ? addition * 2 : addition);
			
			if(original < this.cachedRageGauge.size.x)
			{
				var eased = original / this.cachedRageGauge.size.x;
				
				while(t < duration)
				{
					t += Time.deltaTime;
					if(t >= duration)
					{
						t = duration;
					}
					
					var val = tk2dEasing.Ease(original / this.cachedRageGauge.size.x, finalValue / this.cachedRageGauge.size.x, t / duration);
					
					// Only the step since the last frame is added, so tweens that overlap add up.
					this.cachedRageGauge.borderRight += val - eased;
					eased = val;
					
					// On reaching 1 it enables the rage button and sets the full, rageOn and
					// sparks state. rageOn then blocks later additions at their callers.
					if(this.cachedRageGauge.borderRight >= 1.0f)
					{
						this.rageBull.enabled = true;
						this.isRageButtonOn = true;
						this.full = true;
						this.rageOn = true;

						this.StartCoroutine(this.coScaleSprite(this.cachedSmallRageGlow, true));

						this.sparksEffect.emit = true;
					}
					
					this.cachedRageGauge.Build();
					
					yield return 0;
				}
			}
		}
		
		/// <summary>
		/// Shows the bonus's "-collectible" icon and eases the bar by addition over the given
		/// duration. It then hides the bar and resets borderRight to 1 so the next bonus starts
		/// full.
		/// </summary>
		private IEnumerator coAnimatePickUpProgress(float addition, float duration, string pickUpName)
		{
			var pickUpIcon = this.cachedPickUpProgress.cachedTransform.FindChild("PickUp").GetComponent<tk2dSprite>();
			var background = this.cachedPickUpProgress.cachedTransform.FindChild("Background").GetComponent<tk2dSlicedSprite>();

			pickUpIcon.spriteId = pickUpIcon.GetSpriteIdByName(pickUpName + "-collectible");

			pickUpIcon.cachedRenderer.enabled = background.cachedRenderer.enabled = this.cachedPickUpProgress.cachedRenderer.enabled = true;
			
			var t = 0.0f;
			
			var original = this.cachedPickUpProgress.borderRight * this.cachedPickUpProgress.size.x;
			
			var finalValue = original + addition;
			
			while(t < duration)
			{
				t += Time.deltaTime;
				if(t >= duration)
				{
					t = duration;
				}

				while(this.paused)
				{
					yield return 0;
				}
				
				var val = tk2dEasing.Ease(original / this.cachedPickUpProgress.size.x, finalValue / this.cachedPickUpProgress.size.x, t / duration);
				
				this.cachedPickUpProgress.borderRight = val;
				
				this.cachedPickUpProgress.Build();
				
				yield return 0;
			}

			pickUpIcon.cachedRenderer.enabled = background.cachedRenderer.enabled = this.cachedPickUpProgress.cachedRenderer.enabled = false;
			
			this.cachedPickUpProgress.borderRight = 1.0f;
		}
		
		/// <summary>
		/// Shows the skull's glow for one second of scaled time (two 0.5 s waits), hides it and
		/// puts the parent SkullController into its collected state.
		/// </summary>
		private IEnumerator coScaleSkullSprite(tk2dSprite sprite)
		{
			var t = 0.0f;
			
			var duration = 0.5f;
			
			sprite.cachedRenderer.enabled = true;
			
			while(t < duration)
			{
				t += Time.deltaTime;
				if(t >= duration)
				{
					t = duration;
				}
				
				yield return 0;
			}
			t = 0.0f;
			
			while(t < duration)
			{
				t += Time.deltaTime;
				if(t >= duration)
				{
					t = duration;
				}
				
				yield return 0;
			}
			
			sprite.cachedRenderer.enabled = false;
			
			var skull = sprite.cachedTransform.parent.GetComponent<SkullController>();
			skull.stateMachine.ChangeState(Singleton<SkullCollected>.Instance);
		}
		
		/// <summary>
		/// Does the same as coScaleSkullSprite for food, moving the parent FoodController to its
		/// collected state.
		/// </summary>
		private IEnumerator coScaleFoodSprite(tk2dSprite sprite)
		{
			var t = 0.0f;
			
			var duration = 0.5f;
			
			sprite.cachedRenderer.enabled = true;
			
			while(t < duration)
			{
				t += Time.deltaTime;
				if(t >= duration)
				{
					t = duration;
				}
				
				yield return 0;
			}
			
			t = 0.0f;
			
			while(t < duration)
			{
				t += Time.deltaTime;
				if(t >= duration)
				{
					t = duration;
				}
				
				yield return 0;
			}
			
			sprite.cachedRenderer.enabled = false;
			
			var food = sprite.cachedTransform.parent.GetComponent<FoodController>();
			food.stateMachine.ChangeState(Singleton<FoodCollected>.Instance);
		}
		
		/// <summary>
		/// Stops the running music, disables weapons, humans and their animation, stops the level
		/// and sets paused, which makes the coroutines hold.
		/// </summary>
		public void Pause()
		{			
			if(SoundManager.Current)
			{
				SoundManager.Current.StopMusicBullRunning();
			}
			
			//For pausing the game. When come back from paused adventure
			foreach(var weapon in this.GetAllWeapons())
			{
				weapon.enabled = false;
			}
			
			foreach(var human in this.GetAllHumans())
			{	
				human.enabled = false;
				// Humans are also marked not alive, and Resume marks them alive again.
				human.isAlive = false;
			}
			
			foreach(var human in this.GetAllHumansAnimation())
			{
				human.enabled = false;
			}
			
			this.level.enabled = false;
			this.paused = true;
		}
		
		/// <summary>
		/// Reverses Pause by restarting the music, re-enabling entities and the level, and clearing
		/// paused.
		/// </summary>
		public void Resume()
		{
			if(SoundManager.Current)
			{
				SoundManager.Current.PlayMusicBullRunning();
			}
			
			foreach(var weapon in this.GetAllWeapons())
			{
				weapon.enabled = true;
			}
			
			foreach(var human in this.GetAllHumans())
			{	
				human.enabled = true;
				human.isAlive = true;
			}
			
			foreach(var human in this.GetAllHumansAnimation())
			{
				human.enabled = true;
			}
			
			this.level.enabled = true;
			this.paused = false;
		}
		
		/// <summary>
		/// When the app is paused mid-game it saves PlayerPrefs, and it opens the pause menu unless
		/// play is already paused.
		/// </summary>
		private void OnApplicationPause()
		{
			if(this.gameHasBegun == true)
			{
				PlayerPrefs.Save();
				
				if(this.paused == false)
				{
					StartCoroutine(cachedGUI.PausePressed(null));
				}
			}
		}
		
		//This is to kill us when we fall down a hole.
		public void GameOverHole(BaseEntity entity)
		{
			var hole = (HoleController)entity;
			
			PlaySound("fell-in-hole", 0.5f);
			
			hole.stateMachine.ChangeState(Singleton<HoleCollected>.Instance);

			if(SoundManager.Current)
			{
				SoundManager.Current.StopMusicBullRunning();
			}
			
			// String-based StopCoroutine only affects coroutines started by name, as these are.
			this.StopCoroutine("coAnimateBull");
			this.StopCoroutine("coBreath");
			this.StopCoroutine("coSpeedFlash");
			
			foreach(var weapon in this.GetAllWeapons())
			{
				weapon.enabled = false;
			}
			
			foreach(var human in this.GetAllHumans())
			{	
				human.enabled = false;
			}
			
			// The green splat scales in and out over 0.25 s while coBullDied lowers the bull.
			this.StartCoroutine(coScaleHitAsset(this.cachedBullHitGreenSplat, 0.25f));
			this.StartCoroutine(this.coBullDied());
			
			this.level.m_LayerSpeeds[0] = 0.0f;
			this.level.m_LayerSpeeds[2] = 0.0f;
			this.level.m_LayerSpeeds[1] = 0.0f;
			this.level.m_LayerSpeeds[4] = 0.0f;
			this.level.m_LayerSpeeds[5] = 0.0f;
			this.level.m_LayerSpeeds[3] = 0.0f;
			
			this.level.enabled = false;
			
			GameManager.Current.backID = 0;

			//Runner says he is dead.
			this.cachedGUI.PlayerDead();
		}
		
		/// <summary>
		/// Drops the bull from y -490 to -850 over 0.25 s.
		/// </summary>
		private IEnumerator coBullDied()
		{
			var t = 0.0f;
			var dur = 0.25f;
			while(t < dur)
			{
				t += Time.deltaTime;
				if(t >= dur)
				{
					t = dur;
				}
				var val = tk2dEasing.Ease(-490f, -850f, t/dur);
				this.cachedTransform.localPosition = new Vector3(this.cachedTransform.localPosition.x, val, this.cachedTransform.localPosition.z);
				
				yield return 0;
			}
			
		}
		
		// Total sum game over
		public void GameOver()
		{
			if(SoundManager.Current)
			{
				SoundManager.Current.StopMusicBullRunning();
			}
			
			this.StopCoroutine("coAnimateBull");
			this.StopCoroutine("coBreath");
			this.StopCoroutine("coSpeedFlash");
			
			foreach(var weapon in this.GetAllWeapons())
			{
				weapon.enabled = false;
			}
			
			foreach(var human in this.GetAllHumans())
			{	
				human.enabled = false;
			}
			
			this.level.m_LayerSpeeds[0] = 0.0f;
			this.level.m_LayerSpeeds[2] = 0.0f;
			this.level.m_LayerSpeeds[1] = 0.0f;
			this.level.m_LayerSpeeds[4] = 0.0f;
			this.level.m_LayerSpeeds[5] = 0.0f;
			this.level.m_LayerSpeeds[3] = 0.0f;
			
			this.level.enabled = false;
			
			GameManager.Current.backID = 0;

			this.cachedGUI.PlayerDead();
		}
		
		/// <summary>
		/// Lives are rebuilt from all three icons and lifesLost is cleared. coStart then
		/// rebuilds lifesAvailable afresh.
		/// </summary>
		public void ContinuePlaying()
		{
			foreach(var life in this.cachedLifes)
			{
				life.cachedRenderer.enabled = true;
				
				life.cachedSprite.spriteId = life.cachedSprite.GetSpriteIdByName("Bull-life-hi");
				
				lifesAvailable.Add(life);
			}
			
			this.hornButton.enabled = true;
			
			this.animate = true;
			
			// The bull is placed back at y -490, the low end of its bob.
			this.cachedTransform.localPosition = new Vector3(this.cachedTransform.localPosition.x, -490, this.cachedTransform.localPosition.z);
			
			this.enabled = true;
			
			lifesLost.Clear();
			
			this.animate = true;
			
			this.level.enabled = true;
			
			foreach(var human in this.GetAllHumans())
			{
				human.isAlive = true;
				human.cachedHuman.enabled = true;
			}
			
			// Passing false leaves out the begin-text fade and the second start of the bend loops.
			// coStart also rebuilds lifesAvailable.
			StartCoroutine(this.coStart(false));
			
			StartCoroutine("coBreath");
		}
		
		/// <summary>
		/// Moves the bull and camera by bullSpeed toward the given side and sets the six layer
		/// speeds. right true moves +x with positive speeds, and false moves -x with negative
		/// speeds. The bull stops at ±400 and the camera at ±200.
		/// </summary>
		private void Run(bool right)
		{
			// check if we are allowed to move the character
			if (animate)

			{

				if(!right)

				{

					// canScroll comes from the previous call, so the layers keep scrolling for one
					// more call after the bull reaches its limit.
					if(this.canScroll)

					{
						
							// now then, what speed things are going to move at
						this.level.m_LayerSpeeds[0] = this.nitroBoost ? -10.0f : -5.0f;
						this.level.m_LayerSpeeds[2] = this.nitroBoost ? -20.0f : -10.0f;
						this.level.m_LayerSpeeds[1] = this.nitroBoost ? -15.0f : -7.5f;
						this.level.m_LayerSpeeds[4] = this.nitroBoost ? -12.5f : -6.5f;
						this.level.m_LayerSpeeds[5] = this.nitroBoost ? -11.5f : -5.5f;
						this.level.m_LayerSpeeds[3] = this.nitroBoost ? -30.0f : -15.0f;
					}
					else
					{
						this.level.m_LayerSpeeds[0] = 0.0f;
						this.level.m_LayerSpeeds[2] = 0.0f;
						this.level.m_LayerSpeeds[1] =  0.0f;
						this.level.m_LayerSpeeds[3] = 0.0f;
						this.level.m_LayerSpeeds[4] = 0.0f;
						this.level.m_LayerSpeeds[5] = 0.0f;
					}
					
					// Once x passes -400, canScroll turns false and the bull stops, but the camera
					// keeps following until -200.
					if(this.cachedTransform.localPosition.x > -400.0f)
					{
						this.canScroll = true;
						this.cachedTransform.localPosition += new Vector3(-this.cachedBullSpeed, 0.0f, 0.0f);
					}
					else
					{
						this.canScroll = false;
					}

					if(this.cachedGameMaster.cachedPersCam.transform.localPosition.x > -200)
					{
						this.cachedGameMaster.cachedPersCam.transform.localPosition += new Vector3(-this.cachedBullSpeed, 0.0f, 0.0f);
					}
				}
			
				else

				{


					if(this.canScroll)

					{
						this.level.m_LayerSpeeds[0] = this.nitroBoost ? 10.0f : 5.0f;
						this.level.m_LayerSpeeds[2] = this.nitroBoost ? 20.0f : 10.0f;
						this.level.m_LayerSpeeds[1] = this.nitroBoost ? 15.0f : 7.5f;
						this.level.m_LayerSpeeds[4] = this.nitroBoost ? 12.5f : 6.5f;
						this.level.m_LayerSpeeds[5] = this.nitroBoost ? 11.5f : 5.5f;
						this.level.m_LayerSpeeds[3] = this.nitroBoost ? 30.0f : 15.0f;
					}
					else
					{
						this.level.m_LayerSpeeds[0] = 0.0f;
						this.level.m_LayerSpeeds[2] = 0.0f;
						this.level.m_LayerSpeeds[1] =  0.0f;
						this.level.m_LayerSpeeds[3] = 0.0f;
						this.level.m_LayerSpeeds[4] = 0.0f;
						this.level.m_LayerSpeeds[5] = 0.0f;
					}

					if(this.cachedTransform.localPosition.x < 400.0f)
					{
						this.canScroll = true;
						this.cachedTransform.localPosition += new Vector3(this.cachedBullSpeed, 0.0f, 0.0f);
					}
					else
					{
						this.canScroll = false;
					}

					if(this.cachedGameMaster.cachedPersCam.transform.localPosition.x < 200)
					{
						this.cachedGameMaster.cachedPersCam.transform.localPosition += new Vector3(this.cachedBullSpeed, 0.0f, 0.0f);
					}
				}	
			}
			else
			{
				this.level.m_LayerSpeeds[0] = 0.0f;
				this.level.m_LayerSpeeds[2] = 0.0f;
				this.level.m_LayerSpeeds[1] = 0.0f;
				this.level.m_LayerSpeeds[3] = 0.0f;
				this.level.m_LayerSpeeds[4] = 0.0f;
				this.level.m_LayerSpeeds[5] = 0.0f;
			}
		}
		
		/// <summary>
		/// Scales the sideways reading by the step time and TiltSpeed. Above 0.0075 in size it
		/// runs, and below 0.005 it stops all layers. Between these values it leaves the last layer
		/// speeds in place, which keeps the bull from flickering between running and stopping.
		/// While canTilt is false it changes nothing.
		/// </summary>
		private void TiltControl()
		{
			//Grab the X component of the Accelerometer Input
			tiltAngle = -Input.acceleration.x;
			tiltAngle *= Time.deltaTime;
			tiltAngle *= TiltSpeed;
			if(this.canTilt == true)
			{
				if (animate)

				{
					// A reading tilted one way (tiltAngle below -0.0075) calls Run(true), and the
					// other way calls Run(false).
					if (tiltAngle < -0.0075f)
					{
						this.isRight = false;
						this.canMove = true;
						this.Run(true);
					}
					else if (tiltAngle > 0.0075f)
					{
						this.isRight = true;
						this.canMove = true;
						this.Run(false);
					}

					if(tiltAngle > -0.005f && tiltAngle < 0.005f)
					{
						this.canMove = false;
						this.level.m_LayerSpeeds[0] = 0.0f;
						this.level.m_LayerSpeeds[1] = 0.0f;
						this.level.m_LayerSpeeds[2] = 0.0f;
						this.level.m_LayerSpeeds[3] = 0.0f;
						this.level.m_LayerSpeeds[4] = 0.0f;
						this.level.m_LayerSpeeds[5] = 0.0f;
					}
				}
				else
				{
						canMove = false;
						this.level.m_LayerSpeeds[0] = 0.0f;
						this.level.m_LayerSpeeds[1] = 0.0f;
						this.level.m_LayerSpeeds[2] = 0.0f;
						this.level.m_LayerSpeeds[3] = 0.0f;
						this.level.m_LayerSpeeds[4] = 0.0f;
						this.level.m_LayerSpeeds[5] = 0.0f;
				}
			}
		}
		
		/// <summary>
		/// Runs toward the first touch's world position. A touch right of xLimit runs right, and
		/// one left of it runs left. A touch at exactly xLimit does nothing.
		/// </summary>
		private void SwipeControl()
		{
			if(Input.touchCount > 0)
			{
				Touch touch = Input.GetTouch(0);
				//These are the new scripts for touch. It draws an arrow, but is better suited to Virtual Joystick style.
				Vector3 dir = Camera.main.ScreenToWorldPoint(touch.position);
				
				//Production of an arrow based on the distance between where the bull is located and where we touch the screen.
				directionVector = new Vector2(dir.x - this.cachedTransform.localPosition.x, (dir.y - this.cachedTransform.localPosition.y));
				
				if(dir.x > xLimit)
				{
					Run(true);
				}
				else if(dir.x < xLimit)
				{
					Run(false);
				}
			}
		}
		
		/// <summary>
		/// On phones and the Windows player it uses the chosen controls and watches forward tilt
		/// for jumps. Elsewhere it uses arrow keys or touch, plus keys that start the bends and the
		/// breath loop.
		/// </summary>
		private void FixedUpdate()
		{
			//A constraint to remove key controls from a device.
			if(Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.WindowsPlayer)
			{
				switch(this.controlType)
				{
				case ControlsType.Tilt:
					this.TiltControl();
					break;
				case ControlsType.Swipe:
					this.SwipeControl();
					break;
				}
				//as adding this into TiltControl would be silly.
				this.tiltAngleZ = Input.acceleration.z;
				
				// Any reading that differs from the baseline counts toward recalibration, and only
				// readings above it count toward jumpTime.
				if(tiltAngleZ != originalZ)
				{
					recalibrateTime += Time.deltaTime;
					if(tiltAngleZ > originalZ)
					{
						jumpTime += Time.deltaTime;
					}
					else
					{
						jumpTime = 0.0f;
					}
				}
				else
				{
					recalibrateTime = 0.0f;
				}

				if(this.recalibrateTime > 1.0f)
				{
					this.originalZ = this.tiltAngleZ;
					this.recalibrateTime = 0.0f;
				}
				
				// A jump needs a quick jolt. On the first step above the baseline, jumpTime is one
				// step (0.02 s for example), so a reading 0.5 above the baseline within 0.1 s
				// fires Jump.
				if(this.jumpTime < 0.1f)
				{
					if(tiltAngleZ > originalZ + 0.5f && isJumping == false)
					{
						this.Jump(null);
					}
				}
			}
			else
			{
				switch(this.controlType)
				{
				case ControlsType.Tilt:
					if(this.canTilt == true)
					{
						if(Input.GetKey(KeyCode.RightArrow))
						{
							this.Run(true);
						}
						
						if(Input.GetKey(KeyCode.LeftArrow))
						{
							this.Run(false);
						}
					}
					break;
				case ControlsType.Swipe:
					this.SwipeControl();
					break;
				}
				
				// normal hump
				if(Input.GetKeyUp(KeyCode.Y))
				{
					this.StartCoroutine(this.cachedGameMaster.YMovement(1.0f, UnityEngine.Random.Range(-1.0f, 1.0f)));
				}
				
				if(Input.GetKeyUp(KeyCode.X))
				{
					this.StartCoroutine(this.cachedGameMaster.XMovement(1.0f, UnityEngine.Random.Range(-1.0f, 1.0f)));
				}
				
				if(Input.GetKeyUp(KeyCode.B))
				{
					this.StartCoroutine("coBreath");
				}
			}
		}
		
		/// <summary>
		/// These helpers search the scene with FindObjectsOfType on every call and return only
		/// active objects, so callers work on a fresh array each time.
		/// </summary>
		private HumanController[] GetAllHumans()
		{
			var humans = (HumanController[])FindObjectsOfType(typeof(HumanController));
			return humans;
		}
		
		private WeaponController[] GetAllWeapons()
		{
			var humans = (WeaponController[])FindObjectsOfType(typeof(WeaponController));
			return humans;
		}
		
		private Human[] GetAllHumansAnimation()
		{
			Human[] humans = (Human[])FindObjectsOfType(typeof(Human));
			return humans;
		}
		
		private FoodController[] GetAllFoods()
		{
			FoodController[] foods = (FoodController[])FindObjectsOfType(typeof(FoodController));
			return foods;
		}
}
