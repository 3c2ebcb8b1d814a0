/// <summary>
/// The controls of the player car.
/// </summary>
public enum Keys
{
	up,
	down,
	left,
	right,
	fire,
	secondFire
}
