/// <summary>
/// Two rotation senses, left and right, valued 0 and 1.
/// </summary>
public enum Rotation
{
	ROTATE_LEFT,
	ROTATE_RIGHT
}
