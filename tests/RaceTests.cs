/*
 * Checks races end to end. Each test opens a race through the Race or Play helpers, drives with
 * press, release, tilt and wait commands, adds scripted "pass" and "crash" events, and reads the
 * car's fields and HUD labels. The results checks assume the 1000 starting coins plus 10 coins for
 * each car passed. Several tests use Time.timeScale 0 as the sign that the game is paused or over.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RaceTests : PlayTest
{
	[Fact]
	public void RaceStartsWithTheChosenVehicleHudControlsAndCamera()
	{
		Garage();
		// Vehicle1 is chosen, mirrors are turned off, and control 1 and camera 2 are picked before
		// the race, so the checks below read the race setup those choices produce.
		Run("tap btnNextCar", "tap btnSet", "tap btnMirrors", "pick dropControl 1", "pick dropCamera 2", "tap btnClose");
		Play();
		Assert.Contains("vehicle Vehicle1 at", Run("screen"));
		// In the race Vehicle1 uses its garage top speed of 140.
		Assert.Equal((140f, 10f, 5f), (Car.MaxSpeed, Car.Brake, Car.Fuel));
		Assert.Equal(("0", "1"), (Text("txtCurrentSpeed"), Text("txtCurrentGear")));
		Assert.False(Visible("imgTime"));
		Assert.True(Visible("btnThrottleA") && !Visible("btnThrottleG") && !Visible("btnThrottleW"));
		// Camera option 2 puts the camera container under the scene-level anchor rather than one
		// on the car.
		Assert.Same(GamePlay.Instance.CameraFollow3, Car.cameraContnier.parent);
		Assert.False(Car.backCamera.enabled);
	}

	[Fact]
	public void TiltLayoutDrivesSteersBrakesAndCountsHighSpeed()
	{
		Race();
		// The default layout shows the G throttle; two seconds at full throttle should reach
		// 100–120 and third gear.
		Run("press btnThrottleG", "wait 2");
		Assert.InRange(Number("txtCurrentSpeed"), 100, 120);
		Assert.Equal("3", Text("txtCurrentGear"));
		Assert.True(Visible("txtHighSpeed"));
		Assert.True(float.Parse(Text("txtDis")) > 0);
		// Half a tilt held for half a second moves the car 3 to 6 units right of the lane centre.
		Run("tilt 0.5", "wait 0.5");
		Assert.InRange(Car.transform.position.x, 3f, 6f);
		Run("tilt 0", "release btnThrottleG", "press btnBrakeG");
		Assert.True(Visible("RearLight"));
		Run("wait 1");
		Assert.InRange(Number("txtCurrentSpeed"), 0, 40);
		Assert.False(Visible("imgHighSpeed"));
		Run("release btnBrakeG");
		Assert.False(Visible("RearLight"));
	}

	[Fact]
	public void ButtonLayoutSteersBoostsAndSwitchesCamera()
	{
		SetManager.Instance.ControlType = 1;
		Race();
		Run("press btnSteerRight", "wait 0.5");
		Assert.InRange(Car.transform.position.x, 3f, 6f);
		Run("release btnSteerRight", "press btnSteerLeft", "wait 0.5", "release btnSteerLeft");
		Assert.InRange(Car.transform.position.x, -1f, 1f);
		// The boost raises the top speed from 120 to 140 and drains fuel, so the gauge is under
		// 0.4 after a second.
		Run("press btnFull", "wait 1");
		Assert.True(Visible("Flame"));
		Assert.Equal(140f, Car.MaxSpeed);
		Assert.True(Engine.Objects.First(g => g.name == "imgFull").GetComponent<UnityEngine.UI.Image>().fillAmount < 0.4f);
		Run("release btnFull");
		Assert.False(Visible("Flame"));
		// Releasing the boost returns the top speed to the vehicle's own 120.
		Assert.Equal(120f, Car.MaxSpeed);
		Run("tap btnCamera");
		Assert.Same(Car.cameraFollow2, Car.cameraContnier.parent);
	}

	[Fact]
	public void AiCarsDriveAheadAndPassingOneScores()
	{
		Race();
		// At the start exactly one AI car is on the road, and it is ahead of the player.
		GameObject ahead = PoolW.Instance.onRoad.Single();
		Assert.True(ahead.transform.position.z > Car.transform.position.z);
		Run("pass");
		// One pass scores 1 and earns 10 race coins, and the passed car leaves the on-road list.
		Assert.Equal(("1", 10), (Text("txtScore"), GameMgr.Instance.coins));
		Assert.DoesNotContain(ahead, PoolW.Instance.onRoad);
		Run("press btnThrottleG", "wait 5");
		Assert.True(PoolW.Instance.onRoad.Count > 1);
		Assert.All(PoolW.Instance.onRoad, c => Assert.True(c.transform.position.z > Car.transform.position.z));
	}

	[Fact]
	public void TimerModeCountsDownAndShowsResultsAtZero()
	{
		// Mode 2 is the timed mode, which starts at 60 seconds.
		Race(2);
		Assert.Equal("60", Text("txtTime"));
		Run("pass");
		int left = Number("txtTime");
		Run("wait 10");
		Assert.Equal(left - 10, Number("txtTime"));
		Run("wait 50");
		Assert.Equal(("0", "1", "1"), (Text("txtTime"), Text("txtScore"), Text("txtHightScore")));
		Assert.True(Visible("imgOver"));
		// At zero the game freezes, and the 1 point and 10 coins are saved on top of the starting
		// 1000.
		Assert.Equal((0f, 1, 1010), (Time.timeScale, P.Score2, P.Coins));
	}

	[Fact]
	public void CrashShowsResultsSavesAndOffersTheButtons()
	{
		Race();
		Run("press btnThrottleG", "wait 4", "pass", "pass", "crash", "wait 1.5", "tap btnCancel");
		Assert.Equal(("2", "20", "2", "2"), (Text("txtScore"), Text("txtCoins"), Text("txtHightScore"), Text("txtMiss")));
		// Two passes add 20 coins to the saved 1020, and 2 becomes the mode 0 best.
		Assert.Equal(("0.1", (1020, 2)), (Text("txtDistance"), (P.Coins, P.Score0)));
		Assert.InRange(float.Parse(Text("txtHighSpeed")), 1f, 3f);
		string sdk = Run("tap btnRank", "tap btnLevel", "tap btnRate", "tap btnShare", "tap btnGame1", "tap btnGame2");
		foreach (string call in new[] { "ShowLeaderboardsRequested 2 1", "ShowAchievementsRequested 2", "RateGame", "ShareOther",
			"OpenDownload com.drift.racing.car.vas", "OpenDownload com.extreme.off.road.racing.vas" })
			Assert.Contains("[SDK] " + call + "\n", sdk);
		Run("tap btnMenu");
		Assert.Equal(("Garage", 1f), (Scene, Time.timeScale));
		Assert.True(Visible("btnNextCar"));
	}

	[Fact]
	public void RestartReplaysAndFreeContinuesTheRun()
	{
		Race();
		Run("press btnThrottleG", "wait 2", "crash", "wait 1.5", "tap btnCancel", "tap btnRestart");
		Assert.Equal(("0", "0", 1f), (Text("txtDis"), Text("txtCurrentSpeed"), Time.timeScale));
		Assert.False(Visible("imgOver"));
		Run("crash", "wait 1.5");
		Assert.Equal(0f, Time.timeScale);
		// A free continue logs its call, hides its button, unfreezes the run, clears over and
		// leaves the balance at 1000, since no pass was scored.
		Assert.Contains("[SDK] GetFreeCoint", Run("tap btnFree"));
		Assert.False(Visible("btnFree"));
		Assert.Equal((1f, false, 1000), (Time.timeScale, GameMgr.Instance.over, P.Coins));
		Run("press btnThrottleG", "wait 1");
		Assert.True(Number("txtCurrentSpeed") > 0);
	}

	[Fact]
	public void PauseShowsInfoSettingsAndResumes()
	{
		Race();
		Assert.Contains("[SDK] GamePause", Run("pass", "tap btnPause"));
		// Pause shows the run's stats and freezes time; the engine sound stops and comes back on
		// resume.
		Assert.Equal(("1", "0.0KM", "1", "0.0SEC"), (Text("txtScore"), Text("txtDistance"), Text("txtMiss"), Text("txtHightSpeed")));
		Assert.Equal(0f, Time.timeScale);
		Assert.False(Car.lineCarAudio.source.isPlaying);
		Run("tap btnShowSet", "tap btnMirrors", "tap btnSound", "pick dropCamera 3", "pick dropControl 1");
		Assert.Equal(("Off", "Off"), (Text("txtMirrors"), Text("txtSound")));
		Assert.False(Car.backCamera.enabled);
		// Camera pick 3 inside the pause settings moves GameMgr's camera target to the car's third
		// anchor.
		Assert.Same(Car.cameraFollow3, GameMgr.Instance.tran);
		string sdk = Run("tap btnCloseSet", "tap btnRank", "tap btnLevel", "tap btnGame1", "tap btnGame2");
		Assert.Contains("[SDK] ShowLeaderboardsRequested 0 1\n", sdk);
		Assert.Contains("[SDK] ShowAchievementsRequested 0\n", sdk);
		Assert.Contains("[SDK] OpenDownload com.extreme.off.road.racing.vas\n", sdk);
		Run("tap btnResume");
		Assert.Equal(1f, Time.timeScale);
		Assert.True(Visible("btnThrottleA") && !Visible("btnResume"));
		Assert.True(Car.lineCarAudio.source.isPlaying);
		Assert.Equal((3, 1, true, false), (SetManager.Instance.CameraType, SetManager.Instance.ControlType, SetManager.Instance.SoundMute, SetManager.Instance.UseMirrors));
	}

	[Fact]
	public void PauseRestartsAndQuitsToTheGarage()
	{
		Race();
		Run("pass", "tap btnPause", "tap btnRestart");
		// The restart from pause clears the score label to empty, not to 0.
		Assert.Equal(("", 1f), (Text("txtScore"), Time.timeScale));
		Assert.Contains("[SDK] ExitMenu", Run("tap btnPause", "tap btnQuit"));
		Assert.Equal(("Garage", 1f), (Scene, Time.timeScale));
		Assert.True(Visible("btnNextCar"));
	}

	[Fact]
	public void HornSoundsUnlessTheSoundIsOff()
	{
		Race();
		Assert.Contains("[sound] Car_Horn2\n", Run("tap btnHorn"));
		Run("tap btnPause", "tap btnShowSet", "tap btnSound", "tap btnCloseSet", "tap btnResume");
		// The horn logs a sound line only while sound is on.
		Assert.DoesNotContain("[sound]", Run("tap btnHorn"));
	}
}
