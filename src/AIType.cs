/// <summary>
/// Three agent kinds, Human, Car and Player, with implicit values 0 to 2.
/// </summary>
public enum AIType
{
	Human,
	Car,
	Player
}
