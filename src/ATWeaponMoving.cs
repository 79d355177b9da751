/*
 * Moving state that flies a weapon across the screen every frame and sends it back to idle once it
 * leaves, recording the avoid. Only Execute has a body, so movement runs per frame, not in
 * FixedExecute.
 */
using UnityEngine;

public class ATWeaponMoving : OscillatingState<ATWeaponController>
{
	public override void Enter (ATWeaponController obstacle)
	{
	}
	
	public override void Execute (ATWeaponController obstacle)
	{
		// Clearing the target every frame keeps the pointer hidden while the weapon is in flight.
		obstacle.weaponPointer.target = null;
		
		// Full visible width, twice the camera's half-width: an orthographic size of 768 at aspect
		// 1.5 gives 2304.
		var screenWidth = obstacle.cachedMainCam.orthographicSize * obstacle.cachedMainCam.aspect * 2f;
		// Half the visible height plus a 300 margin, so 768 gives 1068.
		var screenHeight = obstacle.cachedMainCam.orthographicSize + 300f; 

		// Both speeds are doubled, so a yMoveSpeed of 400 moves 800 units per second.
		obstacle.cachedTransform.position += new Vector3(obstacle.moveSpeed * Time.deltaTime * 2f, obstacle.yMoveSpeed *Time.deltaTime * 2f, 0f);
		// Spears keep their fixed tilt; every other weapon spins by rotaterSpeed degrees per
		// frame.
		if(obstacle.cachedTransform.name != "ATSpear")
			obstacle.cachedTransform.localEulerAngles += new Vector3(0f, 0f, obstacle.rotaterSpeed);

		// Each exit branch counts one avoided weapon and returns it to idle. The x check is
		// separate from the y check, so a weapon past both limits in one frame is counted twice.
		// The top and bottom limits count only for a weapon heading that way, since the top and
		// bottom spawn points (y 1200 and -1200) lie beyond them.
		if (obstacle.yMoveSpeed < 0f && (obstacle.cachedTransform.position.y + obstacle.cachedSprite.size.y) < -screenHeight)
		{
			GameManager.Current.WEAPONS_AVOIDED += 1;
			GameManager.Current.IncreaseStat("WEAPONS_AVOIDED", GameManager.Current.WEAPONS_AVOIDED);

			obstacle.weaponsAvoided++;
			// The achievement check reads the stored WEAPONS_AVOIDED preference, not the counter
			// just incremented on GameManager.
			GameManager.Current.CheckAchievements(AchievementType.Weapon, PlayerPrefs.GetInt("WEAPONS_AVOIDED"));
			obstacle.cachedBull.cachedGUI.cachedAttackZoneBull.WeaponMissed();
			obstacle.stateMachine.ChangeState(Singleton<ATWeaponIdle>.Instance);
		}
		else if(obstacle.yMoveSpeed > 0f && (obstacle.cachedTransform.position.y + obstacle.cachedSprite.size.y) > screenHeight)
		{
			GameManager.Current.WEAPONS_AVOIDED += 1;
			GameManager.Current.IncreaseStat("WEAPONS_AVOIDED", GameManager.Current.WEAPONS_AVOIDED);

			obstacle.weaponsAvoided++;
			GameManager.Current.CheckAchievements(AchievementType.Weapon, PlayerPrefs.GetInt("WEAPONS_AVOIDED"));
			obstacle.cachedBull.cachedGUI.cachedAttackZoneBull.WeaponMissed();
			obstacle.stateMachine.ChangeState(Singleton<ATWeaponIdle>.Instance);
		}	
		// The side limits apply in either direction of travel, and both compare position plus
		// sprite width against the full screen width.
		if((obstacle.cachedTransform.position.x + obstacle.cachedSprite.size.x) < -screenWidth)
		{
			GameManager.Current.WEAPONS_AVOIDED += 1;
			GameManager.Current.IncreaseStat("WEAPONS_AVOIDED", GameManager.Current.WEAPONS_AVOIDED);

			obstacle.weaponsAvoided++;
			GameManager.Current.CheckAchievements(AchievementType.Weapon, PlayerPrefs.GetInt("WEAPONS_AVOIDED"));
			obstacle.cachedBull.cachedGUI.cachedAttackZoneBull.WeaponMissed();
			obstacle.stateMachine.ChangeState(Singleton<ATWeaponIdle>.Instance);
		}
		else if((obstacle.cachedTransform.position.x + obstacle.cachedSprite.size.x) > screenWidth)
		{
			GameManager.Current.WEAPONS_AVOIDED += 1;
			GameManager.Current.IncreaseStat("WEAPONS_AVOIDED", GameManager.Current.WEAPONS_AVOIDED);

			obstacle.weaponsAvoided++;
			GameManager.Current.CheckAchievements(AchievementType.Weapon, PlayerPrefs.GetInt("WEAPONS_AVOIDED"));
			obstacle.cachedBull.cachedGUI.cachedAttackZoneBull.WeaponMissed();
			obstacle.stateMachine.ChangeState(Singleton<ATWeaponIdle>.Instance);
		}					
	}
	
	public override void FixedExecute(ATWeaponController obstacle)
	{
	}
	
	public override void Exit(ATWeaponController obstacle)
	{
	}	
}
