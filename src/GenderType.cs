/// <summary>
/// Two values, Male and Female, with implicit values 0 and 1.
/// </summary>
public enum GenderType
{
	Male,
	Female
}
