/// <summary>
/// Game state type. this enumaration will specify what the game is currently in
/// </summary>
public enum GameStateType
{
	/// <summary>
	/// Values follow order, so inserting a state shifts every later value.
	/// </summary>
	MAIN_MENU,
	IN_GAME,
	SLOTS,
	SOCIAL,
	SHOP,
	GAME_CENTER,
	GAME_OVER
}
