public enum PlayerNumber
{
	Player1,
	Player2,
	Neither
}
