public class GameManager : GMBase
{
	public MenuController controller;
	public LevelController level;
	public bool skipMenuIntro = false;

	public string Version
	{
		get
		{
			return "1.0";
		}
	}
}
