/*
 * Checks the game's edge rules. Purchases are refused one coin short and the bonus draw spends one
 * ticket per draw. Upgrade prices follow fixed tables. Level choice accepts 0 and rejects locked
 * or out-of-range values. The timer counts only in timed mode, and boost depends on fuel. The
 * camera follows a cycle. The sign-in countdown is measured against the real clock, and best
 * scores are kept per mode.
 */
using System;
using System.Linq;
using System.Threading;
using UnityEngine;
using Xunit;

public class RuleTests : PlayTest
{
	[Fact]
	public void CoinsAndTicketsAreSpentOnlyWhenTheBalanceCovers()
	{
		Garage();
		Run("tap btnBuyCar", "tap btnNextCar");
		// 2999 is one coin short of Vehicle1's 3000, and 499 below is one coin short of the 500
		// upgrade and repaint.
		P.Coins = 2999;
		Run("tap btnBuyCar");
		Assert.Equal(("NOT Enough Coins", 2999, true), (Text("txtMessage"), P.Coins, CarManager.Instance.currentCar.Locked));
		P.Coins = 499;
		Run("tap btnPreCar", "tap btnUpAcc", "tap btnColor", "tap btnColor4", "tap btnApplyColor");
		Assert.Equal(("NOT Enough Coins", 499, 0), (Text("txtMessage"), P.Coins, CarManager.Instance.currentCar.AccLevel));
		Assert.NotEqual(Swatch(4), CarManager.Instance.currentCar.color);
		// With no tickets, starting the draw takes nothing and no prize is paid.
		Run("tap btnColorClose", "tap btnBonus", "tap btnBonusStart", "wait 2.5");
		Assert.Equal((0, 499), (P.Tickets, P.Coins));
		P.Tickets = 2; // a second Start while the draw spins buys nothing, so it keeps its ticket
		Run("tap btnBonusStart", "tap btnBonusStart", "wait 2.5");
		Assert.Equal(1, P.Tickets);
	}

	[Fact]
	public void UpgradesCostTheirTableUpToTheCapThenShowMax()
	{
		P.Coins = 13000;
		Garage();
		Run("tap btnBuyCar");
		// Vehicle0 is free, so 13000 pays for exactly the twelve upgrades (3500 + 2800 + 2500 +
		// 4200) and leaves 0.
		foreach (var (stat, costs) in new[] { ("Speed", new[] { 500, 1000, 2000 }), ("Brake", new[] { 400, 800, 1600 }),
			("Fuel", new[] { 300, 700, 1500 }), ("Acc", new[] { 500, 1200, 2500 }) })
		{
			foreach (int cost in costs)
			{
				int before = P.Coins;
				Assert.Equal(cost.ToString(), Text("txt" + stat + "UpCoins"));
				Run("tap btnUp" + stat);
				Assert.Equal(before - cost, P.Coins);
			}
			Assert.Equal("Max", Text("txt" + stat + "UpCoins"));
			int left = P.Coins;
			Run("tap btnUp" + stat);
			Assert.Equal(("Highest Level", left), (Text("txtMessage"), P.Coins));
		}
		// Three levels each give speed 120 + 3×15 = 165, brake 8 + 3×2 = 14 and fuel 4 + 3 = 7.
		Assert.Equal(("165", "14", "7", "8"), (Text("txtMaxSpeed"), Text("txtBrake"), Text("txtMaxFuel"), Text("txtAcc")));
	}

	[Fact]
	public void SetLevelTakesZeroAsHighestAndRefusesLockedOrOutOfRange()
	{
		P.level = 4;
		LevelManager levels = LevelManager.Instance;
		Assert.Equal(4, levels.PageLevels().Count(l => !l.Lock));
		// Zero chooses the highest unlocked level, which here is 4.
		Assert.True(levels.SetLevel(0));
		Assert.Equal(4, P.curLevel);
		Assert.True(levels.SetLevel(2));
		// 5 is locked, while 11 and -1 are outside the ten levels; every refusal leaves the
		// current level at 2.
		foreach (int refused in new[] { 5, 11, -1 })
			Assert.False(levels.SetLevel(refused));
		Assert.Equal(2, P.curLevel);
		P.level = 11;
		Assert.True(levels.SetLevel(10));
		// Unlocking eleven levels still refuses 11, because the page has only ten.
		Assert.False(levels.SetLevel(11));
	}

	[Fact]
	public void OnlyTimerModeCountsAndAddTimeCountsUpFiveTimesFaster()
	{
		Race();
		Run("wait 2");
		// In the default mode the timer stays at 60 while driving.
		Assert.Equal(60, GameMgr.Instance.time);
		Assert.False(Visible("imgTime"));
		Run("tap btnPause", "tap btnQuit");
		Play(2);
		int left = Number("txtTime");
		GameMgr.Instance.addTime = true;
		Run("wait 1");
		// With addTime set, one second adds 5 seconds, or 6 if a tick falls at the edge.
		Assert.InRange(Number("txtTime"), left + 5, left + 6);
		GameMgr.Instance.addTime = false;
		left = Number("txtTime");
		Run("wait 3");
		Assert.Equal(left - 3, Number("txtTime"));
	}

	[Fact]
	public void BoostNeedsFuelAndEndsWithTheVehiclesTopSpeed()
	{
		Race();
		Car.Fuel = 0;
		// With an empty tank, pressing boost neither starts it nor raises the top speed.
		Run("press btnFull");
		Assert.Equal((120f, false, false), (Car.MaxSpeed, Car.useFull, Visible("Flame")));
		Run("release btnFull");
		Assert.Equal(120f, Car.MaxSpeed);
		Car.Fuel = 0.5f; // the boost empties the tank while held
		Run("press btnFull");
		Assert.Equal(140f, Car.MaxSpeed);
		Run("wait 1", "release btnFull");
		Assert.False(Visible("Flame"));
		Assert.Equal(120f, Car.MaxSpeed);
	}

	[Fact]
	public void CameraCyclesFourAnchorsAndTheMotorbikeStartsOnTheFirst()
	{
		SetManager.Instance.CameraType = 2;
		Race();
		// Vehicle0 starts on the car's first anchor even though camera 2 is saved.
		Assert.Same(Car.cameraFollow1, Car.cameraContnier.parent);
		foreach (Transform anchor in new[] { Car.cameraFollow2, GamePlay.Instance.CameraFollow3, Car.cameraFollow3, Car.cameraFollow1 })
		{
			Run("tap btnCamera");
			Assert.Same(anchor, Car.cameraContnier.parent);
			// Only on the car's third anchor is the body rotation set, to 2, 4 and 4.
			if (anchor == Car.cameraFollow3)
				Assert.Equal((2f, 4f, 4f), (Car.bodyRotationX, Car.bodyRotationY, Car.bodyRotationZ));
		}
		Run("tap btnPause", "tap btnQuit", "tap btnNextCar");
		Play();
		// Vehicle1 obeys the saved camera 2, which maps to index 2 and the scene anchor.
		Assert.Equal(2, GameMgr.Instance.currentCameraParentIndex);
		Assert.Same(GamePlay.Instance.CameraFollow3, Car.cameraContnier.parent);
	}

	[Fact]
	public void SignInCountdownShowsTheTimeLeftUntilTheNextClaim()
	{
		Run("tap btnPlay");
		TimeSpan left = Claimed(DateTime.Now.AddHours(-2));
		Run("wait 1.1");
		Assert.Equal(Clock(left - TimeSpan.FromSeconds(1)), Text("txtSign1"));
		Claimed(DateTime.Now.AddDays(-1).AddSeconds(-2), true);
		// Waits out an hour's last two seconds so that the third claim, at this hour's 59:59
		// yesterday, still falls due later today.
		while (DateTime.Now.Minute == 59 && DateTime.Now.Second > 57)
			Thread.Sleep(100);
		DateTime now = DateTime.Now; // claimed yesterday at the end of this hour: under an hour left
		Claimed(new DateTime(now.Year, now.Month, now.Day, now.Hour, 59, 59).AddDays(-1));
	}

	/// <summary>Saves a first claim at last, reopens the panel and checks the next claim button or the countdowns.</summary>
	TimeSpan Claimed(DateTime last, bool due = false)
	{
		(P.SignDay, P.Year, P.Month, P.Day, P.Hour, P.Minute, P.Second) = (1, last.Year, last.Month, last.Day, last.Hour, last.Minute, last.Second);
		// Takes the time both before and after the panel opens, because the displayed second may
		// change between the two.
		DateTime from = DateTime.Now;
		ViewBase<CarsViewPresenter>.Instance.ShowSign();
		Assert.Equal(due, Visible("btnSign1"));
		if (due)
			return TimeSpan.Zero;
		DateTime next = new DateTime(last.Year, last.Month, last.Day, last.Hour, last.Minute, last.Second).AddDays(1);
		// Each instant is truncated to whole seconds before being subtracted from the due time, so
		// one of the two values matches the displayed countdown.
		TimeSpan[] lefts = new[] { from, DateTime.Now }.Select(n => next - n.AddTicks(-(n.Ticks % TimeSpan.TicksPerSecond))).ToArray();
		Assert.Contains(Text("txtSign1"), lefts.Select(Clock));
		TimeSpan left = lefts.First(l => Clock(l) == Text("txtSign1"));
		// The second countdown is for the claim after the next one, one day later.
		Assert.Equal(Clock(left + TimeSpan.FromDays(1)), Text("txtSign2"));
		return left;
	}

	/// <summary>
	/// Total hours are printed unbounded, so 25 hours reads 25:00:00 instead of wrapping.
	/// </summary>
	static string Clock(TimeSpan t) => $"{(int)t.TotalHours:00}:{t.Minutes:00}:{t.Seconds:00}";

	[Fact]
	public void ResultsKeepTheBestPerModeAndRankTakesTheBestOfThree()
	{
		P.Score2 = 5;
		Race(1);
		Run("press btnThrottleG", "wait 4", "pass", "crash", "wait 1.5", "tap btnCancel");
		// Mode 1 records 1, while the preset 5 in mode 2 is kept.
		Assert.Equal(("1", "1", (0, 1, 5)), (Text("txtScore"), Text("txtHightScore"), (P.Score0, P.Score1, P.Score2)));
		Assert.Contains("[SDK] ShowLeaderboardsRequested 1 1\n", Run("tap btnRank"));
		Run("tap btnMenu");
		Play(2);
		Run("press btnThrottleG", "wait 4", "pass", "pass", "crash", "wait 1.5", "tap btnCancel");
		// Two points in mode 2 do not replace the best of 5, and the leaderboard reports 5.
		Assert.Equal(("2", "5", 5), (Text("txtScore"), Text("txtHightScore"), P.Score2));
		Assert.Contains("[SDK] ShowLeaderboardsRequested 5 1\n", Run("tap btnRank"));
		Run("tap btnMenu", "tap btnBack");
		foreach (var (s0, s1, s2) in new[] { (9, 3, 4), (3, 9, 4), (3, 4, 9) })
		{
			(P.Score0, P.Score1, P.Score2) = (s0, s1, s2);
			string sdk = Run("tap btnRank", "tap btnPlay", "tap btnRank", "tap btnBack");
			// Substring(32) skips "[SDK] ShowLeaderboardsRequested " (6 + 25 + 1 characters), so
			// the menu and the garage both report the best of the three, 9.
			Assert.Equal(new[] { "9 1", "9 1" }, sdk.Split('\n').Where(l => l.StartsWith("[SDK] ShowLeaderboardsRequested")).Select(l => l.Substring(32)));
		}
	}

	[Fact]
	public void APurchaseIsSavedWithItsCharge()
	{
		P.Coins = 3000;
		Garage();
		Run("tap btnNextCar", "tap btnBuyCar");
		// Restarting without quitting keeps only what the unlock saved, which includes the 3000
		// charge.
		Restart(); // no quit: only what the unlock flushed is kept
		Assert.False(CarManager.Instance.carList[1].Locked);
		Assert.Equal(0, P.Coins);
	}
}
