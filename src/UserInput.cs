/// <summary>
/// Button state flags, set on press and cleared on release.
/// </summary>
public class UserInput {

    public bool up, down, left, right, fire, secondFire;
}
