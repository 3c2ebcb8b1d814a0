/// <summary>
/// Events the player car raises for the level and the in-game interface.
/// </summary>
public delegate void CarIsDead ();
public delegate void FinishReached ();
public delegate void LifeChanged (float currentLife);
public delegate void ShieldChanged (float currentShield);
public delegate void CooldownChanged (float cooldown);
public delegate void SecondCooldownChanged (float secondCooldown);
public delegate void NextTutorial (PopupNames popup);
