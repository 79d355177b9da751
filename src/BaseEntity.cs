/*
 * Abstract base for spawnable game objects. The non-generic BaseEntity is the type ObjectSpawner
 * works with: it declares the spawn, bounds, idle, availability and fade hooks. It also holds the
 * per-entity oscillation values that OscillatingState and SideToSideState read and write each
 * frame. BaseEntity<T> adds cached components, a StateMachine<T> ticked from Unity's Update and
 * FixedUpdate, and shared bounds and idle logic. A subclass must call Setup with itself before its
 * first frame, because Update dereferences the state machine and Setup ends by calling the
 * subclass Reset.
 */
using UnityEngine;

public abstract class BaseEntity : MonoBehaviour
{
    #region Private Variables
    /// <summary>
    /// Transform that the oscillation helpers move. While it is null, their next step falls back to
    /// the entity's own transform, and RestartOscillation clears it back to null.
    /// </summary>
    private Transform m_OscillatingTransform = null;
    #endregion

    #region Overrides
    public abstract void Reset ();

    /// <summary>
    /// ObjectSpawner calls this to choose a candidate position and then tests GetSpawnBounds for
    /// overlap. It ignores the returned Vector3.
    /// </summary>
    public abstract Vector3 TrySpawn ();

    public abstract Bounds GetBounds ();

    public abstract Bounds GetSpawnBounds ();

    public abstract void SetIdle ();

    /// <summary>
    /// The spawner reuses only pooled entities that return true, and activeEntities counts the ones
    /// that return false.
    /// </summary>
    public abstract bool Available ();

    /// <summary>
    /// Returning true skips the overlap test twice: when this entity is placed, and when others are
    /// tested against it.
    /// </summary>
    public abstract bool ShouldOverlap ();

    /// <summary>
    /// The spawner compares this with SpawnEntry.type when it picks a pooled entity to reuse.
    /// </summary>
    public abstract System.Type ObjectType ();

    public abstract void SetShot ();

    public abstract void FadeOutOver(float duration);
    #endregion

    #region Accessors

    //oscillating setup
    private bool m_OscillatingMoveUp = true;
    private float m_OscillatingVelocity = 2.0f;
    private float m_OscillatingMoveSpeed = 0.5f;
    /// <summary>
    /// The cap is the limit the oscillation speed is clamped to. The helpers negate it at each
    /// turn, so its sign follows the current direction.
    /// </summary>
    private float m_OscillatingMaxMoveSpeed = 1.0f;
    /// <summary>
    /// Fraction in the 0 to 1 range that the helpers Lerp between -1 and 1. The value 0.5 starts
    /// the motion mid-swing.
    /// </summary>
    private float m_OscillatingHeightPercentage = 0.5f;

    public bool oscillatingMoveUp { get {return m_OscillatingMoveUp;} set{ m_OscillatingMoveUp = value; }}
    public float oscillatingVelocity { get {return m_OscillatingVelocity;} set { m_OscillatingVelocity = value;}}
    public float oscillatingMoveSpeed { get{return m_OscillatingMoveSpeed;} set { m_OscillatingMoveSpeed = value;}}
    public float oscillatingMaxMoveSpeed { get{return m_OscillatingMaxMoveSpeed;} set { m_OscillatingMaxMoveSpeed = value;}}
    public float oscillatingHeightPercentage { get{ return m_OscillatingHeightPercentage;} set { m_OscillatingHeightPercentage = value;} }
    public Transform oscillatingTransform { get{return m_OscillatingTransform;} set { m_OscillatingTransform = value;} }
    #endregion
}

public abstract class BaseEntity<T> : BaseEntity where T : class
{
    #region Private Variables
    private tk2dSprite m_CachedSprite = null;
    private Transform m_CachedTransform = null;
    private Renderer m_CachedRenderer = null;
    private Collider m_CachedCollider = null;
    private StateMachine<T> m_StateMachine = null;
    private float m_Speed = 0.0f;
    private Camera mainCamera = null;
    private tk2dSprite m_Shadow = null;
    private tk2dSprite m_Glow = null;
    Vector3 m_SpawnPosition = Vector3.zero;
    TestBullMover m_Bull = null;
    #endregion

    #region Mono
    /// <summary>
    /// Components are cached first and Reset runs last, so a subclass Reset can already use the
    /// cached parts and stateMachine.
    /// </summary>
    protected void Setup(T child)
    {
        SetupComponents();
        // The child is the owner that every state callback receives.
        m_StateMachine = new StateMachine<T>(child);
        Reset();
    }

    void SetupComponents()
    {
        m_CachedSprite = GetComponent<tk2dSprite>();
        m_CachedTransform = transform;
        m_CachedRenderer = GetComponent<Renderer>();
        m_CachedCollider = GetComponent<Collider>();
    }

    void Update()
    {
        m_StateMachine.Update();
    }

    void FixedUpdate()
    {
        m_StateMachine.FixedUpdate();
    }
    #endregion

    #region Common Methods
    public override System.Type ObjectType()
    {
        return typeof(T);
    }

    public override Bounds GetBounds ()
    {
        // Box centred on the current position with twice the sprite size and zero depth. A 32x16
        // sprite gives a 64x32 box. Because the depth is zero, two such boxes intersect only if
        // their centres share the same z.
        return new Bounds(m_CachedTransform.position, new Vector3(m_CachedSprite.size.x * 2, m_CachedSprite.size.y * 2, 0.0f));
    }

    public override Bounds GetSpawnBounds()
    {
        // Same box as GetBounds, but centred on spawnPosition, which TrySpawn is expected to set,
        // so a candidate spot can be tested before the entity moves.
        return new Bounds(m_SpawnPosition, new Vector3(m_CachedSprite.size.x * 2, m_CachedSprite.size.y * 2, 0.0f));
    }

    public override void SetIdle()
    {
        // Parks the entity two screen widths left of the origin, keeping its z.
        m_CachedTransform.position = new Vector3(-Screen.width * 2, 0.0f, m_CachedTransform.position.z);
    }

    public override bool ShouldOverlap ()
    {
        return false;
    }
    #endregion

    #region Accessors
    /// <summary>
    /// If SetupComponents found no sprite on this object, the first read looks for a child named
    /// "Body" and caches its sprite.
    /// </summary>
    public tk2dSprite cachedSprite { get { if (m_CachedSprite == null) { m_CachedSprite = cachedTransform.FindChild("Body").GetComponent<tk2dSprite>(); } return m_CachedSprite;} }
    public Transform cachedTransform { get { return m_CachedTransform;} }
    public StateMachine<T> stateMachine { get { return m_StateMachine;} }
    /// <summary>
    /// Looked up once by the "MainCamera" tag and then kept.
    /// </summary>
    public Camera cachedMainCam { get { if (mainCamera == null) { mainCamera = GameObject.FindGameObjectWithTag("MainCamera").camera; } return mainCamera;} }
    public Renderer cachedRenderer { get { if (m_CachedRenderer == null) { m_CachedRenderer = cachedTransform.FindChild("Body").GetComponent<Renderer>(); } return m_CachedRenderer;} }
    /// <summary>
    /// When this object has no Collider of its own, the parent's Collider is used.
    /// </summary>
    public Collider cachedCollider { get { if (m_CachedCollider == null) { m_CachedCollider = cachedTransform.parent.GetComponent<Collider>(); } return m_CachedCollider; } }
    public tk2dSprite cachedShadowSprite { get { if (m_Shadow == null) { m_Shadow = cachedTransform.FindChild("Shadow").GetComponent<tk2dSprite>(); } return m_Shadow;} }
    public tk2dSprite cachedGlowSprite { get { if (m_Glow == null) { m_Glow = cachedTransform.FindChild("Glow").GetComponent<tk2dSprite>(); } return m_Glow;} }
    /// <summary>
    /// Found once by the hierarchy path "3DStuff/Bull" and then cached.
    /// </summary>
    public TestBullMover cachedBull { get { if (m_Bull == null) { m_Bull = GameObject.Find("3DStuff/Bull").GetComponent<TestBullMover>(); } return m_Bull;} }
    public Vector3 spawnPosition { get { return m_SpawnPosition;} set { m_SpawnPosition = value;} }
    public float speed { get { return m_Speed; } set { m_Speed = value;} }
    #endregion
}
