using UnityEngine;
using System;

/// <summary>
/// Appliance character. It caches its parts, loads appliance prefabs on demand, keeps to the
/// platform it stands on and switches between states.
/// </summary>
public class Base : MonoBehaviour {
	
	private Transform m_Transform;											// Cached transform of entity.
	private Collider m_Collider;											// Cached collider of entity.
	private Rigidbody m_Rigidbody;											// Cached Rigidody of entity.
	private Rigidbody m_ParentRigidbody;									// Cached Rigidbody of parent transform.
	
	/// <summary>
	/// Shared by all instances. Limits are pulled this far inside each platform edge.
	/// </summary>
	private static float s_PlatformPadding = 10f;							// [Player Variables] Padding from left/right colliders of platforms.
	
	private HumanAnimations m_FacialAnimations;								// Cached facial animations component.
	
	private tk2dSprite m_Body;												// Cached tk2dSprite of body.
	private tk2dSprite m_LeftFoot;											// Cached tk2dSprite of left foot.
	private tk2dSprite m_RightFoot;											// Cached tk2dSprite of right foot.
	private tk2dSprite m_Mouth;												// Cached tk2dSprite of mouth.
	private tk2dSprite m_Eyes;												// Cached tk2dSprite of eyes.
	private tk2dSprite m_EyeLeft;											// Cached tk2dSprite of left eye.
	private tk2dSprite m_EyeRight;											// Cached tk2dSprite of right eye.
	
	/// <summary>
	/// -1 means not looked up yet. These are static, so the first instance to ask fixes the id for
	/// every appliance, using its own mouth or eyes sprite.
	/// </summary>
	private static int s_SadMouth = -1;										// Cached sprite ID of sad mouth.
	private static int s_ClosedEyes = -1;									// Cached sprite ID of closed eyes.
	
	public static int s_BulbOff = -1;										// Cached sprite ID of bulb off.
	public static int s_BulbOn = -1;										// Cached sprite ID of bulb on.
	
	public CustomGUI m_GUI;													// Cached gui of entity.
	
	private Renderer[] m_Renderers;											// Cached renderers of all children.
	
	public delegate void ApplianceEvent(Base sender);						// Declaration of delegate.
	public event ApplianceEvent ApplianceDied;								// Declaration of event.
	
	// Prefabs.
	private static Base s_BulbPrefab;										// Cached bulb prefab.
	private static Base s_FridgePrefab;										// Cached fridge prefab.
	private static Base s_HairDryerPrefab;									// Cached hair dryer prefab.
	private static Base s_IronPrefab;										// Cached iron prefab.
	private static Base s_KettlePrefab;										// Cached kettle prefab.
	private static Base s_MicrowavePrefab;									// Cached microwave prefab.
	private static Base s_OvenPrefab;										// Cached oven prefab.
	private static Base s_PhonePrefab;										// Cached phone prefab.
	private static Base s_TelevisionPrefab;									// Cached television prefab.
	private static Base s_ToasterPrefab;									// Cached toaster prefab.
	private static Base s_WashingMachinePrefab;								// Cached washing machine prefab.
	
	// States.
	private BaseHumanState m_State;											// Cached state.
	public Appliance applianceType;											// Type of entity.
	public ApplianceState currentState;										// Current state.
	
	// OtherCollidables.
	private int m_OtherCollidableLayerIndex = -1;							// Cached index of current layer.
	
	#region Cached
	public Transform cachedTransform
	{
		get
		{
			if (m_Transform == null)
				m_Transform = transform;
			return m_Transform;
		}
	}
	public Collider cachedCollider
	{
		get
		{
			if (m_Collider == null)
				m_Collider = collider;
			return m_Collider;
		}
	}
	public Rigidbody cachedRigidbody
	{
		get
		{
			if (m_Rigidbody == null)
				m_Rigidbody = rigidbody;
			return m_Rigidbody;
		}
	}
	/// <summary>
	/// Expects the object holding the rigidbody to be two levels above this entity. With a
	/// shallower hierarchy, parent.parent is null and this throws.
	/// </summary>
	public Rigidbody cachedParentRigidbody
	{
		get
		{
			if (m_ParentRigidbody == null)
				m_ParentRigidbody = cachedTransform.parent.parent.rigidbody;
			return m_ParentRigidbody;
		}
	}
	
	public HumanAnimations cachedHumanAnimations
	{
		get
		{
			if (m_FacialAnimations == null)
				m_FacialAnimations = GetComponent<HumanAnimations>();
			return m_FacialAnimations;
		}
	}
	/// <summary>
	/// These lookups need children with exactly these names. A missing child throws on first
	/// access.
	/// </summary>
	public tk2dSprite cachedBody
	{
		get
		{
			if (m_Body == null)
				m_Body = cachedTransform.FindChild("Body").GetComponent<tk2dSprite>();
			return m_Body;
		}
	}
	public tk2dSprite cachedLeftFoot
	{
		get
		{
			if (m_LeftFoot == null)
				m_LeftFoot = cachedTransform.FindChild("FootLeft").GetComponent<tk2dSprite>();
			return m_LeftFoot;
		}
	}
	public tk2dSprite cachedRightFoot
	{
		get
		{
			if (m_RightFoot == null)
				m_RightFoot = cachedTransform.FindChild("FootRight").GetComponent<tk2dSprite>();
			return m_RightFoot;
		}
	}
	public tk2dSprite cachedMouth
	{
		get
		{
			if (m_Mouth == null)
				m_Mouth = cachedTransform.FindChild("Mouth").GetComponent<tk2dSprite>();
			return m_Mouth;
		}
	}
	public tk2dSprite cachedEyes
	{
		get
		{
			if (m_Eyes == null)
				m_Eyes = cachedTransform.FindChild("Eyes").GetComponent<tk2dSprite>();
			return m_Eyes;
		}
	}
	public int cachedClosedEyes
	{
		get
		{
			if (s_ClosedEyes == -1)
				cachedEyes.TryGetSpriteIdByName("Bulb eyes closed", out s_ClosedEyes);
			return s_ClosedEyes;
		}
	}
	public tk2dSprite cachedEyeLeft
	{
		get
		{
			if (m_EyeLeft == null)
				m_EyeLeft = cachedTransform.FindChild("EyeLeft").GetComponent<tk2dSprite>();
			return m_EyeLeft;
		}
	}
	public tk2dSprite cachedEyeRight
	{
		get
		{
			if (m_EyeRight == null)
				m_EyeRight = cachedTransform.FindChild("EyeRight").GetComponent<tk2dSprite>();
			return m_EyeRight;
		}
	}
	/// <summary>
	/// Adds the whole body height to the position. For example, y 100 with a body 80 high gives
	/// 180.
	/// </summary>
	public float charTopY
	{
		get
		{
			return cachedTransform.position.y + cachedBody.size.y;
		}
	}
	public float charBodyX
	{
		get
		{
			return cachedTransform.position.x + cachedBody.size.x;
		}
	}
	public Renderer[] cachedRenderers
	{
		get
		{
			if (m_Renderers == null)
				m_Renderers = GetComponentsInChildren<Renderer>();
			return m_Renderers;
		}
	}
	
	// Static prefabs.
	public static Base bulbPrefab
	{
		get
		{
			// Loaded once from a Resources folder and shared. If the asset is missing,
			// Resources.Load returns null and the load is tried again on the next access.
			if (s_BulbPrefab == null)
				s_BulbPrefab = (Base)Resources.Load("Prefabs/Bulb", typeof(Base));
			return s_BulbPrefab;
		}
	}
	public static Base fridgePrefab
	{
		get
		{
			if (s_FridgePrefab == null)
				s_FridgePrefab = (Base)Resources.Load("Prefabs/Fridge", typeof(Base));
			return s_FridgePrefab;
		}
	}
	public static Base hairDryerPrefab
	{
		get
		{
			if (s_HairDryerPrefab == null)
				s_HairDryerPrefab = (Base)Resources.Load("Prefabs/HairDryer", typeof(Base));
			return s_HairDryerPrefab;
		}
	}
	public static Base ironPrefab
	{
		get
		{
			if (s_IronPrefab == null)
				s_IronPrefab = (Base)Resources.Load("Prefabs/Iron", typeof(Base));
			return s_IronPrefab;
		}
	}
	public static Base kettlePrefab
	{
		get
		{
			if (s_KettlePrefab == null)
				s_KettlePrefab = (Base)Resources.Load("Prefabs/Kettle", typeof(Base));
			return s_KettlePrefab;
		}
	}
	public static Base microwavePrefab
	{
		get
		{
			if (s_MicrowavePrefab == null)
				s_MicrowavePrefab = (Base)Resources.Load("Prefabs/Microwave", typeof(Base));
			return s_MicrowavePrefab;
		}
	}
	public static Base ovenPrefab
	{
		get
		{
			if (s_OvenPrefab == null)
				s_OvenPrefab = (Base)Resources.Load("Prefabs/Oven", typeof(Base));
			return s_OvenPrefab;
		}
	}
	public static Base phonePrefab
	{
		get
		{
			if (s_PhonePrefab == null)
				s_PhonePrefab = (Base)Resources.Load("Prefabs/Phone", typeof(Base));
			return s_PhonePrefab;
		}
	}
	public static Base televisionPrefab
	{
		get
		{
			if (s_TelevisionPrefab == null)
				s_TelevisionPrefab = (Base)Resources.Load("Prefabs/Television", typeof(Base));
			return s_TelevisionPrefab;
		}
	}
	public static Base toasterPrefab
	{
		get
		{
			if (s_ToasterPrefab == null)
				s_ToasterPrefab = (Base)Resources.Load("Prefabs/Toaster", typeof(Base));
			return s_ToasterPrefab;
		}
	}
	public static Base washingMachinePrefab
	{
		get
		{
			if (s_WashingMachinePrefab == null)
				s_WashingMachinePrefab = (Base)Resources.Load("Prefabs/WashingMachine", typeof(Base));
			return s_WashingMachinePrefab;
		}
	}
	
	public int cachedSadMouth
	{
		get
		{
			if (s_SadMouth == -1)
				cachedMouth.TryGetSpriteIdByName("Sad mouth", out s_SadMouth);
			return s_SadMouth;
		}
	}
	
	// Return gui of the entity.
	public CustomGUI cachedGUI
	{
		get
		{
			// Walks up from the parent and searches each ancestor's subtree, so the nearest
			// ancestor containing a CustomGUI wins. If none is found, the error is logged, null is
			// returned, and the search runs again on the next access.
			if (m_GUI == null)
			{
				CustomGUI gui = null;
				Transform currentParent = cachedTransform.parent;
				while (gui == null && currentParent != null)
				{
					gui = currentParent.GetComponentInChildren<CustomGUI>();
					if (gui == null)
						currentParent = currentParent.parent;
				}
				if (gui != null)
					m_GUI = gui;
				else
					Debug.LogError("Error! Couldn't Find GUI in Scene");
			}
			return m_GUI;
		}
		set
		{
			m_GUI = value;
		}
	}
	#endregion
	
	/// <summary>
	/// float.MaxValue means no minimum ground has been recorded yet.
	/// </summary>
	[HideInInspector] public float minGroundY = float.MaxValue;								// Player Variables: Minimum ground Y-coordinate value.
	[HideInInspector] public BoxCollider ground;											// Player Variables: Cached ground.
	[HideInInspector] public Transform groundTrans;											// Player Variables: Cached transform of ground.
	/// <summary>
	/// -1 means no ground index.
	/// </summary>
	[HideInInspector] public int currentIndex = -1;											// Player Variables: Current index of ground.

	public Transform currentColumnTransform;												// Componenet Variables: Transform that platform is on.
	
	[HideInInspector] public float moveSpeed = 400.0f;										// Componenet Variables: Current move speed.
	[HideInInspector] public float moveDistance;											// Componenet Variables: Distance the entity may move to either side.
	[HideInInspector] public float pauseTime;												// Componenet Variables: Current pause time.
	[HideInInspector] public float landPauseTime;											// Componenet Variables: Current land pause time.
	[HideInInspector] public float xMin;													// Componenet Variables: Left x-coordinate limit.
	[HideInInspector] public float xMax;													// Componenet Variables: Right x-coordinate limit.
	public bool isPaused;																	// Componenet Variables: Determines if movement of entity is paused.
	
	[HideInInspector] public Transform target;												// Target Variables: Target to move towards.
	[HideInInspector] public BoxCollider platformToStayOn;									// Target Variables: Current cached platform to stay on.
	[HideInInspector] public tk2dSlicedSprite platformToStayOnSprite;						// Target Variables: Current cached platform's sprite to stay on.
	[HideInInspector] public bool atEdge;													// Target Variables: Determines if targeter is at edge.
	
	public bool usesMinGround;																// Min Ground Variables: Determines if using minimum ground.
	[HideInInspector] public bool canUseMinGround;											// Min Ground Variables: Determines if can use minimum ground.
	
	[HideInInspector] public float landYPos;												// Jumping Variables: y-coordinate value on ground to land at.
	[HideInInspector] public bool shouldHop;												// Jumping Variables: Determines if entity should perform larger hops.
	[HideInInspector] public bool isJumping;												// Jumping Variables: Determines if entity is jumping.
	[HideInInspector] public bool isFalling;												// Jumping Variables: Determines if entity is falling.
	
	[HideInInspector] public float currYVel;												// Velocity Variables: Current velocity of entity's y-axis.
	private float m_JumpVelocity = 800.0f;													// Velocity Variables: Jump velocity of entity.
	private float m_FallVelocity = 1000.0f;													// Velocity Variables: Fall velocity of entity.
	
	[HideInInspector] public float time;													// Fall Variables: Current time.
	[HideInInspector] public float duration;												// Fall Variables: Current duration.
	
	[HideInInspector] public int appDestroyed;												// Delete Variables: Integer representing destroyed <appliance>.

	// Initialize variables.
	private void Start() 
	{		
		// Looked up once. OnTriggerStay ignores colliders on this layer.
		m_OtherCollidableLayerIndex = LayerMask.NameToLayer("OtherCollidable");
		// These are the same five types that get a landing pause in the switch below.
		shouldHop = (applianceType == Appliance.Iron || applianceType == Appliance.Oven || applianceType == Appliance.Phone ||
					 applianceType == Appliance.Television || applianceType == Appliance.WashingMachine);
		
		// Random flip values.
		if (UnityEngine.Random.Range(0, 10) < 5)
			cachedTransform.localScale = new Vector3(-1, 1, 1);
		
		// If state is null, start in default state.
		if (m_State == null)
		{
			// Bulb and hair dryer start idle, all others start moving. Only the hopping types get
			// a landing pause of 1.
			switch (applianceType)
			{
			case Appliance.Bulb:
			case Appliance.HairDryer:
				currentState = ApplianceState.Idle;
				m_State.EnterState();
				break;
			case Appliance.Iron:
			case Appliance.Oven:
			case Appliance.Phone:
			case Appliance.Television:
			case Appliance.WashingMachine:
				currentState = ApplianceState.Move;
				m_State.EnterState();
				landPauseTime = 1;
				break;
			case Appliance.Fridge:
			case Appliance.Kettle:
			case Appliance.Microwave:
			case Appliance.Toaster:
				currentState = ApplianceState.Move;
				m_State.EnterState();
				break;
			};
		}
	}
	
	// Determines if entity is paused.
	public void Pause()
	{
		isPaused = true;
	}
	
	// Determines if entity is resume.
	public void Resume()
	{
		isPaused = false;
	}
	
	// Determine if player is on ground.
	private void OnTriggerStay(Collider col)
	{
		// Landing is only taken while falling or at rest. The trigger is ignored while either
		// collider is off, for the OtherCollidable layer, and while the minimum ground is in use.
		if (!col.enabled || !cachedCollider.enabled || currYVel > 0 ||
			(col.gameObject.layer == m_OtherCollidableLayerIndex) || usesMinGround)
			return;
		
		// If this collider is already our ground, return.
		if (ground != null && col == ground)
			return;
		
		// Assumes every trigger reaching here is a BoxCollider. Any other collider type throws on
		// this cast.
		BoxCollider currentGround = (BoxCollider)col;
		
		// Find left and right limits, lets us stay on the platform and not go off the sides of it.
		if (platformToStayOn == null)
		{
			// Only a platform more than 100 units below the entity's pivot counts as ground.
			// Platforms beside or above are ignored.
			if (currentGround.transform.position.y < cachedTransform.position.y - 100)
			{
				platformToStayOn = currentGround;
				platformToStayOnSprite = platformToStayOn.GetComponent<tk2dSlicedSprite>();
				
				if (canUseMinGround)
					canUseMinGround = false;
				
				// A visible platform sets the limits from its own width, padded at both ends. For
				// example, a platform at local x 200 under a grandparent at 0, with width 300,
				// gives xMin 210 and xMax 490.
				if (platformToStayOnSprite.cachedRenderer.enabled)
				{
					xMin = platformToStayOnSprite.cachedTransform.parent.parent.localPosition.x + platformToStayOnSprite.cachedTransform.localPosition.x + s_PlatformPadding;
					xMax = platformToStayOnSprite.cachedTransform.parent.parent.localPosition.x + platformToStayOnSprite.cachedTransform.localPosition.x + platformToStayOn.size.x - s_PlatformPadding;
				}
				else
				{
					// A hidden platform starts from moveDistance on either side of the entity. The
					// loops then walk across adjacent platforms while the padded edge is still
					// inside that range, stopping on a miss or after five hops. The final limits
					// are the edges reached, not moveDistance.
					xMin = cachedTransform.localPosition.x - moveDistance;
					xMax = cachedTransform.localPosition.x + moveDistance;
					float leftX = platformToStayOnSprite.cachedTransform.parent.parent.localPosition.x + platformToStayOnSprite.cachedTransform.localPosition.x + platformToStayOn.center.x - platformToStayOn.size.x / 2 + s_PlatformPadding;
					float rightX = platformToStayOnSprite.cachedTransform.parent.parent.localPosition.x + platformToStayOnSprite.cachedTransform.localPosition.x + platformToStayOn.center.x + platformToStayOn.size.x / 2 - s_PlatformPadding;
					
					int count = 0;
					BoxCollider coll = currentGround;
					while (leftX > xMin && count < 5)
					{
						RaycastHit hit;
						Vector3 raycastStart = new Vector3(coll.transform.position.x + coll.center.x - coll.size.x / 2 + s_PlatformPadding, coll.transform.position.y + coll.center.y, coll.transform.position.z);
						// The ray starts 10 units beyond the collider's left edge and 1 unit in
						// front in z, and is cast 1 unit along +z. It only hits a collider lying
						// at that x in the same plane.
						if (Physics.Raycast(new Vector3(raycastStart.x - s_PlatformPadding * 2.0f, raycastStart.y, raycastStart.z - 1), new Vector3(0, 0, 1), out hit, 1))
						{
							coll = (BoxCollider)hit.collider;
							tk2dSlicedSprite sprite = coll.GetComponent<tk2dSlicedSprite>();
							leftX = sprite.cachedTransform.parent.parent.localPosition.x + sprite.cachedTransform.localPosition.x + coll.center.x - coll.size.x / 2 + s_PlatformPadding;
						}
						else
						{
							break;
						}
						count++;
					}
					count = 0;
					coll = currentGround;
					while (rightX < xMax && count < 5)
					{
						RaycastHit hit;
						Vector3 raycastStart = new Vector3(coll.transform.position.x + coll.center.x + coll.size.x / 2 - s_PlatformPadding, coll.transform.position.y + coll.center.y, coll.transform.position.z);
						// Mirrors the left search: 10 units beyond the collider's right edge.
						if (Physics.Raycast(new Vector3(raycastStart.x + s_PlatformPadding * 2.0f, raycastStart.y, raycastStart.z - 1), new Vector3(0, 0, 1), out hit, 2))
						{
							coll = (BoxCollider)hit.collider;
							tk2dSlicedSprite sprite = coll.GetComponent<tk2dSlicedSprite>();
							rightX = sprite.cachedTransform.parent.parent.localPosition.x + sprite.cachedTransform.localPosition.x + coll.center.x + coll.size.x / 2 - s_PlatformPadding;
						}
						else
						{
							break;
						}
					count++;
					}
					xMin = leftX;
					xMax = rightX;
				}
			}
		}
		
		// Determine if we are on a ground collider (so we move with it).
		if (currentGround.transform.position.y < cachedTransform.position.y - 100)
		{
			ground = currentGround;
			groundTrans = ground.transform;
			// The bulb records its ground but never snaps to it.
			if (applianceType != Appliance.Bulb)
			{
				// Stop jumping.
				landYPos = currentGround.transform.parent.localPosition.y + currentGround.transform.localPosition.y + currentGround.size.y * 1.75f;
				if (applianceType == Appliance.Phone)
					landYPos -= 10;
				// Only snaps while airborne, so walking across a platform does not reset the fall
				// timer.
				if (isJumping || isFalling)
				{
					currYVel = 0;
					cachedTransform.localPosition = new Vector3(cachedTransform.localPosition.x, landYPos, cachedTransform.localPosition.z);
					time = 0;
					duration = 1.0f;
					isJumping = false;
					isFalling = false;
				}
			}
		}
	}
	
	/// <summary>
	/// Only leaving the current ground clears it. platformToStayOn and the x limits are kept.
	/// </summary>
	private void OnTriggerExit(Collider col)
	{
		// Check if we are no longer on the platform collider, set it back to null if so.
		if (col == ground)
		{
			ground = null;
			groundTrans = null;
		}
	}
	
	// Hide the entity.
	public void Hide()
	{
		cachedCollider.enabled = false;
		// Turn off tappable things.
		if (applianceType == Appliance.Bulb)
			cachedTransform.FindChild("Body").collider.enabled = false;
		
		foreach(Renderer renderer in cachedRenderers)
			renderer.enabled = false;
	}
	
	// Show the entity.
	public void Show()
	{
		// Flash and Sparks children are left off when the rest is shown.
		foreach(Renderer renderer in cachedRenderers)
		{
			renderer.enabled = true;
			if (renderer.gameObject.name == "Flash" || renderer.gameObject.name == "Sparks")
				renderer.enabled = false;
		}
		
		if (applianceType == Appliance.Bulb)
			cachedTransform.FindChild("Body").collider.enabled = true;
		
		cachedCollider.enabled = true;
	}
	
	// Disables all movements of the entity.
	public void Freeze()
	{
		// Unity's bool check is false once the object is destroyed, so calls after destruction do
		// nothing.
		if (!this)
			return;
		
		enabled = false;
		cachedHumanAnimations.enabled = false;
		Hide();
	}
	
	// Enables all movements of the entity.
	public void UnFreeze()
	{
		if (!this)
			return;
		
		// Shows before re-enabling, the reverse of Freeze.
		Show();
		enabled = true;
		cachedHumanAnimations.enabled = true;
	}
	
	// Sets the state of the entity.
	public void SetState(ApplianceState newState)
	{
		// The old state exits before the new one is recorded.
		if (m_State != null)
			m_State.ExitState();
		
		currentState = newState;
		
		switch(currentState)
		{
		case ApplianceState.Idle:
			m_State.EnterState();
			break;
		case ApplianceState.Move:
			m_State.EnterState();
			break;
		case ApplianceState.Special:
			m_State.EnterState();
			break;
		case ApplianceState.Die:
			// Listeners hear of the death before the Die state is entered, while currentState
			// already reads Die.
			if (ApplianceDied != null)
				ApplianceDied(this);
			m_State.EnterState();
			break;
		}
	}
	
	// Start following the target (only bulb).
	public void StartFollowing(Transform player)
	{
		// A bulb already following keeps its first target. StopFollowing must run before a new
		// target is taken.
		if (target != null)
			return;
		
		target = player;
		SetState(ApplianceState.Move);
	}
	
	// Stop following the target (only bulb).
	public void StopFollowing(Transform player)
	{
		target = null;
		SetState(ApplianceState.Idle);
	}
	
	// Accessors.
	public float jumpVelocity
    {
        get { return m_JumpVelocity; }
		set { m_JumpVelocity = value; }
    }
	public float fallVelocity
	{
		get { return m_FallVelocity; }
		set { m_FallVelocity = value; }
	}
}
