/*
 * Idle state for a weapon. Entering it hides the weapon, turns off the collider unless overlap is
 * allowed, and starts a respawn; leaving it shows the weapon again under the same collider rule.
 * Its per-frame methods are empty, so the weapon waits here until coRespawn moves it on.
 */
using UnityEngine;

public class ATWeaponIdle : State<ATWeaponController>
{
	public override void Enter (ATWeaponController obstacle)
	{
		obstacle.cachedRenderer.enabled = false;
		if(!obstacle.ShouldOverlap() && obstacle.cachedCollider)
			obstacle.cachedCollider.enabled = false;
		obstacle.Respawn ();
	}
	
	public override void Execute (ATWeaponController obstacle)
	{
	}
	
	public override void FixedExecute(ATWeaponController obstacle)
	{
	}
	
	public override void Exit (ATWeaponController obstacle)
	{
		obstacle.cachedRenderer.enabled = true;
		if(!obstacle.ShouldOverlap() && obstacle.cachedCollider)
			obstacle.cachedCollider.enabled = true;
	}
}
