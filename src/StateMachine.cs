/// <summary>
/// Holds an owner's current and previous State&lt;T&gt;. It forwards Unity's frame and fixed-step
/// ticks to the current state, and on each switch it runs Exit on the old state and Enter on the
/// new one.
/// </summary>
public class StateMachine<T> where T : class
{
    #region Private Variables
    State<T> m_CurrentState = null;
    State<T> m_PreviousState = null;
    T m_Owner = null;
    #endregion

    #region Mono
    public StateMachine (T owner)
    {
        m_Owner = owner;
    }
    #endregion

    #region Methods
    public void ChangeState (State<T> state)
    {
        // The old state is recorded before it exits, so calling RevertState twice switches back
        // and forth between two states.
        m_PreviousState = m_CurrentState;

        if (m_CurrentState != null)
        {
            m_CurrentState.Exit(m_Owner);
        }

        m_CurrentState = state;
        // The state must not be null. If there is no previous state, RevertState passes null here
        // and Enter throws a NullReferenceException.
        m_CurrentState.Enter(m_Owner);
    }

    public void RevertState ()
    {
        ChangeState(m_PreviousState);
    }

    public void Update ()
    {
        if (m_CurrentState != null)
        {
            m_CurrentState.Execute(m_Owner);
        }
    }

    public void FixedUpdate ()
    {
        if (m_CurrentState != null)
        {
            m_CurrentState.FixedExecute(m_Owner);
        }
    }
    #endregion

    #region Accessors
    public State<T> currentState { get { return m_CurrentState;} }
    public State<T> previousState { get { return m_PreviousState;} }
    #endregion
}
