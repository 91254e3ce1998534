/// <summary>
/// Lists four states, HOME, CARSSELECT, PLAY and PAUSE, with default values.
/// </summary>
public enum GameState
{
	HOME,
	CARSSELECT,
	PLAY,
	PAUSE
}
