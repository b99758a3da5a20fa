/// <summary>
/// Layer indices as set up in the project's tag manager.
/// </summary>
public enum SRLayers
{
	Default = 0,
	TransparentFX = 1,
	IgnoreRaycast = 2,
	Water = 4,
	UI = 5,
	Car = 8,
	Cortage = 9,
	MainCar = 10,
	GhostMainCar = 11,
	DynamicCar = 12,
	Pit = 13,
	Powerup = 18
}
