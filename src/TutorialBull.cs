/*
 * Runs the player bull through a guided tutorial. Start takes the resting z acceleration as a
 * baseline. It then builds the running scene and freezes it with Pause, and BeginTutorial starts
 * the first of four stages: steer right, steer left, jump, and avoid a weapon. Each stage resumes
 * play, waits for a counter, pauses again and sets the feedback button's messageName to the method
 * that starts the next stage. FixedUpdate turns tilt, touch or arrow keys into Run calls and a
 * quick rise in z into a jump, while the private rightTilt, leftTilt and jump flags decide which
 * moves count. OnTriggerEnter sends each touched entity to a scoring, rage-gauge, pickup or effect
 * handler, and most animations are coroutines that stall while the shared paused flag is set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

    
    /// <summary>
    /// Expects to sit two levels below the GameMaster object, with children such as Head,
    /// Head/Ring, Back, Head/BreathLeft and Head/BreathRight that the cached properties look up by
    /// path.
    /// </summary>
    public class TutorialBull : MonoBehaviour
    {
        /// <summary>
        /// Scales the per-step x tilt reading before FixedUpdate compares it with the steering
        /// thresholds; a larger value makes smaller tilts steer.
        /// </summary>
        public float TiltSpeed = 5f;
        public float tiltSpeedZ = 5f;
        /// <summary>
        /// Its m_LayerSpeeds entries 0 to 5 are written directly by coStart, Run and FixedUpdate,
        /// so the level needs at least six layers.
        /// </summary>
        public TiledLevelController level;
        public float tiltAngle = 0;
        public float tiltAngleZ = 0;
        /// <summary>
        /// Baseline z acceleration that a jump flick is measured against; taken in Start and
        /// replaced in FixedUpdate whenever the reading has differed from it for more than a
        /// second.
        /// </summary>
        public float originalZ;
        public bool isRight;
        public bool canMove;
        public bool canTilt = true;
        public float moveSpeed;
        /// <summary>
        /// Multiplies the points for humans and food and the value shown in the coin ScreenFlash;
        /// the attack-zone payout in coComeBackFromAttackZone is added unscaled.
        /// </summary>
        public float scoreMultiplier = 1f;
        /// <summary>
        /// When true, every parallax layer speed that Run sets while steering is doubled.
        /// </summary>
        public bool nitroBoost;
        /// <summary>
        /// Run switch: coAnimateBull, coAnimateExtraBulls and coSpeedFlash loop while it is true,
        /// and Run only zeroes the layer speeds while it is false. coStart sets it.
        /// </summary>
        public bool animate;
        /// <summary>
        /// Disabled by Pause and re-enabled by Resume; coTutorialBegin also sets its
        /// increaseSpeedBy to 0 once coStart has run.
        /// </summary>
        public CloudTiler tileMover;
        /// <summary>
        /// Start subscribes Jump to its ButtonUpEvent; the jump and avoid stages enable it while
        /// they wait and disable it again when they finish.
        /// </summary>
        public tk2dButton hornButton;
        /// <summary>
        /// Rage button: StartGame shows it and points its message at Rage on this object, and
        /// coAnimateRageGauge enables it when the gauge fills.
        /// </summary>
        public tk2dButton rageBull;
        public float rageDuration = 10f;
        /// <summary>
        /// Loop condition for coBreath. It starts true and this class does not change it, so a
        /// started coBreath keeps cycling.
        /// </summary>
        private bool m_Breath = true;
        /// <summary>
        /// Hand-off from PickupCollected to pickUpCollected: set to the touched pickup's transform
        /// name just before that coroutine starts, which reads it before its first yield.
        /// </summary>
        public string pickUpNameString;
        /// <summary>
        /// Free pickup slots in fill order. StartGame appends the three cachedPickups, and
        /// pickUpCollected moves index 0 into pickUpsUsed.
        /// </summary>
        public List<tk2dGuiElement> pickUpsAvailable = new List<tk2dGuiElement>();
        public List<tk2dGuiElement> pickUpsUsed = new List<tk2dGuiElement>();
        /// <summary>
        /// Number of slots filled so far. pickUpCollected multiplies it by -55 to give each newly
        /// filled slot its own resting angle.
        /// </summary>
        public int pickupsCollected;
        /// <summary>
        /// Filled by coStart, which appends the three cachedLifes and shows them each time it runs.
        /// </summary>
        public List<tk2dGuiElement> lifesAvailable = new List<tk2dGuiElement>();
        private List<tk2dGuiElement> lifesLost = new List<tk2dGuiElement>();
        public float score = 0f;
        public int humansKilled = 0;
        /// <summary>
        /// Local y range of the bob in coAnimateBull: each half-cycle eases between -490 and -445,
        /// a 45-unit rise and fall.
        /// </summary>
        public float m_BullHigestY = -445;
        public float m_BullLowestY = -490;
        /// <summary>
        /// full, isRageButtonOn and rageOn are all set together when the gauge reaches 1.
        /// </summary>
        public bool full = false;
        private bool isRageButtonOn;
        public bool paused;
        /// <summary>
        /// While true, coins, food and human hits stop adding to the rage gauge, and
        /// coScaleSprite's repeating glow pulse keeps looping.
        /// </summary>
        public bool rageOn;
        public bool ragingBull;
        public int coins;
        /// <summary>
        /// When true, coAnimateRageGauge adds twice the requested amount.
        /// </summary>
        public bool rageBoost;
        /// <summary>
        /// Horizontal step per Run call, read through cachedBullSpeed. At 10 units a step the bull
        /// needs 40 calls to go from x 0 to its 400 limit.
        /// </summary>
        private float bullSpeed = 10;

        public ParticleEmitter bloodEffect;
        public ParticleEmitter trampledEffect;
        public ParticleEmitter jumpEffect;
        public ParticleEmitter sparksEffect;
        /// <summary>
        /// Gates weapon hits in OnTriggerEnter; it starts true.
        /// </summary>
        private bool canHitHole = true;
        public bool punching = false;
        /// <summary>
        /// Stage gate: Run moves the bull right only while rightTilt is true and left only while
        /// leftTilt is true, so a direction whose flag is off ignores all input.
        /// </summary>
        private bool rightTilt = false;
        /// <summary>
        /// Tutorial progress: CoinCollected adds to it only while rightTilt is on, and stage one
        /// waits for it to reach 1. leftCoinsCollected works the same way for leftTilt.
        /// </summary>
        private int rightCoinsCollected;
        private bool leftTilt = false;
        private int leftCoinsCollected;
        /// <summary>
        /// Does not block jumping; it only decides whether a finished coJump adds to jumpCount,
        /// which stage three waits on.
        /// </summary>
        private bool jump = false;
        private int jumpCount;
        private bool avoidWeapons = false;
        /// <summary>
        /// True from the start of coJump until its landing; FixedUpdate will not start a flick jump
        /// while it is set.
        /// </summary>
        public bool isJumping;
        /// <summary>
        /// Whether the bull was inside its ±400 x range on the previous Run call. Run sets the
        /// layer speeds from this old value before updating it.
        /// </summary>
        public bool canScroll;
        public int attackZones;
        /// <summary>
        /// normal and normal2, or crate and crate2, are put on a food's two effect renderers in
        /// FoodCollected, depending on whether the food is a crate.
        /// </summary>
        public Material stompingMat;
        public Material coinCollected;
        public Material normal;
        public Material normal2;
        public Material crate;
        public Material crate2;
        private Transform m_Transform;
        private tk2dSprite m_Back;
        private tk2dSprite m_Head;
        private tk2dSprite m_Ring;
        private tk2dSprite m_RightArm;
        private tk2dSprite m_LeftArm;
        private tk2dGuiElement[] m_ChangeableAssets;
        private GameMaster m_GameMaster;
        private BoxCollider m_Collider;
        private CustomGUI m_GUI;
        private tk2dGuiElement[] m_Pickups;
        private tk2dGuiElement[] m_Lifes;
        private tk2dGuiElement[] m_LeftSideBull;
        private tk2dGuiElement[] m_RightSideBull;
        private tk2dSprite m_RageGlow;
        private tk2dSlicedSprite m_RageGauge;
        private tk2dSprite m_PunchEffect;
        private tk2dSprite m_BreathLeft;
        private tk2dSprite m_BreathRight;
        private tk2dSprite m_TextSprite;
        private tk2dSprite m_ScoreSprite;
        private tk2dGuiElement[] m_RageAssets;
        private tk2dSprite[] m_SpeedFlash;
        private tk2dSprite m_SmallRageGlow;
        private tk2dSprite m_HornSmallGlow;
        private FourVertexGradient m_HumanFlash;
        private FourVertexGradient m_CoinFlash;
        private FourVertexGradient m_FoodFlash;
        private tk2dSprite m_HumanHitSplatter;
        private tk2dSprite m_BullHitSplatter;
        private tk2dSprite m_BullHitSplat;
        private tk2dSprite m_BullHitGreenSplat;
        private tk2dGuiElement[] m_HatSelection;
        private tk2dSprite m_Hat;
        private tk2dSprite m_HumanHead;
        private FourVertexGradient m_BigFade;
        private tk2dTextMesh m_CountdownText;
        private tk2dSlicedSprite m_PickUpProgress;
        /// <summary>
        /// Seconds the z reading has stayed above the baseline; any lower reading resets it to 0. A
        /// flick only starts a jump while this is under 0.1 s.
        /// </summary>
        public float jumpTime=0f;
        /// <summary>
        /// Seconds the z reading has differed from the baseline; once past 1 s the baseline moves
        /// to the current reading.
        /// </summary>
        public float recalibrateTime=0f;
        private tk2dTextMesh m_TutorialText;
        private tk2dButton m_TutorialButton;
        private AccelerationEvent[] accelEvents;
        public bool dressup=false;
        /// <summary>
        /// Set by coStart. It makes coAnimateBull bob the whole bull instead of only the Back
        /// sprite, and lets OnApplicationPause save and open the pause menu.
        /// </summary>
        public bool gameHasBegun=false;

        /// <summary>
        /// Runs once before the tutorial: dims the speed lines, wires the horn button to Jump,
        /// records the jump baseline, then hands control to coTutorialBegin.
        /// </summary>
        private void Start()
        {
            foreach (tk2dSprite line in cachedSpeedFlash)
            {
                // 35/255 is about 0.14 alpha; only alpha changes and each line keeps its tint.
                line.color = new Color(line.color.r, line.color.g, line.color.b, 35f/255f);
            }
            hornButton.ButtonUpEvent+=Jump;
            // The first z reading becomes the flick baseline, so jumps are measured from how the
            // device is held when the scene starts.
            tiltAngleZ = Input.acceleration.z;
            originalZ = tiltAngleZ;

            StartCoroutine(coTutorialBegin());
        }

        /// <summary>
        /// After a one-second delay it builds the live scene with coStart, then at once clears the
        /// tile scroller's speed increase, enables the level and calls Pause. Pause comes after
        /// coStart has unpaused and started the music, so the scene is shown but frozen until
        /// BeginTutorial runs.
        /// </summary>
        private IEnumerator coTutorialBegin()
        {
            yield return new WaitForSeconds(1f);
            yield return StartCoroutine(coStart(false));
            tileMover.increaseSpeedBy = 0;
            level.enabled = true;
            Pause();
        }

        /// <summary>
        /// Button callback that hides the feedback button and starts stage one; the sender is not
        /// read.
        /// </summary>
        private void BeginTutorial(tk2dButton sender)
        {
            cachedTutorialButton.enabled = false;
            StartCoroutine(coTutorialTiltRight());
        }

        /// <summary>
        /// Stage one. It moves every coin to x 550 and shows the instruction. After 1.5 s it fades
        /// the panel out over 3 s while the game is still paused, then resumes with only right
        /// steering allowed until one coin is taken. It ends paused, showing the left-steering
        /// text, with the feedback button set to RightDone.
        /// </summary>
        private IEnumerator coTutorialTiltRight()
        {
            // Each SkullController keeps its y and z but is placed at local x 550, so every coin
            // sits on the right side.
            SkullController[] skulls = GetAllCoins();
            foreach (SkullController skull in skulls)
            {
                skull.cachedTransform.localPosition = new Vector3(550f, skull.cachedTransform.localPosition.y, skull.cachedTransform.localPosition.z);
            }
            cachedTutorialText.text = "Tilt your device to the right or press the right side of the screen to steer the Bull Right.";
            cachedTutorialText.Commit();
            // This wait and the fade both run while the game is still paused from coTutorialBegin,
            // so the bull stays put while the text is read.
            yield return new WaitForSeconds(1.5f);
            float t = 0;
            float duration = 3;
            while (t < duration)
            {
                t += Time.deltaTime;
                if (t >= duration)
                {
                    t = duration;
                }
                // value eases from 1 to 0; writing it to all four channels fades the text and
                // button to transparent black.
                float value = tk2dEasing.Ease(1, 0, t / duration);
                cachedTutorialButton.color = cachedTutorialText.color = new Color(value, value, value, value);
                cachedTutorialText.Commit();
                yield return 0;
            }
            // Resume comes before rightTilt is set; during this wait leftTilt is still false, so
            // only Run(true) moves the bull.
            Resume();
            rightTilt = true;
            // Polled each frame. CoinCollected raises rightCoinsCollected only while rightTilt is
            // true; if no coin is reached, the stage keeps waiting.
            while (rightCoinsCollected < 1)
            {
                yield return 0;
            }
            // Pausing first and clearing rightTilt afterwards leaves the bull unable to steer
            // while the panel is up.
            Pause();
            cachedTutorialButton.color = cachedTutorialText.color = new Color(1, 1, 1, 1);
            cachedTutorialText.text = "Well Done! Now Tilt your device to the left or press the left side of the screen to steer the Bull Left.";
            cachedTutorialText.Commit();
            // The button gets RightDone as its message name; RightDone hides the panel and starts
            // stage two.
            cachedTutorialButton.messageName = "RightDone";
            cachedTutorialButton.enabled = true;
            rightTilt = false;
        }

        /// <summary>
        /// Feedback-button message after stage one: disables the button, sets text and button
        /// colour to all zeros and starts the left-steering stage.
        /// </summary>
        private void RightDone()
        {
            cachedTutorialButton.enabled = false;
            cachedTutorialButton.color = cachedTutorialText.color = new Color(0, 0, 0, 0);
            cachedTutorialText.Commit();
            StartCoroutine(coTutorialTiltLeft());
        }

        /// <summary>
        /// Stage two, shaped like stage one but without the text fade. Coins move to x -550, play
        /// resumes with leftTilt on, and it waits for one coin. At the end it clears both tilt
        /// flags and sets the button to LeftDone.
        /// </summary>
        private IEnumerator coTutorialTiltLeft()
        {
            SkullController[] skulls = GetAllCoins();
            foreach (SkullController skull in skulls)
            {
                skull.cachedTransform.localPosition = new Vector3(-550f, skull.cachedTransform.localPosition.y, skull.cachedTransform.localPosition.z);
            }
            Resume();
            leftTilt = true;
            while (leftCoinsCollected < 1)
            {
                yield return 0;
            }
            Pause();
            cachedTutorialButton.color = cachedTutorialText.color = new Color(1, 1, 1, 1);
            cachedTutorialText.text = "Excellent!! Now Flick your device up to make the Bull Jump.";
            cachedTutorialText.Commit();
            cachedTutorialButton.messageName = "LeftDone";
            cachedTutorialButton.enabled = true;
            leftTilt = false;
            rightTilt = false;
        }

        /// <summary>
        /// Feedback-button message after stage two: hides the panel and starts the jump stage.
        /// </summary>
        private void LeftDone()
        {
            cachedTutorialButton.enabled = false;
            cachedTutorialButton.color = cachedTutorialText.color = new Color(0, 0, 0, 0);
            cachedTutorialText.Commit();
            StartCoroutine(coTutorialTiltJump());
        }

        /// <summary>
        /// Stage three. Both steering directions and the jump flag are on and the horn button is
        /// enabled, so a horn tap or a device flick both count. After one counted jump it pauses,
        /// disables the horn, shows the weapon text and sets the button to JumpDone.
        /// </summary>
        private IEnumerator coTutorialTiltJump()
        {
            Resume();
            leftTilt = rightTilt = jump = true;
            hornButton.enabled = true;
            // jumpCount rises only when a jump lands, about 0.6 s of unpaused time after it
            // starts, so the pause always follows a landing.
            while (jumpCount < 1)
            {
                yield return 0;
            }
            Pause();
            hornButton.enabled = false;
            cachedTutorialButton.color = cachedTutorialText.color = new Color(1, 1, 1, 1);
            cachedTutorialText.text = "Awesome!! Move away from the Warning Sign to Avoid the weapons!";
            cachedTutorialText.Commit();
            cachedTutorialButton.messageName = "JumpDone";
            cachedTutorialButton.enabled = true;
            leftTilt = rightTilt = jump = false;
        }

        /// <summary>
        /// Feedback-button message after stage three: hides the panel and starts the weapon stage.
        /// </summary>
        private void JumpDone()
        {
            cachedTutorialButton.enabled = false;
            cachedTutorialButton.color = cachedTutorialText.color = new Color(0,0,0,0);
            cachedTutorialText.Commit();
            StartCoroutine(coTutorialTiltAvoid());
        }

        /// <summary>
        /// Stage four. One WeaponController is switched on in tutorial mode while the player can
        /// steer and jump. The stage waits until that weapon's weaponAvoidedTutorial reaches 2,
        /// then takes it out of tutorial mode, disables it, clears every input flag, disables the
        /// horn and sets the button to AvoidDone.
        /// </summary>
        private IEnumerator coTutorialTiltAvoid()
        {
            // Needs an active WeaponController in the scene: FindObjectOfType returns null when
            // there is none, and the next line then throws. When there are several, whichever one
            // it returns is used.
            WeaponController weapon = GetTutorialWeapon();
            weapon.isTutorial = true;
            weapon.enabled = true;
            Resume();
            leftTilt = rightTilt = jump = true;
            hornButton.enabled = true;
            // weaponAvoidedTutorial is counted by WeaponController while isTutorial is set; this
            // loop only reads it.
            while (weapon.weaponAvoidedTutorial < 2)
            {
                yield return 0;
            }
            Pause();
            weapon.isTutorial = false;
            weapon.enabled = false;
            cachedTutorialButton.color = cachedTutorialText.color = new Color(1, 1, 1, 1);
            cachedTutorialText.text = "Brilliant Job! You are now ready to get your revenge!";
            cachedTutorialText.Commit();
            cachedTutorialButton.messageName = "AvoidDone";
            cachedTutorialButton.enabled = true;
            leftTilt = rightTilt = jump = false;
            hornButton.enabled = false;
        }

        /// <summary>
        /// Feedback-button message after stage four: hides the panel and starts the exit sequence.
        /// </summary>
        private void AvoidDone()
        {
            cachedTutorialButton.enabled = false;
            cachedTutorialButton.color = cachedTutorialText.color = new Color(0, 0, 0, 0);
            cachedTutorialText.Commit();
            StartCoroutine(coTutorialFinished());
        }

        /// <summary>
        /// Leaves the tutorial. After 1.5 s it loads LoadingScene additively and plays its intro,
        /// frees the MainMenu atlas material and texture, and destroys the GameMaster hierarchy
        /// that holds this bull. It then stores Tutorial = 1 in PlayerPrefs and starts the loading
        /// scene's outro.
        /// </summary>
        private IEnumerator coTutorialFinished()
        {
            if (SoundManager.Current)
            {
                SoundManager.Current.coFadeOutMusic(0.5f);
            }
            yield return new WaitForSeconds(1.5f);
            // An additive load keeps the current scene loaded; yielding on the async operation
            // means GameObject.Find below runs only after the load completes.
            yield return Application.LoadLevelAdditiveAsync("LoadingScene");
            LoadingScene loadingScene = GameObject.Find("LoadingScene").GetComponent<LoadingScene>();
            yield return StartCoroutine(loadingScene.coAnimIn());
            // Every loaded Material with this exact name is freed with DestroyImmediate, so it is
            // gone at once rather than at the end of the frame; the texture loop below does the
            // same for the atlas texture.
            Material[] mats = (Material[])FindObjectsOfType(typeof(Material));
            for (int i = mats.Length - 1; i >= 0; i--)
            {
                if (mats[i].name.Equals("MainMenu_atlas0_material") || mats[i].name.Equals("MainMenu_atlas0_material"))
                {
                    DestroyImmediate(mats[i]);
                }
            }
            Texture[] textures = (Texture[])FindObjectsOfType(typeof(Texture));
            for (int i = textures.Length - 1; i >= 0; i--)
            {
                if (textures[i].name.Equals("MainMenu_atlas0") || textures[i].name.Equals("MainMenu_atlas0"))
                {
                    DestroyImmediate(textures[i]);
                }
            }
            // This is the same object cachedGameMaster reads from. Destroy takes effect at the end
            // of the frame, so the PlayerPrefs write and AnimOut below still run before this bull
            // is removed with the rest of the hierarchy.
            GameObject gameMaster = gameObject.transform.parent.parent.gameObject;
            Destroy(gameMaster);
            PlayerPrefs.SetInt("Tutorial",1);
            loadingScene.AnimOut(false,false);
            yield return 0;
        }

        /// <summary>
        /// Plays the clip stored under the given key in the SoundManager's sound box; with no
        /// current SoundManager it does nothing. Keys used here: CoinCollected, crate-smashed,
        /// WeaponHit, PickUpCollected and HumanHit.
        /// </summary>
        private void PlaySound(string sound)
        {
            if (SoundManager.Current)
            {
                SoundManager.Current.PlaySound(SoundManager.Current.cachedSoundBox.GetSoundForKey(sound));
            }
        }

        /// <summary>
        /// Hides and disables every hat-selection element, then counts one second of unpaused time
        /// and calls StartGame. Time is added before the paused check, so frames spent inside a
        /// pause add nothing.
        /// </summary>
        private IEnumerator coWaitBeforeStart()
        {
            foreach (tk2dGuiElement element in cachedHatSelection)
            {
                if (element.cachedButton)
                {
                    element.cachedButton.enabled = false;
                }
                if (element.cachedRenderer)
                {
                    element.cachedRenderer.enabled = false;
                }
            }
            float t = 0f;
            float duration = 1f;
            while (t < duration)
            {
                t += Time.deltaTime;
                if (t >= duration)
                {
                    t = duration;
                }
                while (paused)
                {
                    yield return 0;
                }
                yield return 0;
            }
            StartGame();
        }

        /// <summary>
        /// Entry for a full game: shows the rage button and routes its message to Rage on this
        /// object, fills pickUpsAvailable with the three pickup slots, then runs coStart and starts
        /// the breath loop.
        /// </summary>
        private void StartGame()
        {
            rageBull.cachedSprite.cachedRenderer.enabled = true;
            rageBull.targetObject = cachedTransform.gameObject;
            rageBull.messageName = "Rage";
            // Appends instead of replacing, so each call adds another three entries.
            foreach (tk2dGuiElement element in cachedPickups)
            {
                pickUpsAvailable.Add(element);
            }
            StartCoroutine(coStart(true));
            StartCoroutine(coBreath());
        }

        /// <summary>
        /// Brings the scene live in one frame. It turns on the three cameras, begins the GUI and
        /// shows its assets, unpauses, gives the layers a slow drift, and enables foods, used
        /// pickup buttons and UI buttons. It then adds and shows the lives, allows tilt, sets
        /// gameHasBegun, starts the running music and launches coAnimateBull.
        /// </summary>
        private IEnumerator coStart(bool showText)
        {
            cachedGameMaster.cachedOrthoCam.enabled = cachedGameMaster.cachedPersCam.enabled = cachedGameMaster.cachedUICam.enabled = true;
            cachedGUI.Begin();
            foreach (tk2dGuiElement element in cachedGUI.cachedUIAssets)
            {
                if (element.cachedRenderer)
                {
                    element.cachedRenderer.enabled = true;
                }
            }
            paused = false;
            // -0.5 on all six layers is the drift before any steering input; Run, or FixedUpdate's
            // tilt dead zone, overwrites these values once input is processed.
            level.m_LayerSpeeds[0] = -0.5f;
            level.m_LayerSpeeds[1] = -0.5f;
            level.m_LayerSpeeds[2] = -0.5f;
            level.m_LayerSpeeds[3] = -0.5f;
            level.m_LayerSpeeds[4] = -0.5f;
            level.m_LayerSpeeds[5] = -0.5f;
            animate = true;
            // Slots already holding a pickup get their buttons back.
            foreach (tk2dGuiElement elemt in pickUpsUsed)
            {
                if (elemt.cachedButton)
                {
                    elemt.cachedButton.enabled = true;
                }
            }
            // Every FoodController found by the scene search is enabled.
            FoodController[] foods = GetAllFoods();
            foreach (FoodController food in foods)
            {
                food.enabled = true;
            }
            foreach (tk2dGuiElement button in cachedGUI.cachedUIAssets)
            {
                if (button.cachedButton)
                {
                    button.cachedButton.enabled = true;
                }
            }
            // Each call appends the three lives again and makes their renderers visible.
            foreach (tk2dGuiElement element in cachedLifes)
            {
                lifesAvailable.Add(element);
                if (element.cachedRenderer)
                {
                    element.cachedRenderer.enabled = true;
                }
            }
            canTilt = true;
            gameHasBegun = true;
            GameManager.Current.backID = 9;
            if (SoundManager.Current)
            {
                SoundManager.Current.PlayMusicBullRunning();
            }
            // coAnimateBull loops while animate is true, so each run of coStart adds another bob
            // loop.
            StartCoroutine(coAnimateBull());
            yield return 0;
        }

        /// <summary>
        /// Sorts the touched collider by the exact runtime type of its BaseEntity, so a subclass of
        /// these controllers matches none of the branches. A collider without a BaseEntity only
        /// reaches the name check at the end.
        /// </summary>
        private void OnTriggerEnter(Collider other)
        {
            BaseEntity entity = other.GetComponent<BaseEntity>();
            // Human comes from the same collider and is used only in the HumanController branch,
            // where it must be present for Died and the respawn.
            Human human = other.GetComponent<Human>();
            if (entity)
            {
                if (entity.GetType() == typeof(FoodController))
                {
                    FoodCollected(entity);
                }
                else if (entity.GetType() == typeof(WeaponController))
                {
                    // canHitHole starts true, so weapon contact reaches BullInjured.
                    if (canHitHole)
                    {
                        BullInjured(entity);
                    }
                }
                else if (entity.GetType() == typeof(SkullController))
                {
                    CoinCollected(entity);
                }
                else if (entity.GetType() == typeof(PickUpController))
                {
                    PickupCollected(entity);
                }
                else if (entity.GetType() == typeof(HumanController))
                {
                    HumanController humanController = (HumanController)entity;
                    // Points before scoreMultiplier: Normal 100, African 300, Trucker 500, Fat
                    // 800, Small 1000. With a multiplier of 1.5 a Fat hit adds 1200. A humanType
                    // outside these five scores nothing but still counts in the kill totals below.
                    switch (humanController.humanType)
                    {
                    case HumanType.Normal:
                        AddPointsToScore(100f * scoreMultiplier);
                        GameManager.Current.normalHuman++;
                        GameManager.Current.IncreaseStat(humanController.humanType.ToString(), GameManager.Current.normalHuman);
                        break;
                    case HumanType.Fat:
                        AddPointsToScore(800f * scoreMultiplier);
                        GameManager.Current.fatHuman++;
                        GameManager.Current.IncreaseStat(humanController.humanType.ToString(), GameManager.Current.fatHuman);
                        break;
                    case HumanType.Trucker:
                        AddPointsToScore(500f * scoreMultiplier);
                        GameManager.Current.truckerHuman++;
                        GameManager.Current.IncreaseStat(humanController.humanType.ToString(), GameManager.Current.truckerHuman);
                        break;
                    case HumanType.African:
                        AddPointsToScore(300f * scoreMultiplier);
                        GameManager.Current.africanHuman++;
                        GameManager.Current.IncreaseStat(humanController.humanType.ToString(), GameManager.Current.africanHuman);
                        break;
                    case HumanType.Small:
                        AddPointsToScore(1000f * scoreMultiplier);
                        GameManager.Current.smallHuman++;
                        GameManager.Current.IncreaseStat(humanController.humanType.ToString(), GameManager.Current.smallHuman);
                        break;
                    }
                    humansKilled++;
                    GameManager.Current.HUMANS_HIT++;
                    GameManager.Current.IncreaseStat("HUMANS_HIT", GameManager.Current.HUMANS_HIT);
                    // The achievement check gets the value stored in PlayerPrefs under HUMANS_HIT,
                    // not the in-memory counter raised just above.
                    GameManager.Current.CheckAchievements(AchievementType.Human, PlayerPrefs.GetInt("HUMANS_HIT"));
                    cachedGUI.cachedHumanScoreText.text = humansKilled.ToString();
                    cachedGUI.cachedHumanScoreText.Commit();
                    // Gauge gains per event are 10 for a human, 5 for food and 2 for a coin,
                    // doubled under rageBoost. Once rageOn is set, nothing more is added.
                    if (!rageOn)
                    {
                        StartCoroutine(coAnimateRageGauge(10f));
                    }
                    human.Died();
                    trampledEffect.Emit();
                    WhichHead(humanController.humanType);
                    // The human-hit splatter is placed at the touched human's local x.
                    StartCoroutine(coFlash(cachedHumanFlash, other.transform.localPosition.x));
                    // WaitForSeconds uses scaled time and Pause does not change it, so the respawn
                    // follows two seconds later even while paused.
                    StartCoroutine(coRespawnHuman(human));
                    PlaySound("HumanHit");
                }
                else if (entity.GetType() == typeof(HoleController))
                {
                    if (canHitHole && !isJumping)
                    {
                    }
                }
            }
            else if (other.name == "Hole")
            {
            }
        }

        /// <summary>
        /// Adds an exact whole amount and redraws the score text; the attack-zone payout uses this
        /// overload.
        /// </summary>
        public void AddPointsToScore(int amount)
        {
            score += amount;
            cachedGUI.cachedScoreText.text = score.ToString();
            cachedGUI.cachedScoreText.Commit();
        }

        /// <summary>
        /// The float reaches the score through its string form and int.TryParse. A whole value such
        /// as 150 adds 150, but a fractional one such as 62.5 does not parse and adds 0.
        /// </summary>
        public void AddPointsToScore(float amount)
        {
            int addition;
            int.TryParse(amount.ToString(), out addition);
            score += addition;
            cachedGUI.cachedScoreText.text = score.ToString();
            cachedGUI.cachedScoreText.Commit();
        }

        /// <summary>
        /// Two 0.5 s phases on attack-zone counters 1 and 3. First counter 1 slides x 130 to 260
        /// while counter 3 slides 130 to 0. Then counter 3 hides and counter 1 shows amount, rising
        /// y 65 to 215 while fading. Only then is amount scored. Finally all counters hide,
        /// multiplier text shows, and counters 1 and 3 reset to (130, 65, -1), text 000. Needs at
        /// least four counters.
        /// </summary>
        public IEnumerator coComeBackFromAttackZone(int amount)
        {
            float t = 0f;
            float duration = 0.5f;
            while (t < duration)
            {
                t += Time.deltaTime;
                if (t >= duration)
                {
                    t = duration;
                }
                // Time is added before this check, so a paused stretch stalls the slide without
                // skipping ahead.
                while (paused)
                {
                    yield return 0;
                }
                float valX = tk2dEasing.Ease(130f, 260f, t / duration);
                float valY = tk2dEasing.Ease(130f, 0f, t / duration);
                cachedGUI.cachedAttackZoneBull.cachedAttackZoneCounters[1].cachedTransform.localPosition = new Vector3(valX, 65f, -1f);
                cachedGUI.cachedAttackZoneBull.cachedAttackZoneCounters[3].cachedTransform.localPosition = new Vector3(valY, 65f, -1f);
                yield return 0;
            }
            cachedGUI.cachedAttackZoneBull.cachedAttackZoneCounters[3].cachedRenderer.enabled = false;
            cachedGUI.cachedAttackZoneBull.cachedAttackZoneCounters[1].cachedText.text = amount.ToString();
            cachedGUI.cachedAttackZoneBull.cachedAttackZoneCounters[1].cachedText.Commit();
            t = 0f;
            while (t < duration)
            {
                t += Time.deltaTime;
                if (t >= duration)
                {
                    t = duration;
                }
                while (paused)
                {
                    yield return 0;
                }
                // The same value on all four channels fades the counter text to transparent black.
                float valY = tk2dEasing.Ease(1f, 0f, t / duration);
                float valPos = tk2dEasing.Ease(65, 215, t / duration);
                cachedGUI.cachedAttackZoneBull.cachedAttackZoneCounters[1].cachedTransform.localPosition = new Vector3(260f, valPos, 0f);
                cachedGUI.cachedAttackZoneBull.cachedAttackZoneCounters[1].cachedText.color = new Color(valY, valY, valY, valY);
                cachedGUI.cachedAttackZoneBull.cachedAttackZoneCounters[1].cachedText.Commit();
                yield return 0;
            }
            // amount goes through the int overload, so scoreMultiplier does not apply to it.
            AddPointsToScore(amount);
            cachedGUI.cachedObjectiveDoneEffect.Emit();
            foreach (tk2dGuiElement counter in cachedGUI.cachedAttackZoneBull.cachedAttackZoneCounters)
            {
                if (counter.cachedRenderer)
                {
                    counter.cachedRenderer.enabled = false;
                }
            }
            cachedGUI.cachedMultiplierText.cachedRenderer.enabled = true;
            cachedGUI.cachedAttackZoneBull.cachedAttackZoneCounters[1].cachedTransform.localPosition = (cachedGUI.cachedAttackZoneBull.cachedAttackZoneCounters[3].cachedTransform.localPosition = new Vector3(130f, 65f, -1f));
            cachedGUI.cachedAttackZoneBull.cachedAttackZoneCounters[1].cachedText.color = new Color(0, 1f, 0.58f, 1f);
            cachedGUI.cachedAttackZoneBull.cachedAttackZoneCounters[1].cachedText.text = "000";
            cachedGUI.cachedAttackZoneBull.cachedAttackZoneCounters[3].cachedText.text = "000";
            cachedGUI.cachedAttackZoneBull.cachedAttackZoneCounters[1].cachedText.Commit();
            cachedGUI.cachedAttackZoneBull.cachedAttackZoneCounters[3].cachedText.Commit();
        }

        /// <summary>
        /// The collider is turned off first so the same food cannot trigger again during its
        /// one-second glow. Crates get crate materials, random rotation and the smash sound; other
        /// obstacle types get the normal materials and the coin sound. Both score 50 ×
        /// scoreMultiplier and add 5 to the gauge. The food enters FoodIdle now and FoodCollected
        /// when coScaleFoodSprite ends.
        /// </summary>
        private void FoodCollected(BaseEntity entity)
        {
            FoodController food = (FoodController)entity;
            food.cachedCollider.enabled = false;
            // obstacleType is compared by its name, so only a value named exactly Crate takes the
            // crate branch.
            if (food.obstacleType.ToString() != "Crate")
            {
                food.effect1.renderer.material = normal;
                food.effect2.renderer.material = normal2;
                food.effect2.rndRotation = food.effect1.rndRotation = false;
                PlaySound("CoinCollected");
            }
            else
            {
                food.effect1.renderer.material = crate;
                food.effect2.renderer.material = crate2;
                food.effect2.rndRotation = (food.effect1.rndRotation = true);
                PlaySound("crate-smashed");
            }
            AddPointsToScore(50f * scoreMultiplier);
            if (!rageOn)
            {
                StartCoroutine(coAnimateRageGauge(5f));
            }
            StartCoroutine(coScaleFoodSprite(food.cachedGlowSprite));
            food.stateMachine.ChangeState(Singleton<FoodIdle>.Instance);
            food.effect1.Emit();
            food.effect2.Emit();
        }

        /// <summary>
        /// Hides the coin at once; after the one-second glow coScaleSkullSprite moves it to
        /// SkullCollected. It adds 2 to the gauge and counts toward every tutorial tilt flag that
        /// is on, both during the jump and avoid stages. It bumps coins and its stat, and shows a
        /// ScreenFlash of 10 × scoreMultiplier points; the score field is not changed here.
        /// </summary>
        private void CoinCollected(BaseEntity entity)
        {
            SkullController skull = (SkullController)entity;
            skull.cachedRenderer.enabled = false;
            StartCoroutine(coScaleSkullSprite(skull.cachedGlowSprite));
            if (!rageOn)
            {
                StartCoroutine(coAnimateRageGauge(2f));
            }
            if (rightTilt)
            {
                rightCoinsCollected++;
            }
            if (leftTilt)
            {
                leftCoinsCollected++;
            }
            skull.effect1.Emit();
            skull.effect2.Emit();
            PlaySound("CoinCollected");
            new ScreenFlash((10f * scoreMultiplier).ToString() + "-points");
            coins++;
            GameManager.Current.IncreaseStat("coins", coins);
        }

        /// <summary>
        /// StabbyMan weapons are knocked away through StabbyManFlyAway; every other weapon type
        /// goes back to WeaponIdle. Either way the hit sound plays; lives and score are untouched
        /// here.
        /// </summary>
        private void BullInjured(BaseEntity entity)
        {
            WeaponController weapon = (WeaponController)entity;
            if (weapon.obstacleType == WeaponController.WeaponType.StabbyMan)
            {
                StabbyManFlyAway(weapon);
            }
            else
            {
                weapon.stateMachine.ChangeState(Singleton<WeaponIdle>.Instance);
            }
            PlaySound("WeaponHit");
        }

        /// <summary>
        /// Marks the weapon as hit, switches its sprite to the Character-2-f2 frame and sets its
        /// vertical speed to 400; moving it is left to WeaponController.
        /// </summary>
        private void StabbyManFlyAway(WeaponController weapController)
        {
            weapController.stabbyHit = true;
            weapController.cachedSprite.spriteId = weapController.cachedSprite.GetSpriteIdByName("Character-2-f2");
            weapController.yMoveSpeed = 400;
        }

        /// <summary>
        /// Places a random blood splatter within x ±550 and y ±900 of the GUI space.
        /// Random.Range(1, 3) on ints gives 1 or 2. The id comes from the human-hit sprite, so both
        /// sprites must share a collection holding Blood-splatter-1 and -2. With blood on, the
        /// bull's own splat grows from 0 to 0.5 and back over 0.25 s each, ignoring pause.
        /// </summary>
        public IEnumerator coBullHit()
        {
            int rnd = UnityEngine.Random.Range(1, 3);
            float xPos = UnityEngine.Random.Range(-550f, 550f);
            float yPos = UnityEngine.Random.Range(-900f, 900f);
            cachedBullHitAssets.cachedTransform.localPosition = new Vector3(xPos, yPos, 0f);
            cachedBullHitAssets.spriteId = cachedHumanHitAssets.GetSpriteIdByName("Blood-splatter-" + rnd);
            cachedBullHitAssets.cachedRenderer.enabled = true;
            if (GameManager.Current.isBloodOn)
            {
                bloodEffect.Emit();
                cachedBullHitSplat.cachedRenderer.enabled = true;
                float t = 0;
                float dur = 0.25f;
                while (t < dur)
                {
                    t += Time.deltaTime;
                    if (t >= dur)
                    {
                        t = dur;
                    }
                    float val = tk2dEasing.Ease(0, 0.5f, t / dur);
                    cachedBullHitSplat.cachedTransform.localScale = new Vector3(val,val,val);
                    yield return 0;
                }
                t = 0;
                while (t < dur)
                {
                    t += Time.deltaTime;
                    if (t >= dur)
                    {
                        t = dur;
                    }
                    float val = tk2dEasing.Ease(0.5f, 0f, t / dur);
                    cachedBullHitSplat.cachedTransform.localScale = new Vector3(val,val,val);
                    yield return 0;
                }
                cachedBullHitSplat.cachedRenderer.enabled = false;
            }
            cachedBullHitAssets.cachedRenderer.enabled = false;
        }

        /// <summary>
        /// The name is stored before StartCoroutine because pickUpCollected passes pickUpNameString
        /// on before its first yield. A pickup touched in a later frame therefore cannot change the
        /// name of one already being placed.
        /// </summary>
        private void PickupCollected(BaseEntity entity)
        {
            PickUpController pickup = (PickUpController)entity;
            pickUpNameString = pickup.cachedTransform.name;
            pickup.stateMachine.ChangeState(Singleton<PickUpCollected>.Instance);
            StartCoroutine(pickUpCollected());
            pickup.effect1.Emit();
            pickup.effect2.Emit();
            PlaySound("PickUpCollected");
        }

        /// <summary>
        /// Respawns the human after two seconds of scaled time; pausing does not delay it.
        /// </summary>
        public IEnumerator coRespawnHuman(Human human)
        {
            yield return new WaitForSeconds(2f);
            human.Respawn();
        }

        /// <summary>
        /// Head sprites by type: Normal 1, Small 2, Fat 3, African 4, Trucker 5. Any other type
        /// shows no head.
        /// </summary>
        private void WhichHead(HumanType humanType)
        {
            switch (humanType)
            {
            case HumanType.Normal:
                cachedHumanHead.spriteId = cachedHumanHead.GetSpriteIdByName("character-head-1");
                StartCoroutine(HumanHeadFly());
                break;
            case HumanType.Fat:
                cachedHumanHead.spriteId = cachedHumanHead.GetSpriteIdByName("character-head-3");
                StartCoroutine(HumanHeadFly());
                break;
            case HumanType.Small:
                cachedHumanHead.spriteId = cachedHumanHead.GetSpriteIdByName("character-head-2");
                StartCoroutine(HumanHeadFly());
                break;
            case HumanType.Trucker:
                cachedHumanHead.spriteId = cachedHumanHead.GetSpriteIdByName("character-head-5");
                StartCoroutine(HumanHeadFly());
                break;
            case HumanType.African:
                cachedHumanHead.spriteId = cachedHumanHead.GetSpriteIdByName("character-head-4");
                StartCoroutine(HumanHeadFly());
                break;
            }
        }

        /// <summary>
        /// Picks a side at random: Range(0, 2) gives 0 or 1, and 1 sends the head to x -1, 0 to x
        /// 1. Over 0.5 s of unpaused time it eases the head from (0, -1) to that x at y 0.75,
        /// keeping z, then hides it.
        /// </summary>
        private IEnumerator HumanHeadFly()
        {
            cachedHumanHead.cachedRenderer.enabled = true;
            float t = 0f;
            float duration = 0.5f;
            float xVal;
            if (UnityEngine.Random.Range(0, 2) > 0)
            {
                xVal = -1f;
            }
            else
            {
                xVal = 1f;
            }
            while (t < duration)
            {
                t += Time.deltaTime;
                if (t >= duration)
                {
                    t = duration;
                }
                while (paused)
                {
                    yield return 0;
                }
                float valX = tk2dEasing.Ease(0f, xVal, t / duration);
                float valY = tk2dEasing.Ease(-1f, 0.75f, t / duration);
                cachedHumanHead.cachedTransform.localPosition = new Vector3(valX, valY, cachedHumanHead.cachedTransform.localPosition.z);
                yield return 0;
            }
            cachedHumanHead.cachedRenderer.enabled = false;
        }

        /// <summary>
        /// True while at least one pickup slot is free.
        /// </summary>
        private bool SpacesAvailable()
        {
            if (pickUpsAvailable.Count != 0)
            {
                return true;
            }
            return false;
        }

        private bool LifesAvailable()
        {
            if (lifesAvailable.Count != 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Checks lifesLost, so it is true once at least one life is in that list.
        /// </summary>
        private bool LifesLeft()
        {
            if (lifesLost.Count != 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Reports isRageButtonOn, which coAnimateRageGauge sets when the gauge fills.
        /// </summary>
        public bool CheckRageBull()
        {
            return isRageButtonOn;
        }

        /// <summary>
        /// With a slot free, the first free slot is filled at angle pickupsCollected × -55, taken
        /// before the increment: 0, -55 and -110 for the first three. The slot spins in from -180.
        /// With no slot free it waits one frame and ends, and the pickup is not stored.
        /// </summary>
        private IEnumerator pickUpCollected()
        {
            if (SpacesAvailable())
            {
                float endRot = pickupsCollected * -55f;
                // The slot moves from available to used before the 0.5 s animation, so a pickup
                // collected meanwhile takes the next slot.
                tk2dGuiElement pickUp = pickUpsAvailable[0];
                pickUpsUsed.Add(pickUp);
                pickUpsAvailable.Remove(pickUp);
                pickupsCollected++;
                yield return StartCoroutine(coAnimatedCollected(pickUp, endRot, pickUpNameString, -180f, true));
            }
            else
            {
                yield return 0;
            }
        }

        /// <summary>
        /// Turns a slot into a button for a pickup. The slot's transform takes the pickup's name,
        /// its sprite becomes &lt;name&gt;-button-lo for the up and pressed states, and the down
        /// state uses &lt;name&gt;-button-hi. It then rotates from startRotation to endRotation
        /// over 0.5 s of unpaused time. With on true it shows from the first frame and is enabled
        /// at the end; with on false it ends hidden and disabled.
        /// </summary>
        private IEnumerator coAnimatedCollected(tk2dGuiElement pickUp, float endRotation, string pickUpName, float startRotation, bool on)
        {
            pickUp.cachedTransform.name = pickUpName;
            pickUp.cachedSprite.spriteId = pickUp.cachedSprite.GetSpriteIdByName(pickUpName + "-button-lo");
            int id = -1;
            if (id == -1)
            {
                pickUp.cachedSprite.TryGetSpriteIdByName(pickUpName + "-button-hi", out id);
            }
            pickUp.cachedButton.SetDownID(id);
            pickUp.cachedButton.SetUpID(pickUp.cachedSprite.spriteId);
            pickUp.cachedButton.SetPressedID(pickUp.cachedSprite.spriteId);
            float t = 0f;
            float duration = 0.5f;
            pickUp.cachedButton.buttonPressedSprite = (pickUp.cachedButton.buttonUpSprite = pickUpName + "-button-lo");
            pickUp.cachedButton.buttonDownSprite = pickUpName + "-button-hi";
            while (t < duration)
            {
                t += Time.deltaTime;
                if (t >= duration)
                {
                    t = duration;
                }
                while (paused)
                {
                    yield return 0;
                }
                float value = tk2dEasing.Ease(startRotation, endRotation, t / duration);
                pickUp.cachedTransform.localEulerAngles = new Vector3(0f, 0f, value);
                if (on)
                {
                    pickUp.cachedRenderer.enabled = on;
                }
                yield return 0;
            }
            pickUp.cachedRenderer.enabled = on;
            pickUp.cachedButton.enabled = on;
        }

        /// <summary>
        /// Same button setup as coAnimatedCollected, but the slot stays unchanged in visibility
        /// during the spin and always ends hidden with its button disabled.
        /// </summary>
        private IEnumerator coAnimatedCollectedTC(tk2dGuiElement pickUp, float endRotation, string pickUpName, float startRotation)
        {
            pickUp.cachedTransform.name = pickUpName;
            pickUp.cachedSprite.spriteId = pickUp.cachedSprite.GetSpriteIdByName(pickUpName + "-button-lo");
            pickUp.cachedButton.buttonPressedSprite = (pickUp.cachedButton.buttonUpSprite = pickUpName + "-button-lo");
            pickUp.cachedButton.buttonDownSprite = pickUpName + "-button-hi";
            int id = -1;
            if (id == -1)
            {
                pickUp.cachedSprite.TryGetSpriteIdByName(pickUpName + "-button-hi", out id);
            }
            pickUp.cachedButton.SetDownID(id);
            pickUp.cachedButton.SetUpID(pickUp.cachedSprite.spriteId);
            pickUp.cachedButton.SetPressedID(pickUp.cachedSprite.spriteId);
            float t = 0f;
            float duration = 0.5f;
            while (t < duration)
            {
                t += Time.deltaTime;
                if (t >= duration)
                {
                    t = duration;
                }
                while (paused)
                {
                    yield return 0;
                }
                float value = tk2dEasing.Ease(startRotation, endRotation, t / duration);
                pickUp.cachedTransform.localEulerAngles = new Vector3(0f, 0f, value);
                yield return 0;
            }
            pickUp.cachedRenderer.enabled = false;
            pickUp.cachedButton.enabled = false;
        }

        /// <summary>
        /// Spins a used slot from startRotation to endRotation while fading its alpha from 1 to 0
        /// over 0.5 s of unpaused time. It then hides the slot, disables its button and sets alpha
        /// back to 1, so a refilled slot shows normally.
        /// </summary>
        private IEnumerator coPickupUsed(tk2dGuiElement pickUp, float endRotation, float startRotation)
        {
            float t = 0f;
            float duration = 0.5f;
            while (t < duration)
            {
                t += Time.deltaTime;
                if (t >= duration)
                {
                    t = duration;
                }
                while (paused)
                {
                    yield return 0;
                }
                float value = tk2dEasing.Ease(startRotation, endRotation, t / duration);
                float value2 = tk2dEasing.Ease(1f, 0f, t / duration);
                pickUp.cachedSprite.color = new Color(pickUp.cachedSprite.color.r, pickUp.cachedSprite.color.g, pickUp.cachedSprite.color.b, value2);
                pickUp.cachedTransform.localEulerAngles = new Vector3(0f, 0f, value);
                yield return 0;
            }
            pickUp.cachedRenderer.enabled = false;
            pickUp.cachedButton.enabled = false;
            pickUp.cachedSprite.color = new Color(pickUp.cachedSprite.color.r, pickUp.cachedSprite.color.g, pickUp.cachedSprite.color.b, 1f);
        }

        /// <summary>
        /// Pops a sprite: shown at scale 0, grown to 1 over half of seconds, shrunk back over the
        /// other half, then hidden. With seconds 0.5, as coFlash passes, each half takes 0.25 s. It
        /// ignores paused.
        /// </summary>
        private IEnumerator coScaleHitAsset(tk2dSprite sprite, float seconds)
        {
            sprite.cachedRenderer.enabled = true;
            sprite.cachedTransform.localScale = Vector3.zero;
            float t = 0f;
            float duration = seconds / 2f;
            while (t < duration)
            {
                t += Time.deltaTime;
                if (t >= duration)
                {
                    t = duration;
                }
                float val = tk2dEasing.Ease(0f, 1f, t / duration);
                sprite.cachedTransform.localScale = new Vector3(val, val, val);
                yield return 0;
            }
            t = 0f;
            while (t < duration)
            {
                t += Time.deltaTime;
                if (t >= duration)
                {
                    t = duration;
                }
                float val = tk2dEasing.Ease(1f, 0f, t / duration);
                sprite.cachedTransform.localScale = new Vector3(val, val, val);
                yield return 0;
            }
            sprite.cachedRenderer.enabled = false;
        }

        /// <summary>
        /// Blinks the gradient twice: on at 0.1 s, off at 0.2, on at 0.3, off at 0.4. With blood
        /// on, a trampled-blood splatter is also popped at (xpos, -495) and hidden at 0.4 s, while
        /// coScaleHitAsset keeps scaling it until 0.5 s and hides it again then.
        /// </summary>
        private IEnumerator coFlash(FourVertexGradient gradient, float xpos)
        {
            // Random.Range on ints excludes the upper bound, so rnd is 1 and the sprite is
            // Trampled-blood-1.
            int rnd = UnityEngine.Random.Range(1, 2);
            if (GameManager.Current.isBloodOn)
            {
                cachedHumanHitAssets.cachedTransform.localPosition = new Vector3(xpos, -495, 0);
                cachedHumanHitAssets.spriteId = cachedHumanHitAssets.GetSpriteIdByName("Trampled-blood-" + rnd);
                cachedHumanHitAssets.cachedTransform.localScale = Vector3.zero;
                StartCoroutine(coScaleHitAsset(cachedHumanHitAssets, 0.5f));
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

        /// <summary>
        /// Shared by the horn button's ButtonUpEvent and the flick detector in FixedUpdate, which
        /// passes null; sender is not read. Starts the jump and one pulse of the horn glow.
        /// </summary>
        private void Jump(tk2dButton sender)
        {
            StartCoroutine(coJump());
            StartCoroutine(coScaleSprite(cachedHornSmallGlow, false));
        }

        /// <summary>
        /// The jump moves the perspective camera, not the bull. Its local y eases from -140 to 100
        /// over 0.3 s and back over 0.3 s, keeping x with z fixed at -1001, and pauses stall it. On
        /// landing it emits jumpEffect, vibrates when enabled and clears isJumping. Only while the
        /// jump flag is set does it add to jumpCount.
        /// </summary>
        private IEnumerator coJump()
		{
            // StartCoroutine runs this coroutine up to its first yield at once, so isJumping is
            // already true when FixedUpdate checks it again.
            isJumping = true;
            float t = 0f;
            float duration = 0.3f;
            while (t < duration)
            {
                t += Time.deltaTime;
                if (t >= duration)
                {
                    t = duration;
                }
                while (paused)
                {
                    yield return 0;
                }
                float valY = tk2dEasing.Ease(-140f, 100f, t / duration);
                cachedGameMaster.cachedPersCam.transform.localPosition = new Vector3(cachedGameMaster.cachedPersCam.transform.localPosition.x, valY, -1001f);
                yield return 0;
            }
            t = 0f;
            while (t < duration)
            {
                t += Time.deltaTime;
                if (t >= duration)
                {
                    t = duration;
                }
                while (paused)
                {
                    yield return 0;
                }
                float valY = tk2dEasing.Ease(100f, -140f, t / duration);
                cachedGameMaster.cachedPersCam.transform.localPosition = new Vector3(cachedGameMaster.cachedPersCam.transform.localPosition.x, valY, -1001f);
                // Only the last frame has t equal to duration, so the effect fires once, at
                // touchdown.
                if (t >= duration)
                {
                    jumpEffect.Emit();
                }
                yield return 0;
            }
            if (GameManager.Current.vibrate)
            {
                Handheld.Vibrate();
            }
            isJumping = false;
            if (jump)
            {
                jumpCount++;
            }
        }

        /// <summary>
        /// Shows spriteName and moves the sprite to y 0 over half of fullDuration, then down to
        /// -1000 over the other half, and hides it. The first half eases from the current y each
        /// frame, so its start point follows the sprite. It ignores paused.
        /// </summary>
        private IEnumerator coAnimateSprite(tk2dSprite sprite, float fullDuration, string spriteName)
        {
            float t = 0f;
            float d = fullDuration / 2f;
            sprite.spriteId = sprite.GetSpriteIdByName(spriteName);
            sprite.cachedRenderer.enabled = true;
            while (t < d)
            {
                t += Time.deltaTime;
                if (t >= d)
                {
                    t = d;
                }
                float posY = tk2dEasing.Ease(sprite.cachedTransform.localPosition.y, 0f, t / d);
                sprite.cachedTransform.localPosition = new Vector3(sprite.cachedTransform.localPosition.x, posY, sprite.cachedTransform.localPosition.z);
                yield return 0;
            }
            t = 0f;
            while (t < d)
            {
                t += Time.deltaTime;
                if (t >= d)
                {
                    t = d;
                }
                float posY = tk2dEasing.Ease(0f, -1000f, t / d);
                sprite.cachedTransform.localPosition = new Vector3(sprite.cachedTransform.localPosition.x, posY, sprite.cachedTransform.localPosition.z);
                yield return 0;
            }
            sprite.cachedRenderer.enabled = false;
        }

        /// <summary>
        /// Bob loop while animate holds, one cycle per 0.2 s of unpaused time. The bull rises from
        /// -490 to -445 and falls back; before gameHasBegun only its Back sprite moves. The head
        /// goes -144 to -200, then -300 to -144, and the ring goes 65 to -35 and back. animate is
        /// tested once per cycle, so a cycle in progress completes; the ring is hidden when the
        /// loop ends.
        /// </summary>
        public IEnumerator coAnimateBull()
        {
            while (animate)
            {
                float t = 0;
                float duration = (0.1f);
                cachedRing.cachedRenderer.enabled = true;
                while (t < duration)
                {
                    t += Time.deltaTime;
                    if (t >= duration)
                    {
                        t = duration;
                    }
                    while (paused)
                    {
                        yield return 0;
                    }
                    if (gameHasBegun)
                    {
                        cachedTransform.localPosition = new Vector3(cachedTransform.localPosition.x, tk2dEasing.Ease(m_BullLowestY, m_BullHigestY, t / duration), cachedTransform.localPosition.z);
                    }
                    else
                    {
                        cachedBack.cachedTransform.localPosition = new Vector3(cachedBack.cachedTransform.localPosition.x, tk2dEasing.Ease(m_BullLowestY, m_BullHigestY, t / duration), cachedBack.cachedTransform.localPosition.z);
                    }
                    
                    cachedHead.cachedTransform.localPosition = new Vector3(0f, tk2dEasing.Ease(-144f, -200f, t / duration), 1f);
                    cachedRing.cachedTransform.localPosition = new Vector3(0f, tk2dEasing.Ease(65f, -35f, t / duration), 1f);
                    yield return 0;
                }
                t = 0;
                while (t < duration)
                {
                    t += Time.deltaTime;
                    if (t >= duration)
                    {
                        t = duration;
                    }
                    while (paused)
                    {
                        yield return 0;
                    }
                    if (gameHasBegun)
                    {
                        cachedTransform.localPosition = new Vector3(cachedTransform.localPosition.x, tk2dEasing.Ease(m_BullHigestY, m_BullLowestY, t / duration), cachedTransform.localPosition.z);
                    }
                    else
                    {
                        cachedBack.cachedTransform.localPosition = new Vector3(cachedBack.cachedTransform.localPosition.x, tk2dEasing.Ease(m_BullHigestY, m_BullLowestY, t / duration), cachedBack.cachedTransform.localPosition.z);
                    }
                    
                    cachedHead.cachedTransform.localPosition = new Vector3(0f, tk2dEasing.Ease(-300f, -144f, t / duration), 1f);
                    cachedRing.cachedTransform.localPosition = new Vector3(0f, tk2dEasing.Ease(-35f, 65f, t / duration), 1f);
                    yield return 0;
                }
                cachedRing.cachedRenderer.enabled = false;
            }
        }

        /// <summary>
        /// Gives another bull transform the same head bob as coAnimateBull; it needs a child named
        /// Head and moves nothing else.
        /// </summary>
        public IEnumerator coAnimateExtraBulls(Transform bull)
        {
            Transform head = bull.FindChild("Head").transform;
            while (animate)
            {
                float t = 0;
                float duration = (0.1f);
                while (t < duration)
                {
                    t += Time.deltaTime;
                    if (t >= duration)
                    {
                        t = duration;
                    }
                    while (paused)
                    {
                        yield return 0;
                    }
                    head.localPosition = new Vector3(0f, tk2dEasing.Ease(-144f, -200f, t / duration), 1f);
                    yield return 0;
                }
                t = 0;
                while (t < duration)
                {
                    t += Time.deltaTime;
                    if (t >= duration)
                    {
                        t = duration;
                    }
                    while (paused)
                    {
                        yield return 0;
                    }
                    head.localPosition = new Vector3(0f, tk2dEasing.Ease(-300f, -144f, t / duration), 1f);
                    yield return 0;
                }
            }
        }

        /// <summary>
        /// Blinks every speed line on and off at 0.1 s intervals while animate is true; it does not
        /// check paused.
        /// </summary>
        public IEnumerator coSpeedFlash()
        {
            while (animate)
            {
                yield return new WaitForSeconds(0.1f);
                foreach (tk2dSprite lines in cachedSpeedFlash)
                {
                    lines.cachedRenderer.enabled = true;
                }
                yield return new WaitForSeconds(0.1f);
                foreach (tk2dSprite lines in cachedSpeedFlash)
                {
                    lines.cachedRenderer.enabled = false;
                }
            }
        }

        /// <summary>
        /// Each cycle waits 0.5 s, then resets both breath puffs to no rotation. Over the next 0.5
        /// s they grow from scale 0 to 1 and fade from alpha 1 to 0. The left puff drifts from x
        /// -186 to -500 and the right from 186 to 500, both rising y 0 to 300. Each frame turns the
        /// left -10 and the right +10 degrees, so their spin depends on frame rate.
        /// </summary>
        public IEnumerator coBreath()
        {
            while (m_Breath)
            {
                yield return new WaitForSeconds(0.5f);
                float t = 0f;
                float duration = 0.5f;
                cachedBreathLeft.cachedTransform.localEulerAngles = Vector3.zero;
                cachedBreathRight.cachedTransform.localEulerAngles = Vector3.zero;
                while (t < duration)
                {
                    t += Time.deltaTime;
                    if (t >= duration)
                    {
                        t = duration;
                    }
                    while (paused)
                    {
                        yield return 0;
                    }
                    float val = tk2dEasing.Ease(0f, 1f, t / duration);
                    float x = tk2dEasing.Ease(-186f, -500f, t / duration);
                    float y = tk2dEasing.Ease(0f, 300f, t / duration);
                    float val2 = tk2dEasing.Ease(1f, 0f, t / duration);
                    float x2 = tk2dEasing.Ease(186f, 500f, t / duration);
                    cachedBreathLeft.cachedTransform.localScale = new Vector3(val, val, val);
                    cachedBreathLeft.cachedTransform.localPosition = new Vector3(x, y, cachedBreathLeft.cachedTransform.localPosition.z);
                    cachedBreathLeft.cachedTransform.Rotate(0f, 0f, -10f);
                    cachedBreathLeft.color = new Color(cachedBreathLeft.color.r, cachedBreathLeft.color.g, cachedBreathLeft.color.b, val2);
                    cachedBreathRight.cachedTransform.localScale = new Vector3(val, val, val);
                    cachedBreathRight.cachedTransform.localPosition = new Vector3(x2, y, cachedBreathRight.cachedTransform.localPosition.z);
                    cachedBreathRight.cachedTransform.Rotate(0f, 0f, 10f);
                    cachedBreathRight.color = new Color(cachedBreathRight.color.r, cachedBreathRight.color.g, cachedBreathRight.color.b, val2);
                    yield return 0;
                }
            }
        }

        /// <summary>
        /// Moves the rage fill by used gauge units over duration, writing borderRight absolutely
        /// each frame. borderRight is the fill fraction and size.x the length: with size.x 200 and
        /// borderRight 1, used -200 drains it to 0 once duration of unpaused time has passed.
        /// </summary>
        private IEnumerator coUseRage(float used, float duration)
        {
            float t = 0f;
            float original = cachedRageGauge.borderRight * cachedRageGauge.size.x;
            float finalValue = original + used;
            while (t < duration)
            {
                t += Time.deltaTime;
                if (t >= duration)
                {
                    t = duration;
                }
                while (paused)
                {
                    yield return 0;
                }
                float gaugeSize = tk2dEasing.Ease(original / cachedRageGauge.size.x, finalValue / cachedRageGauge.size.x, t / duration);
                cachedRageGauge.borderRight = gaugeSize;
                cachedRageGauge.Build();
                yield return 0;
            }
        }

        /// <summary>
        /// With repitive false it runs one pulse: scale 0 to 1 to 0 over two 0.5 s halves, then
        /// hidden. With repitive true the same pulse repeats while rageOn is true, tested between
        /// pulses. Neither mode checks paused.
        /// </summary>
        private IEnumerator coScaleSprite(tk2dSprite sprite, bool repitive)
        {
            if (!repitive)
            {
                float t = 0f;
                float duration = 0.5f;
                sprite.cachedRenderer.enabled = true;
                while (t < duration)
                {
                    t += Time.deltaTime;
                    if (t >= duration)
                    {
                        t = duration;
                    }

                    float value = tk2dEasing.Ease(0f, 1f, t / duration);
                    sprite.cachedTransform.localScale = new Vector3(value,value,value);
                    yield return 0;
                }
                t = 0f;
                while (t < duration)
                {
                    t += Time.deltaTime;

                    if (t >= duration)
                    {
                        t = duration;
                    }

                    float value = tk2dEasing.Ease(1f, 0f, t / duration);
                    sprite.cachedTransform.localScale = new Vector3(value,value,value);
                    yield return 0;
                }
                sprite.cachedRenderer.enabled = false;
            }
            else
            {
                while (rageOn)
                {
                    float t = 0f;
                    float duration = 0.5f;
                    sprite.cachedRenderer.enabled = true;
                    while (t < duration)
                    {
                        t += Time.deltaTime;
                        if (t >= duration)
                        {
                            t = duration;
                        }
                        float value = tk2dEasing.Ease(0f, 1f, t / duration);
                        sprite.cachedTransform.localScale = new Vector3(value,value,value);
                        yield return 0;
                    }
                    t = 0f;
                    while (t < duration)
                    {
                        t += Time.deltaTime;
                        if (t >= duration)
                        {
                            t = duration;
                        }
                        float value = tk2dEasing.Ease(1f, 0f, t / duration);
                        sprite.cachedTransform.localScale = new Vector3(value,value,value);
                        yield return 0;
                    }
                    sprite.cachedRenderer.enabled = false;
                }
            }
        }

        /// <summary>
        /// Adds addition gauge units, doubled under rageBoost, over 0.1 s, but only if the fill
        /// started below full. Example: with size.x 250 and borderRight 0.9, original is 225;
        /// addition 10 gives 235, so the fill moves from 0.9 to 0.94. When borderRight reaches 1,
        /// rage switches on: button enabled, isRageButtonOn, full and rageOn set, the small glow
        /// pulses and sparks emit.
        /// </summary>
        private IEnumerator coAnimateRageGauge(float addition)
        {
            float t = 0f;
            float duration = 0.1f;
            float original = cachedRageGauge.borderRight * cachedRageGauge.size.x;
            float finalValue = original + (rageBoost ? (addition * 2) : addition);
            // Gauge units are fraction × size.x, so original < size.x means the fill is below 1.
            if (original < cachedRageGauge.size.x)
            {
                float eased = original / cachedRageGauge.size.x;
                while (t < duration)
                {
                    t += Time.deltaTime;
                    if (t >= duration)
                    {
                        t = duration;
                    }
                    float gaugeSize = tk2dEasing.Ease(original / cachedRageGauge.size.x, finalValue / cachedRageGauge.size.x, t / duration);
                    // Only the step since the last frame is added, so tweens that overlap add up.
                    cachedRageGauge.borderRight += gaugeSize - eased;
                    eased = gaugeSize;
                    if (cachedRageGauge.borderRight >= 1f)
                    {
                        rageBull.enabled = true;
                        isRageButtonOn = true;
                        full = true;
                        rageOn = true;
                        StartCoroutine(coScaleSprite(cachedSmallRageGlow, true));
                        sparksEffect.emit = true;
                    }
                    cachedRageGauge.Build();
                    yield return 0;
                }
            }
        }

        /// <summary>
        /// Shows the progress bar with the pickup's &lt;name&gt;-collectible icon and its
        /// background. It moves the fill by addition gauge units over duration of unpaused time,
        /// then hides all three and sets borderRight back to 1. With size.x 300 and a full bar,
        /// addition -300 drains it from 1 to 0.
        /// </summary>
        private IEnumerator coAnimatePickUpProgress(float addition, float duration, string pickUpName)
        {
            // The progress bar must have children named PickUp and Background.
            tk2dSprite pickUpIcon = cachedPickUpProgress.cachedTransform.FindChild("PickUp").GetComponent<tk2dSprite>();
            tk2dSlicedSprite background = cachedPickUpProgress.cachedTransform.FindChild("Background").GetComponent<tk2dSlicedSprite>();
            pickUpIcon.spriteId = pickUpIcon.GetSpriteIdByName(pickUpName + "-collectible");
            pickUpIcon.cachedRenderer.enabled = (background.cachedRenderer.enabled = (cachedPickUpProgress.cachedRenderer.enabled = true));
            float t = 0f;
            float original = cachedPickUpProgress.borderRight * cachedPickUpProgress.size.x;
            float finalValue = original + addition;
            while (t < duration)
            {
                t += Time.deltaTime;
                if (t >= duration)
                {
                    t = duration;
                }
                while (paused)
                {
                    yield return 0;
                }
                float value = tk2dEasing.Ease(original / cachedPickUpProgress.size.x, finalValue / cachedPickUpProgress.size.x, t / duration);
                cachedPickUpProgress.borderRight = value;
                cachedPickUpProgress.Build();
                yield return 0;
            }
            pickUpIcon.cachedRenderer.enabled = (background.cachedRenderer.enabled = (cachedPickUpProgress.cachedRenderer.enabled = false));
            cachedPickUpProgress.borderRight = 1f;
        }

        /// <summary>
        /// The two timed loops only wait. The glow is shown for two 0.5 s spans, one second in all,
        /// ignoring pause, then hidden, and the SkullController on the glow's parent moves to
        /// SkullCollected.
        /// </summary>
        private IEnumerator coScaleSkullSprite(tk2dSprite sprite)
        {
            float t = 0f;
            float duration = 0.5f;
            sprite.cachedRenderer.enabled = true;
            while (t < duration)
            {
                t += Time.deltaTime;
                if (t >= duration)
                {
                    t = duration;
                }
                yield return 0;
            }
            t = 0f;
            while (t < duration)
            {
                t += Time.deltaTime;
                if (t >= duration)
                {
                    t = duration;
                }
                yield return 0;
            }
            sprite.cachedRenderer.enabled = false;
            SkullController skull = sprite.cachedTransform.parent.GetComponent<SkullController>();
            skull.stateMachine.ChangeState(Singleton<SkullCollected>.Instance);
        }

        /// <summary>
        /// The food counterpart of coScaleSkullSprite: the glow shows for one second and then the
        /// FoodController on its parent moves to FoodCollected.
        /// </summary>
        private IEnumerator coScaleFoodSprite(tk2dSprite sprite)
        {
            float t = 0f;
            float duration = 0.5f;
            sprite.cachedRenderer.enabled = true;
            while (t < duration)
            {
                t += Time.deltaTime;
                if (t >= duration)
                {
                    t = duration;
                }
                yield return 0;
            }
            t = 0f;
            while (t < duration)
            {
                t += Time.deltaTime;
                if (t >= duration)
                {
                    t = duration;
                }
                yield return 0;
            }
            sprite.cachedRenderer.enabled = false;
            FoodController food = sprite.cachedTransform.parent.GetComponent<FoodController>();
            food.stateMachine.ChangeState(Singleton<FoodCollected>.Instance);
        }

        /// <summary>
        /// Stops the running music, halts the tile scroller and sets paused, which the pause-aware
        /// coroutines poll. Glow, hit and breath-wait timers and WaitForSeconds delays keep
        /// running. Run does not check paused; in the tutorial, steering is blocked by clearing the
        /// tilt flags.
        /// </summary>
        public void Pause()
        {
            if (SoundManager.Current)
            {
                SoundManager.Current.StopMusicBullRunning();
            }
            tileMover.enabled = false;
            paused = true;
        }

        /// <summary>
        /// Mirror of Pause: restarts the running music, re-enables the tile scroller and lets
        /// stalled coroutines continue from where they stopped.
        /// </summary>
        public void Resume()
        {
            if (SoundManager.Current)
            {
                SoundManager.Current.PlayMusicBullRunning();
            }
            tileMover.enabled = true;
            paused = false;
        }

        /// <summary>
        /// Once the game has begun, saves PlayerPrefs and, unless already paused, starts the GUI's
        /// PausePressed coroutine with no sender.
        /// </summary>
        private void OnApplicationPause()
        {
            if (gameHasBegun)
            {
                PlayerPrefs.Save();
                if (!paused)
                {
                    StartCoroutine(cachedGUI.PausePressed(null));
                }
            }
        }

        /// <summary>
        /// One steering step. right true moves toward +x and needs rightTilt; right false moves
        /// toward -x and needs leftTilt. The bull moves cachedBullSpeed per call while inside ±400,
        /// and the perspective camera follows while inside ±200. Layer speeds come from the
        /// previous call's canScroll: going left, layers 0 to 5 get -5, -7.5, -10, -15, -6.5 and
        /// -5.5, doubled by nitroBoost.
        /// </summary>
        private void Run(bool right)
        {
            if (animate)
            {
                if ( !right)
                {
                    if (leftTilt)
                    {
                        if (canScroll)
                        {
                            level.m_LayerSpeeds[0] = (nitroBoost ? -10f : -5f);
                            level.m_LayerSpeeds[2] = (nitroBoost ? -20f : -10f);
                            level.m_LayerSpeeds[1] = (nitroBoost ? -15f : -7.5f);
                            level.m_LayerSpeeds[4] = (nitroBoost ? -12.5f : -6.5f);
                            level.m_LayerSpeeds[5] = (nitroBoost ? -11.5f : -5.5f);
                            level.m_LayerSpeeds[3] = (nitroBoost ? -30f : -15f);
                        }
                        else
                        {
                            level.m_LayerSpeeds[0] = 0f;
                            level.m_LayerSpeeds[2] = 0f;
                            level.m_LayerSpeeds[1] = 0f;
                            level.m_LayerSpeeds[3] = 0f;
                            level.m_LayerSpeeds[4] = 0f;
                            level.m_LayerSpeeds[5] = 0f;
                        }
                        
                        // Example: at x -395 the bull steps to -405 with canScroll still true, so
                        // the next call scrolls the layers once more. That call finds -405 past
                        // the limit and clears canScroll, and only the call after it stops the
                        // layers.
                        if (cachedTransform.localPosition.x > -400f)
                        {
                            canScroll = true;
                            cachedTransform.localPosition += new Vector3(-cachedBullSpeed, 0f, 0f);
                        }
                        else
                        {
                            canScroll = false;
                        }
                        // The camera stops after 20 steps from 0, at -200, while the bull goes on
                        // to -400.
                        if (cachedGameMaster.cachedPersCam.transform.localPosition.x > -200f)
                        {
                            cachedGameMaster.cachedPersCam.transform.localPosition += new Vector3(-cachedBullSpeed, 0f, 0f);
                        }
                    }
                }
                else if (rightTilt)
                {
                        // The right branch mirrors the left with positive speeds and limits.
                        if (canScroll)
                        {
                            level.m_LayerSpeeds[0] = (nitroBoost ? 10f : 5f);
                            level.m_LayerSpeeds[2] = (nitroBoost ? 20f : 10f);
                            level.m_LayerSpeeds[1] = (nitroBoost ? 15f : 7.5f);
                            level.m_LayerSpeeds[4] = (nitroBoost ? 12.5f : 6.5f);
                            level.m_LayerSpeeds[5] = (nitroBoost ? 11.5f : 5.5f);
                            level.m_LayerSpeeds[3] = (nitroBoost ? 30f : 15f);
                        }
                        else
                        {
                            level.m_LayerSpeeds[0] = 0f;
                            level.m_LayerSpeeds[2] = 0f;
                            level.m_LayerSpeeds[1] = 0f;
                            level.m_LayerSpeeds[3] = 0f;
                            level.m_LayerSpeeds[4] = 0f;
                            level.m_LayerSpeeds[5] = 0f;
                        }
                        if (cachedTransform.localPosition.x < 400f)
                        {
                            canScroll = true;
                            cachedTransform.localPosition += new Vector3(cachedBullSpeed, 0f, 0f);
                        }
                        else
                        {
                            canScroll = false;
                        }
                        if (cachedGameMaster.cachedPersCam.transform.localPosition.x < 200f)
                        {
                            cachedGameMaster.cachedPersCam.transform.localPosition += new Vector3(cachedBullSpeed, 0f, 0f);
                        } 
                }
            }
            else
            {
                // With animate false, Run moves nothing and only stops the layers.
                level.m_LayerSpeeds[0] = 0f;
                level.m_LayerSpeeds[2] = 0f;
                level.m_LayerSpeeds[1] = 0f;
                level.m_LayerSpeeds[3] = 0f;
                level.m_LayerSpeeds[4] = 0f;
                level.m_LayerSpeeds[5] = 0f;
            }
        }

		/// <summary>
		/// On Android and iPhone, the device's x tilt and the first touch steer, and a quick rise
		/// in z starts a jump. Elsewhere the arrow keys steer, Y and X start GameMaster's YMovement
		/// and XMovement with a random value, and B starts another coBreath. Tilt and touch are
		/// read separately, so both can call Run in the same step.
		/// </summary>
		private void FixedUpdate()
		{
            if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
            {
                // Inside FixedUpdate Time.deltaTime gives the fixed step. With a 0.02 s step and
                // TiltSpeed 5 the reading is scaled by 0.1, so an x tilt of 0.1 gives -0.01. That
                // passes -0.0075 and steers right.
                tiltAngle = -Input.acceleration.x;
                tiltAngle *= Time.deltaTime;
            	tiltAngle *= TiltSpeed;
                if (canTilt)
				{
					if (animate)
					{
						if (tiltAngle < -0.0075f)
						{
							isRight = false;
							canMove = true;
							Run(true);
						}
						else if (tiltAngle > 0.0075f)
						{
							isRight = true;
							canMove = true;
							Run(false);
						}
						// Layers stop only inside ±0.005. Between that band and the ±0.0075
						// steering threshold, neither branch runs and the last layer speeds
						// remain.
						if (tiltAngle > -0.005f && tiltAngle < 0.005f)
						{
							canMove = false;
							level.m_LayerSpeeds[0] = 0f;
							level.m_LayerSpeeds[1] = 0f;
							level.m_LayerSpeeds[2] = 0f;
							level.m_LayerSpeeds[3] = 0f;
							level.m_LayerSpeeds[4] = 0f;
							level.m_LayerSpeeds[5] = 0f;
						}
					}
					else
					{
						canMove = false;
						level.m_LayerSpeeds[0] = 0f;
						level.m_LayerSpeeds[1] = 0f;
						level.m_LayerSpeeds[2] = 0f;
						level.m_LayerSpeeds[3] = 0f;
						level.m_LayerSpeeds[4] = 0f;
						level.m_LayerSpeeds[5] = 0f;
					}
				}
				// Touch steering is not gated by canTilt, though Run still checks animate and the
				// tilt flags. The touch's world x through Camera.main must be past ±1; a touch
				// closer to the centre does nothing.
				if(Input.touchCount>0)
				{
					Touch touch = Input.GetTouch(0);
					Vector3 position = Camera.main.ScreenToWorldPoint(touch.position);
					if(position.x > 1f)
					{
						Run(true);
					}
					if(position.x < -1f)
					{
						Run(false);
					}
				}
                tiltAngleZ = Input.acceleration.z;
                // recalibrateTime resets when the reading matches the baseline exactly and after
                // each recalibration; any other reading keeps it growing.
                if(tiltAngleZ != originalZ)
                {
                	recalibrateTime += Time.deltaTime;
                	// jumpTime grows only while z stays above baseline and resets on any lower
                	// reading, so it measures how long the current rise has lasted.
                	if(tiltAngleZ > originalZ)
                	{
                    	jumpTime += Time.deltaTime;
                	}
                	else
                	{
                    	jumpTime = 0;
                	}
                }
                else
                {
                	recalibrateTime = 0;
                }
                // Example: once the phone has been held at a new angle for just over a second,
                // that reading becomes the baseline and later flicks are measured from it.
                if(recalibrateTime > 1f)
                {
                	originalZ = tiltAngleZ;
                	recalibrateTime = 0;
                }
                // A jump starts only early in a rise: within its first 0.1 s, five 0.02 s steps, z
                // must be more than 0.5 above baseline, e.g. baseline -0.9 and reading -0.3. A
                // slower tilt that passes the margin later does nothing until z drops below
                // baseline and resets jumpTime.
                if(jumpTime < 0.1f)
                {
                    if(tiltAngleZ > originalZ + 0.5f)
                    {
                        if (!isJumping)
                        {
                            Jump(null);
                        }
                    }
                }
            }
            else
            {
                // Arrow keys honour canTilt, and both can fire in the same step.
                if (canTilt)
                {
                    if (Input.GetKey(KeyCode.RightArrow))
                    {
						Run(true);
                    }
                   if (Input.GetKey(KeyCode.LeftArrow))
                   {
						Run(false);
                   }
                }
                if (Input.GetKeyUp(KeyCode.Y))
                {
                    StartCoroutine(cachedGameMaster.YMovement(1f, UnityEngine.Random.Range(-1f, 1f)));
                }
                if (Input.GetKeyUp(KeyCode.X))
                {
                    StartCoroutine(cachedGameMaster.XMovement(1f, UnityEngine.Random.Range(-1f, 1f)));
                }
                if (Input.GetKeyUp(KeyCode.B))
                {
                    StartCoroutine(coBreath());
                }
            }
		}

        /// <summary>
        /// FindObjectOfType returns one active WeaponController, or null when none exists.
        /// </summary>
        private WeaponController GetTutorialWeapon()
        {
            WeaponController weapon = (WeaponController)FindObjectOfType(typeof(WeaponController));
            return weapon;
        }

        /// <summary>
        /// A scene-wide search on every call; FindObjectsOfType skips objects whose GameObject is
        /// inactive. GetAllCoins below works the same way for SkullController.
        /// </summary>
        private FoodController[] GetAllFoods()
        {
            FoodController[] foods = (FoodController[])FindObjectsOfType(typeof(FoodController));
            return foods;
        }

        private SkullController[] GetAllCoins()
        {
            SkullController[] coins = (SkullController[])FindObjectsOfType(typeof(SkullController));
            return coins;
        }

        /// <summary>
        /// Lazy cache pattern shared by the properties below: each finds its object on first access
        /// and reuses it. Unity's == null is also true for a destroyed object, which is then looked
        /// up again. When a child path is missing, FindChild returns null and the GetComponent call
        /// throws on first access.
        /// </summary>
        public Transform cachedTransform
        {
            get
            {
                if (m_Transform == null)
                {
                    m_Transform = transform;
                }
                return m_Transform;
            }
        }

        /// <summary>
        /// The feedback panel's text mesh, which shows each stage's instruction; the Background's
        /// tk2dButton below sends the stage messages.
        /// </summary>
        public tk2dTextMesh cachedTutorialText
        {
            get
            {
                if (m_TutorialText == null)
                {
                    m_TutorialText = cachedGUI.cachedTransform.FindChild("Feedback/Background/TextMesh").GetComponent<tk2dTextMesh>();
                }
                return m_TutorialText;
            }
        }

        public tk2dButton cachedTutorialButton
        {
            get
            {
                if (m_TutorialButton == null)
                {
                    m_TutorialButton = cachedGUI.cachedTransform.FindChild("Feedback/Background").GetComponent<tk2dButton>();
                }
                return m_TutorialButton;
            }
        }

        public tk2dSlicedSprite cachedPickUpProgress
        {
            get
            {
                if (m_PickUpProgress == null)
                {
                    m_PickUpProgress = cachedGUI.cachedTransform.FindChild("BottomRight/Fence/ProgressBar").GetComponent<tk2dSlicedSprite>();
                }
                return m_PickUpProgress;
            }
        }

        public FourVertexGradient cachedBigFade
        {
            get
            {
                if (m_BigFade == null)
                {
                    m_BigFade = cachedGameMaster.cachedTranform.FindChild("2DStuff/BigFade1").GetComponent<FourVertexGradient>();
                }
                return m_BigFade;
            }
        }

        public tk2dTextMesh cachedCountdownText
        {
            get
            {
                if (m_CountdownText == null)
                {
                    m_CountdownText = cachedGameMaster.cachedTranform.FindChild("AttackZone/Countdown").GetComponent<tk2dTextMesh>();
                }
                return m_CountdownText;
            }
        }

        public tk2dSprite cachedHat
        {
            get
            {
                if (m_Hat == null)
                {
                    m_Hat = cachedTransform.FindChild("Head/Hat").GetComponent<tk2dSprite>();
                }
                return m_Hat;
            }
        }

        public tk2dSprite cachedHumanHead
        {
            get
            {
                if (m_HumanHead == null)
                {
                    m_HumanHead = cachedGUI.cachedTransform.FindChild("FlashHuman/HumanHead").GetComponent<tk2dSprite>();
                }
                return m_HumanHead;
            }
        }

        public tk2dSprite cachedSmallRageGlow
        {
            get
            {
                if (m_SmallRageGlow == null)
                {
                    m_SmallRageGlow = rageBull.cachedTransform.FindChild("Glow").GetComponent<tk2dSprite>();
                }
                return m_SmallRageGlow;
            }
        }

        /// <summary>
        /// HatSelection is a sibling of CustomGUI, not its child. GetComponentsInChildren also
        /// returns an element on HatSelection itself, and skips inactive children.
        /// </summary>
        public tk2dGuiElement[] cachedHatSelection
        {
            get
            {
                if (m_HatSelection == null)
                {
                    m_HatSelection = cachedGUI.cachedTransform.parent.FindChild("HatSelection").GetComponentsInChildren<tk2dGuiElement>();
                }
                return m_HatSelection;
            }
        }

        public tk2dSprite cachedBullHitSplat
        {
            get
            {
                if (m_BullHitSplat == null)
                {
                    m_BullHitSplat = cachedTransform.FindChild("BloodSplat").GetComponent<tk2dSprite>();
                }
                return m_BullHitSplat;
            }
        }

        public tk2dSprite cachedBullHitGreenSplat
        {
            get
            {
                if (m_BullHitGreenSplat == null)
                {
                    m_BullHitGreenSplat = cachedTransform.FindChild("GreenSplat").GetComponent<tk2dSprite>();
                }
                return m_BullHitGreenSplat;
            }
        }

        /// <summary>
        /// One BloodSplatter sprite under BullHitAssets, reused and moved by coBullHit for every
        /// hit; cachedHumanHitAssets below is the single sprite coFlash reuses.
        /// </summary>
        public tk2dSprite cachedBullHitAssets
        {
            get
            {
                if (m_BullHitSplatter == null)
                {
                    m_BullHitSplatter = cachedGameMaster.cachedTranform.FindChild("2DStuff/CustomGUI/BullHitAssets/BloodSplatter").GetComponent<tk2dSprite>();
                }
                return m_BullHitSplatter;
            }
        }

        public tk2dSprite cachedHumanHitAssets
        {
            get
            {
                if (m_HumanHitSplatter == null)
                {
                    m_HumanHitSplatter = cachedGameMaster.cachedTranform.FindChild("2DStuff/CustomGUI/HumanHitAssets/BloodSplatter").GetComponent<tk2dSprite>();
                }
                return m_HumanHitSplatter;
            }
        }

        public tk2dSprite cachedHornSmallGlow
        {
            get
            {
                if (m_HornSmallGlow == null)
                {
                    m_HornSmallGlow = cachedGameMaster.cachedTranform.FindChild("2DStuff/CustomGUI/BottomLeft/Fence/BullHornBacking/BullHorn/Glow").GetComponent<tk2dSprite>();
                }
                return m_HornSmallGlow;
            }
        }

        /// <summary>
        /// SpeedLines sits beside the bull under the same parent. Start reads it first, so it must
        /// exist when the scene starts.
        /// </summary>
        public tk2dSprite[] cachedSpeedFlash
        {
            get
            {
                if (m_SpeedFlash == null)
                {
                    m_SpeedFlash = cachedTransform.parent.FindChild("SpeedLines").GetComponentsInChildren<tk2dSprite>();
                }
                return m_SpeedFlash;
            }
        }

        public tk2dSprite cachedPunchEffect
        {
            get
            {
                if (m_PunchEffect == null)
                {
                    m_PunchEffect = cachedTransform.FindChild("PunchEffect").GetComponent<tk2dSprite>();
                }
                return m_PunchEffect;
            }
        }

        public tk2dGuiElement[] cachedRageAssets
        {
            get
            {
                if (m_RageAssets == null)
                {
                    m_RageAssets = cachedGameMaster.cachedTranform.FindChild("2DStuff/Background/BackgroundAssets/RageAssets").GetComponentsInChildren<tk2dGuiElement>();
                }
                return m_RageAssets;
            }
        }

        public tk2dSprite cachedBreathLeft
        {
            get
            {
                if (m_BreathLeft == null)
                {
                    m_BreathLeft = cachedTransform.FindChild("Head/BreathLeft").GetComponent<tk2dSprite>();
                }
                return m_BreathLeft;
            }
        }

        public tk2dSprite cachedBreathRight
        {
            get
            {
                if (m_BreathRight == null)
                {
                    m_BreathRight = cachedTransform.FindChild("Head/BreathRight").GetComponent<tk2dSprite>();
                }
                return m_BreathRight;
            }
        }

        public tk2dSprite cachedText
        {
            get
            {
                if (m_TextSprite == null)
                {
                    m_TextSprite = cachedGUI.cachedTransform.FindChild("TextSprite").GetComponent<tk2dSprite>();
                }
                return m_TextSprite;
            }
        }

        public tk2dSprite cachedScoreSprite
        {
            get
            {
                if (m_ScoreSprite == null)
                {
                    m_ScoreSprite = cachedGUI.cachedTransform.FindChild("ScoreSprite").GetComponent<tk2dSprite>();
                }
                return m_ScoreSprite;
            }
        }

        /// <summary>
        /// The rage fill. Its borderRight is the fill fraction that coAnimateRageGauge and
        /// coUseRage change, measured against size.x.
        /// </summary>
        public tk2dSlicedSprite cachedRageGauge
        {
            get
            {
                if (m_RageGauge == null)
                {
                    m_RageGauge = cachedGUI.cachedTransform.FindChild("TopCenter/Fence/ScoreBacking/RageGauge/Rage").GetComponent<tk2dSlicedSprite>();
                }
                return m_RageGauge;
            }
        }

        public BoxCollider cachedCollider
        {
            get
            {
                if (m_Collider == null)
                {
                    m_Collider = cachedTransform.GetComponent<BoxCollider>();
                }
                return m_Collider;
            }
        }

        /// <summary>
        /// Most GUI lookups go through this property, which in turn depends on cachedGameMaster.
        /// </summary>
        public CustomGUI cachedGUI
        {
            get
            {
                if (m_GUI == null)
                {
                    m_GUI = cachedGameMaster.cachedTranform.FindChild("2DStuff/CustomGUI").GetComponent<CustomGUI>();
                }
                return m_GUI;
            }
        }

        public tk2dSprite cachedRageGlow
        {
            get
            {
                if (m_RageGlow == null)
                {
                    m_RageGlow = cachedTransform.FindChild("RageGlow").GetComponent<tk2dSprite>();
                }
                return m_RageGlow;
            }
        }

        /// <summary>
        /// The three slots in fill order. pickUpCollected always takes the first free one, so
        /// Pickup1 fills first and rests at angle 0.
        /// </summary>
        public tk2dGuiElement[] cachedPickups
        {
            get
            {
                if (m_Pickups == null)
                {
                    m_Pickups = new tk2dGuiElement[]
                    {
                        cachedGameMaster.cachedTranform.FindChild("2DStuff/CustomGUI/BottomLeft/Fence/BullHornBacking/BullHorn/Pickup1").GetComponent<tk2dGuiElement>(),
                        cachedGameMaster.cachedTranform.FindChild("2DStuff/CustomGUI/BottomLeft/Fence/BullHornBacking/BullHorn/Pickup2").GetComponent<tk2dGuiElement>(),
                        cachedGameMaster.cachedTranform.FindChild("2DStuff/CustomGUI/BottomLeft/Fence/BullHornBacking/BullHorn/Pickup3").GetComponent<tk2dGuiElement>()
                    };
                }
                return m_Pickups;
            }
        }

        /// <summary>
        /// The three life icons, appended to lifesAvailable by coStart.
        /// </summary>
        public tk2dGuiElement[] cachedLifes
        {
            get
            {
                if (m_Lifes == null)
                {
                    m_Lifes = new tk2dGuiElement[]
                    {
                        cachedGameMaster.cachedTranform.FindChild("2DStuff/CustomGUI/BottomRight/Fence/Lives/Live1").GetComponent<tk2dGuiElement>(),
                        cachedGameMaster.cachedTranform.FindChild("2DStuff/CustomGUI/BottomRight/Fence/Lives/Live2").GetComponent<tk2dGuiElement>(),
                        cachedGameMaster.cachedTranform.FindChild("2DStuff/CustomGUI/BottomRight/Fence/Lives/Live3").GetComponent<tk2dGuiElement>()
                    };
                }
                return m_Lifes;
            }
        }

        public tk2dGuiElement[] cachedRightSideBull
        {
            get
            {
                if (m_RightSideBull == null)
                {
                    m_RightSideBull = new tk2dGuiElement[]
                    {
                        cachedTransform.FindChild("RightSideBull/Back").GetComponent<tk2dGuiElement>(),
                        cachedTransform.FindChild("RightSideBull/Head").GetComponent<tk2dGuiElement>()
                    };
                }
                return m_RightSideBull;
            }
        }

        public tk2dGuiElement[] cachedLeftSideBull
        {
            get
            {
                if (m_LeftSideBull == null)
                {
                    m_LeftSideBull = new tk2dGuiElement[]
                    {
                        cachedTransform.FindChild("LeftSideBull/Back").GetComponent<tk2dGuiElement>(),
                        cachedTransform.FindChild("LeftSideBull/Head").GetComponent<tk2dGuiElement>()
                    };
                }
                return m_LeftSideBull;
            }
        }

        /// <summary>
        /// Uses transform directly; this is the same object as cachedTransform.
        /// </summary>
        public tk2dSprite cachedHead
        {
            get
            {
                if (m_Head == null)
                {
                    m_Head = transform.FindChild("Head").GetComponent<tk2dSprite>();
                }
                return m_Head;
            }
        }

        public tk2dSprite cachedRing
        {
            get
            {
                if (m_Ring == null)
                {
                    m_Ring = transform.FindChild("Head/Ring").GetComponent<tk2dSprite>();
                }
                return m_Ring;
            }
        }

        public tk2dSprite cachedBack
        {
            get
            {
                if (m_Back == null)
                {
                    m_Back = transform.FindChild("Back").GetComponent<tk2dSprite>();
                }
                return m_Back;
            }
        }

        public tk2dSprite cachedRightArm
        {
            get
            {
                if (m_RightArm == null)
                {
                    m_RightArm = transform.FindChild("ArmRight").GetComponent<tk2dSprite>();
                }
                return m_RightArm;
            }
        }

        public tk2dSprite cachedLeftArm
        {
            get
            {
                if (m_LeftArm == null)
                {
                    m_LeftArm = transform.FindChild("ArmLeft").GetComponent<tk2dSprite>();
                }
                return m_LeftArm;
            }
        }

        /// <summary>
        /// The bull must sit exactly two levels below the GameMaster object; coTutorialFinished
        /// destroys that same object.
        /// </summary>
        public GameMaster cachedGameMaster
        {
            get
            {
                if (m_GameMaster == null)
                {
                    m_GameMaster = cachedTransform.parent.parent.GetComponent<GameMaster>();
                }
                return m_GameMaster;
            }
        }

        public tk2dGuiElement[] cachedChangeableAssets
        {
            get
            {
                if (m_ChangeableAssets == null)
                {
                    // 46 background elements in fixed order: three sky layers, the sun, nine
                    // clouds in each of three cloud groups, three city pieces, and three pieces in
                    // each of four hill groups. The root is reached through parent.parent, the
                    // same object as cachedGameMaster, and every path must exist.
                    m_ChangeableAssets = new tk2dGuiElement[]
                    {
                        cachedTransform.parent.parent.FindChild("2DStuff/Background/BackgroundAssets/Background/BackgroundSky1").GetComponent<tk2dGuiElement>(),
                        cachedTransform.parent.parent.FindChild("2DStuff/Background/BackgroundAssets/Background/BackgroundSky2").GetComponent<tk2dGuiElement>(),
                        cachedTransform.parent.parent.FindChild("2DStuff/Background/BackgroundAssets/Background/BackgroundSky3").GetComponent<tk2dGuiElement>(),
                        cachedTransform.parent.parent.FindChild("2DStuff/Background/BackgroundAssets/Background/Sun").GetComponent<tk2dGuiElement>(),
                        cachedTransform.parent.parent.FindChild("2DStuff/Background/BackgroundAssets/Background/Sun/Clouds1/Clouds1").GetComponent<tk2dGuiElement>(),
                        cachedTransform.parent.parent.FindChild("2DStuff/Background/BackgroundAssets/Background/Sun/Clouds1/Clouds2").GetComponent<tk2dGuiElement>(),
                        cachedTransform.parent.parent.FindChild("2DStuff/Background/BackgroundAssets/Background/Sun/Clouds1/Clouds3").GetComponent<tk2dGuiElement>(),
                        cachedTransform.parent.parent.FindChild("2DStuff/Background/BackgroundAssets/Background/Sun/Clouds1/Clouds4").GetComponent<tk2dGuiElement>(),
                        cachedTransform.parent.parent.FindChild("2DStuff/Background/BackgroundAssets/Background/Sun/Clouds1/Clouds5").GetComponent<tk2dGuiElement>(),
                        cachedTransform.parent.parent.FindChild("2DStuff/Background/BackgroundAssets/Background/Sun/Clouds1/Clouds6").GetComponent<tk2dGuiElement>(),
                        cachedTransform.parent.parent.FindChild("2DStuff/Background/BackgroundAssets/Background/Sun/Clouds1/Clouds7").GetComponent<tk2dGuiElement>(),
                        cachedTransform.parent.parent.FindChild("2DStuff/Background/BackgroundAssets/Background/Sun/Clouds1/Clouds8").GetComponent<tk2dGuiElement>(),
                        cachedTransform.parent.parent.FindChild("2DStuff/Background/BackgroundAssets/Background/Sun/Clouds1/Clouds9").GetComponent<tk2dGuiElement>(),
                        cachedTransform.parent.parent.FindChild("2DStuff/Background/BackgroundAssets/Background/Sun/Clouds2/Clouds1").GetComponent<tk2dGuiElement>(),
                        cachedTransform.parent.parent.FindChild("2DStuff/Background/BackgroundAssets/Background/Sun/Clouds2/Clouds2").GetComponent<tk2dGuiElement>(),
                        cachedTransform.parent.parent.FindChild("2DStuff/Background/BackgroundAssets/Background/Sun/Clouds2/Clouds3").GetComponent<tk2dGuiElement>(),
                        cachedTransform.parent.parent.FindChild("2DStuff/Background/BackgroundAssets/Background/Sun/Clouds2/Clouds4").GetComponent<tk2dGuiElement>(),
                        cachedTransform.parent.parent.FindChild("2DStuff/Background/BackgroundAssets/Background/Sun/Clouds2/Clouds5").GetComponent<tk2dGuiElement>(),
                        cachedTransform.parent.parent.FindChild("2DStuff/Background/BackgroundAssets/Background/Sun/Clouds2/Clouds6").GetComponent<tk2dGuiElement>(),
                        cachedTransform.parent.parent.FindChild("2DStuff/Background/BackgroundAssets/Background/Sun/Clouds2/Clouds7").GetComponent<tk2dGuiElement>(),
                        cachedTransform.parent.parent.FindChild("2DStuff/Background/BackgroundAssets/Background/Sun/Clouds2/Clouds8").GetComponent<tk2dGuiElement>(),
                        cachedTransform.parent.parent.FindChild("2DStuff/Background/BackgroundAssets/Background/Sun/Clouds2/Clouds9").GetComponent<tk2dGuiElement>(),
                        cachedTransform.parent.parent.FindChild("2DStuff/Background/BackgroundAssets/Background/Sun/Clouds3/Clouds1").GetComponent<tk2dGuiElement>(),
                        cachedTransform.parent.parent.FindChild("2DStuff/Background/BackgroundAssets/Background/Sun/Clouds3/Clouds2").GetComponent<tk2dGuiElement>(),
                        cachedTransform.parent.parent.FindChild("2DStuff/Background/BackgroundAssets/Background/Sun/Clouds3/Clouds3").GetComponent<tk2dGuiElement>(),
                        cachedTransform.parent.parent.FindChild("2DStuff/Background/BackgroundAssets/Background/Sun/Clouds3/Clouds4").GetComponent<tk2dGuiElement>(),
                        cachedTransform.parent.parent.FindChild("2DStuff/Background/BackgroundAssets/Background/Sun/Clouds3/Clouds5").GetComponent<tk2dGuiElement>(),
                        cachedTransform.parent.parent.FindChild("2DStuff/Background/BackgroundAssets/Background/Sun/Clouds3/Clouds6").GetComponent<tk2dGuiElement>(),
                        cachedTransform.parent.parent.FindChild("2DStuff/Background/BackgroundAssets/Background/Sun/Clouds3/Clouds7").GetComponent<tk2dGuiElement>(),
                        cachedTransform.parent.parent.FindChild("2DStuff/Background/BackgroundAssets/Background/Sun/Clouds3/Clouds8").GetComponent<tk2dGuiElement>(),
                        cachedTransform.parent.parent.FindChild("2DStuff/Background/BackgroundAssets/Background/Sun/Clouds3/Clouds9").GetComponent<tk2dGuiElement>(),
                        cachedTransform.parent.parent.FindChild("2DStuff/Background/BackgroundAssets/City/City1").GetComponent<tk2dGuiElement>(),
                        cachedTransform.parent.parent.FindChild("2DStuff/Background/BackgroundAssets/City/City2").GetComponent<tk2dGuiElement>(),
                        cachedTransform.parent.parent.FindChild("2DStuff/Background/BackgroundAssets/City/City3").GetComponent<tk2dGuiElement>(),
                        cachedTransform.parent.parent.FindChild("2DStuff/Background/BackgroundAssets/Hills1/Hills1").GetComponent<tk2dGuiElement>(),
                        cachedTransform.parent.parent.FindChild("2DStuff/Background/BackgroundAssets/Hills1/Hills2").GetComponent<tk2dGuiElement>(),
                        cachedTransform.parent.parent.FindChild("2DStuff/Background/BackgroundAssets/Hills1/Hills3").GetComponent<tk2dGuiElement>(),
                        cachedTransform.parent.parent.FindChild("2DStuff/Background/BackgroundAssets/Hills2/Hills1").GetComponent<tk2dGuiElement>(),
                        cachedTransform.parent.parent.FindChild("2DStuff/Background/BackgroundAssets/Hills2/Hills2").GetComponent<tk2dGuiElement>(),
                        cachedTransform.parent.parent.FindChild("2DStuff/Background/BackgroundAssets/Hills2/Hills3").GetComponent<tk2dGuiElement>(),
                        cachedTransform.parent.parent.FindChild("2DStuff/Background/BackgroundAssets/Hills3/Hills1").GetComponent<tk2dGuiElement>(),
                        cachedTransform.parent.parent.FindChild("2DStuff/Background/BackgroundAssets/Hills3/Hills2").GetComponent<tk2dGuiElement>(),
                        cachedTransform.parent.parent.FindChild("2DStuff/Background/BackgroundAssets/Hills3/Hills3").GetComponent<tk2dGuiElement>(),
                        cachedTransform.parent.parent.FindChild("2DStuff/Background/BackgroundAssets/Hills4/Hills1").GetComponent<tk2dGuiElement>(),
                        cachedTransform.parent.parent.FindChild("2DStuff/Background/BackgroundAssets/Hills4/Hills2").GetComponent<tk2dGuiElement>(),
                        cachedTransform.parent.parent.FindChild("2DStuff/Background/BackgroundAssets/Hills4/Hills3").GetComponent<tk2dGuiElement>()
                    };
                }
                return m_ChangeableAssets;
            }
        }

        /// <summary>
        /// Overlay that coFlash blinks after a human hit; the coin and food flashes below are found
        /// the same way under CustomGUI.
        /// </summary>
        public FourVertexGradient cachedHumanFlash
        {
            get
            {
                if (m_HumanFlash == null)
                {
                    m_HumanFlash = cachedGameMaster.cachedTranform.FindChild("2DStuff/CustomGUI/FlashHuman").GetComponent<FourVertexGradient>();
                }
                return m_HumanFlash;
            }
        }

        public FourVertexGradient cachedCoinFlash
        {
            get
            {
                if (m_CoinFlash == null)
                {
                    m_CoinFlash = cachedGameMaster.cachedTranform.FindChild("2DStuff/CustomGUI/FlashCoin").GetComponent<FourVertexGradient>();
                }
                return m_CoinFlash;
            }
        }

        public FourVertexGradient cachedFoodFlash
        {
            get
            {
                if (m_FoodFlash == null)
                {
                    m_FoodFlash = cachedGameMaster.cachedTranform.FindChild("2DStuff/CustomGUI/FlashFood").GetComponent<FourVertexGradient>();
                }
                return m_FoodFlash;
            }
        }

        /// <summary>
        /// Read-only view of bullSpeed, the per-call step Run applies to the bull and the camera.
        /// </summary>
        public float cachedBullSpeed
        {
            get
            {
                return bullSpeed;
            }
        }
    }
