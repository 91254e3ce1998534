// Stand-in for the publisher SDK (ads, store links, leaderboards): each call prints one line.
// A rewarded ad counts as watched and hands its reward to the registered GameInterface.
using System;

public static class GameManager
{
	public const int FreeCoins = 500;
	internal static GameInterface callback;

	static void Log(string call)
	{
		Console.WriteLine("[SDK] " + call);
	}

	public static void SetPackage(string package) { Log("SetPackage " + package); }
	public static void GameStart() { Log("GameStart"); }
	public static void GamePause() { Log("GamePause"); }
	public static void GameOver() { Log("GameOver"); }
	public static void LoadGame() { Log("LoadGame"); }
	public static void ExitGame() { Log("ExitGame"); }
	public static void ExitMenu() { Log("ExitMenu"); }
	public static void RateGame() { Log("RateGame"); }
	public static void ShareOther() { Log("ShareOther"); }
	public static void OpenDownload(string package) { Log("OpenDownload " + package); }
	public static void ShowLeaderboardsRequested(int score, int board) { Log("ShowLeaderboardsRequested " + score + " " + board); }
	public static void ShowAchievementsRequested(int score) { Log("ShowAchievementsRequested " + score); }

	public static void GetFreeCoint()
	{
		Log("GetFreeCoint");
		if (callback != null)
			callback.AddCoins(FreeCoins);
	}
}

public abstract class GameInterface
{
	public abstract void AddCoins(int coins);

	public void SetInterface(GameInterface gameInterface)
	{
		GameManager.callback = gameInterface;
	}
}
