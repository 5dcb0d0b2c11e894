/// <summary>
/// A success flag paired with a message string, both public fields.
/// </summary>
public struct ObjCResult
{
	public bool success;
	public string message;
}
