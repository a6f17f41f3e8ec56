/*
 * Checks that a fresh start passes the splash into build index 1, in main-menu mode, with Hello
 * offered.
 */
using Xunit;

public class StartupTests
{
	[Fact]
	public void SplashLeadsToTheMainMenu()
	{
		Play.Start();
		Assert.Equal(1, UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex);
		Assert.Equal(MainGameManager.GameMode.MAIN_MENU, MainGameManager.instance.gameMode);
		Assert.Contains("press Hello", Play.Do("look"));
	}
}
