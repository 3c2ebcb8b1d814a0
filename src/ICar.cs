/// <summary>
/// A car driven from the player's input.
/// </summary>
public interface ICar
{
	void Move (UserInput input);
}
