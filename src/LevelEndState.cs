/// <summary>
/// How a level ends once every player is at the exit: the first to arrive wins, or loses.
/// </summary>
public enum LevelEndState
{
	WinnerWins,
	WinnerLoses
}
