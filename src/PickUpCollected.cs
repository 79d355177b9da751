/*
 * Handles a collected pickup: it hides the pickup and drops straight into PickUpMoving, and on
 * exit rolls a new random pickup type, sprite and name before choosing a fresh spawn point.
 */
using UnityEngine;

public class PickUpCollected : State<PickUpController>
{
	
	public override void Enter(PickUpController obstacle)
	{
		obstacle.cachedRenderer.enabled = false;
		
		if (!obstacle.ShouldOverlap() && obstacle.cachedCollider)
			obstacle.cachedCollider.enabled = false;
		
		obstacle.stateMachine.ChangeState(Singleton<PickUpMoving>.Instance);
	}
	
	public override void Execute(PickUpController obstacle)
	{	
	}
	
	public override void FixedExecute(PickUpController obstacle)
	{
	}
	
	/// <summary>
	/// Maps an index to a sprite base name and sets the matching pickup type; any index outside 0
	/// to 6 falls back to the golden hoof.
	/// </summary>
	private string GetName(int i, PickUpController obstacle)
	{
		string fileName = string.Empty;
		switch (i)
        {
		case 0:
			fileName = "golden-hoof";
			obstacle.pickUpType = PickupType.GoldenHoof;
			break;
		case 1:
			fileName = "horse-in-it";
			obstacle.pickUpType = PickupType.HorseInIt;
			break;
		case 2:
			fileName = "load-a-bull";
			obstacle.pickUpType = PickupType.LoadABull;
			break;
		case 3:
			fileName = "stomping-time";
			obstacle.pickUpType = PickupType.StompingTime;
			break;
		case 4:
			fileName = "the-horn";
			obstacle.pickUpType = PickupType.Horn;
			break;
		case 5:
			fileName = "extra-life";
			obstacle.pickUpType = PickupType.Life;
			break;
		case 6:
			fileName = "time-challenge";
			obstacle.pickUpType = PickupType.TimeChallenge;
			break;
		default:
			fileName = "golden-hoof";
			obstacle.pickUpType = PickupType.GoldenHoof;
			break;
		}
		return fileName;
	}
	
	public override void Exit(PickUpController obstacle)
    {
		// Range(0, 7) excludes 7, so each of the seven types is equally likely; for example 3
		// gives sprite stomping-time-collectible and object name stomping-time.
		string newName = GetName(UnityEngine.Random.Range(0, 7), obstacle);
		obstacle.cachedSprite.spriteId = obstacle.cachedSprite.GetSpriteIdByName(newName + "-collectible");
		obstacle.cachedTransform.name = newName;
        obstacle.TrySpawn ();
    }
}
