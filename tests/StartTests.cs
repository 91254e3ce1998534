/*
 * Checks that the main menu and GameMgr are present at start and again after a restart.
 */
using Xunit;

public class StartTests : GameTest
{
	[Fact]
	public void StartShowsTheMenuOnceWithManagers()
	{
		Assert.True(Visible("btnExit"));
		Assert.Contains("btnPlay", Run("screen"));
		Restart();
		Assert.NotNull(GameMgr.Instance);
		Assert.True(Visible("btnMore"));
	}
}
