/*
 * Declares the enums for human kinds, appliances and their states, directions and pickups, each
 * numbered from zero.
 */
using UnityEngine;

public enum HumanType {
	
	None = 0,
	Normal = 1,
	Fat = 2,
	Small = 3,
	Trucker = 4,
	African = 5,
	
}

public enum Appliance {
	
	Bulb = 0,
	Fridge = 1,
	HairDryer = 2,
	Iron = 3,
	Kettle = 4,
	Microwave = 5,
	Oven = 6,
	Phone = 7,
	Television = 8,
	Toaster = 9,
	WashingMachine = 10,
	
}

public enum ApplianceState {
	
	Idle = 0,
	Move = 1,
	Special = 2,
	Die = 3
	
}

/// <summary>
/// None is 0, and the four diagonals follow the four straight directions as 5 to 8.
/// </summary>
public enum Direction {
	
	None = 0,
	Up = 1,
	Down = 2,
	Left = 3,
	Right = 4,
	UpLeft = 5,
	UpRight = 6,
	DownLeft = 7,
	DownRight = 8,
	
}

public enum PickupType {
	
	None = 0,
	GoldenHoof = 1,
	LoadABull = 2,
	Life = 3,
	Horn = 4,
	HorseInIt = 5,
	TimeChallenge = 6,
	StompingTime = 7,
	
}
