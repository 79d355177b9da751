/// <summary>
/// Callbacks a StateMachine runs for its owner: on entry, each frame, each fixed step, and on exit.
/// </summary>
public abstract class State<T> where T : class
{
    public abstract void Enter (T objectType);

    public abstract void Execute (T objectType);

    public abstract void FixedExecute (T objectType);

    public abstract void Exit (T objectType);
}
