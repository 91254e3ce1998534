/*
 * Checks the main menu buttons. Some open a panel, and the others write one "[SDK] …" line each
 * into the text that Run returns, which the assertions search. Also checks that the free-coin
 * reward, the exit confirmation and the settings chosen from the garage change the saved and shown
 * state.
 */
using Xunit;

public class MenuTests : PlayTest
{
	[Fact]
	public void MenuButtonsOpenPanelsAndCallTheSdk()
	{
		Run("tap btnMore");
		Assert.Equal("MORE", Text("txtTitle"));
		Assert.False(Visible("btnYes"));
		Run("tap btnClose");
		Assert.False(Visible("txtTitle"));
		// Exit logs its SDK call at once but only opens the QUIT confirmation; the game quits only
		// on Yes.
		Assert.Contains("[SDK] ExitGame", Run("tap btnExit"));
		Assert.Equal("QUIT", Text("txtTitle"));
		Run("tap btnNo");
		Assert.False(Visible("btnYes"));
		// The calls are batched in one Run, and each expected line is then matched with its
		// trailing newline, so one call cannot match as a prefix of a longer one.
		string sdk = Run("tap btnRate", "tap btnShare", "tap btnRank", "tap btnLevel", "tap btnGame1", "tap btnGame2");
		foreach (string call in new[] { "RateGame", "ShareOther", "ShowLeaderboardsRequested 0 1", "ShowAchievementsRequested 0",
			"OpenDownload com.drift.racing.car.vas", "OpenDownload com.extreme.off.road.racing.vas" })
			Assert.Contains("[SDK] " + call + "\n", sdk);
		Run("tap btnGetFree");
		// 500 is added to the assumed starting 1000, which gives 1500.
		Assert.Equal("Got 500 Coins.", Text("txtMessage"));
		Assert.Equal(1500, P.Coins);
		Run("tap btnSet");
		Assert.True(Visible("btnSound"));
	}

	[Fact]
	public void ExitYesQuitsAndSaves()
	{
		Run("tap btnGetFree", "tap btnExit", "tap btnYes");
		Assert.True(UnityEngine.Engine.quit);
		Restart();
		// The restart checks that Yes saved the 1500 balance before quitting.
		Assert.Equal(1500, P.Coins);
	}

	[Fact]
	public void SettingsMuteMusicStoreChoicesAndCloseToTheGarage()
	{
		Garage();
		Run("tap btnSet");
		Assert.Equal(("On", "On"), (Text("txtSound"), Text("txtMirrors")));
		Assert.True(SoundManager.Instance.musicAudioCSource.isPlaying);
		// Each toggle flips On to OFF, and the picks store the option index.
		Run("tap btnSound", "tap btnMirrors", "pick dropCamera 2", "pick dropControl 1");
		Assert.Equal(("OFF", "OFF"), (Text("txtSound"), Text("txtMirrors")));
		Assert.False(SoundManager.Instance.musicAudioCSource.isPlaying);
		SetManager set = SetManager.Instance;
		Assert.Equal((true, false, 2, 1), (set.SoundMute, set.UseMirrors, set.CameraType, set.ControlType));
		Run("tap btnClose");
		Assert.False(Visible("btnSound"));
		Assert.True(Visible("txtMaxSpeed"));
	}

	[Fact]
	public void PromotionShowsAtMostThreeTimesWithItsLink()
	{
		Garage();
		Run("tap btnNext");
		// The promotion picks its game by index, which is shown one-based in the title and chooses
		// which download link the button opens.
		int index = ViewBase<PopularizeViewPresenter>.Instance.index;
		Assert.Equal("More Game " + (index + 1), Text("txtTgName"));
		Assert.Contains("[SDK] OpenDownload com." + (index == 1 ? "extreme" : "drift"), Run("tap btnGame3"));
		// The count runs across trips from the garage to the map: the first and third trips show
		// the promotion, the second Next goes on to the mode screen, and a fourth trip shows
		// nothing.
		Run("tap btnClose", "tap btnBack", "tap btnNext", "tap btnNext");
		Assert.False(Visible("txtTgName"));
		Run("tap btnBack1", "tap btnBack", "tap btnNext");
		Assert.True(Visible("txtTgName"));
		Run("tap btnClose", "tap btnBack", "tap btnNext");
		Assert.False(Visible("txtTgName"));
	}

	[Fact]
	public void MapAndModeChoiceLoadThePlaySceneOfTheMap()
	{
		Garage();
		Run("tap btnNext");
		Assert.False(Visible("btnNextCar"));
		Assert.Equal("5000", Text("txtMapPrice1"));
		Run("tap btnBack");
		Assert.True(Visible("btnNextCar"));
		Run("tap btnNext", "tap btnMap1", "tap btnNext");
		Assert.False(Visible("btnMap1"));
		Run("tap btnBack1");
		Assert.True(Visible("btnMap1"));
		// Picking type 0 and then type 1 leaves the later pick, so the map is of type Two.
		Run("tap btnNext", "tap btnType0", "tap btnType1");
		Assert.Contains("[SDK] LoadGame", Run("tap btnPlay"));
		Assert.True(Visible("imgLoad"));
		Assert.Equal("Garage", Scene);
		// Loading is deferred: the scene stays Garage until time passes, then it becomes Play1,
		// named after map 1.
		Run("wait 0.2");
		Assert.Equal("Play1", Scene);
		Assert.Equal(Map.Type.Two, MapManager.Instance.currentMap.type);
		Assert.False(GameMgr.Instance.police);
	}
}
