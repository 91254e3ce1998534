/*
 * Checks that purchases, upgrades, paint, sign-in, settings, scores and unlocked levels survive a
 * quit and restart, and tests LevelManager paging, locks and level choice on its own.
 */
using System.Linq;
using Xunit;

public class ProgressTests : PlayTest
{
	[Fact]
	public void ProgressIsKeptBetweenRuns()
	{
		P.Coins = 5000;
		Run("tap btnPlay", "tap btnSign0", "tap btnBuyCar", "tap btnUpSpeed", "tap btnColor", "tap btnColor2", "tap btnApplyColor",
			"tap btnSet", "tap btnSound", "tap btnMirrors", "pick dropCamera 1", "pick dropControl 2", "tap btnClose");
		P.Score1 = 7;
		P.level = 3;
		Run("quit");
		Restart();
		Run("tap btnPlay");
		// Of 5000 coins, the free Vehicle0, a 500 speed upgrade and a 500 repaint leave 4000, and
		// the claim adds one ticket.
		Assert.Equal(("4000", "1", "135"), (Text("txtPlayerCoin"), Text("txtPlayerTickets"), Text("txtMaxSpeed")));
		Assert.False(Visible("objLock"));
		Assert.Equal(Swatch(2), Paint);
		Assert.True(Visible("imgGetSign0") && !Visible("btnSign0"));
		Run("tap btnSignClose", "tap btnSet");
		Assert.Equal(("Off", "Off"), (Text("txtSound"), Text("txtMirrors")));
		Assert.Equal((1, 2), (SetManager.Instance.CameraType, SetManager.Instance.ControlType));
		Run("tap btnClose", "tap btnNext", "tap btnNext");
		Assert.Equal("7", Text("txtTypeScore1"));
		Assert.Equal(3, LevelManager.Instance.PageLevels().Count(l => !l.Lock));
	}

	[Fact]
	public void LevelManagerPagesLocksAndChoice()
	{
		LevelManager levels = LevelManager.Instance;
		Assert.Equal(Enumerable.Range(1, 10), levels.PageLevels().Select(l => l.Index));
		Assert.Equal(new[] { 1 }, levels.PageLevels().Where(l => !l.Lock).Select(l => l.Index));
		// Ten levels fit on a single page, so there is no next page and no previous page.
		Assert.Null(levels.NextPageLevels());
		Assert.Null(levels.PrePageLevels());
		Assert.True(levels.SetLevel(1));
		// Level 2 is still locked, so the choice is refused and the current level stays 1.
		Assert.False(levels.SetLevel(2));
		Assert.Equal(1, P.curLevel);
	}
}
