/*
 * Declares the shop's item kinds, which ShopItems stores per entry, and one-off item kinds
 * numbered 0 to 8.
 */
using UnityEngine;

public enum ItemType {

	None 					= 0,
	Revive3x 				= 1,
	Revive5x 				= 2,
	Revive10x 				= 3,
	Revive20x 				= 4,
	Rage15 					= 5,
	Rage30 					= 6,
	Rage60 					= 7,
	SteakAndChips 			= 8,
	DoubleUp 				= 9,
	DressUp 				= 10,
	FullOn 					= 11,
	Vile 					= 12,
	SkipCurrentObjective 	= 13,
}

public enum OneOffItemType {

	TWEETED				= 0,
	POSTEDONFB			= 1,
	FOLLOWED			= 2,
	LIKE				= 3,
	WATCHTRAILERONE		= 4,
	WATCHTRAILERTWO		= 5,
	BOUGHTFIRSTITEM		= 6,
	HOWTOPLAY			= 7,
	HIGHSCORE			= 8,
}
