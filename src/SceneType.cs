/// <summary>
/// describe the type of scene
/// </summary>
public enum SceneType
{
	/// <summary>
	/// Values start at zero, so MENU is the default scene.
	/// </summary>
	MENU,
	IN_GAME,
	TUTORIAL,
	GAME_OVER,
	SLOTS
}
