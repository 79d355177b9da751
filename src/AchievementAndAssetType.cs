/*
 * Declares achievement and asset kinds, each enum reserving 0 for None.
 */
using UnityEngine;

public enum AchievementType {
	
	None = 0,
	Human = 1,
	Weapon = 2,
	Food = 3,
	
}

public enum AssetType {
	
	None = 0,
	Cloud = 1,
	Fire = 2,
	Lightening = 3,
	
}
