using UnityEngine;

/// <summary>
/// One appliance behaviour. SetState calls ExitState on the old state before EnterState on the new.
/// </summary>
public abstract class BaseHumanState
{
	protected Base m_Appliance;																// The appliance using the state.
	
	public abstract void EnterState();														// State entered.
	public abstract void ExitState();														// State exited.
	
	// Constructor.
	public BaseHumanState(Base appliance)
	{
		m_Appliance = appliance;
	}
}
