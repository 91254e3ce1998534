/*
 * Bootstraps the game once. The first GameContext keeps itself across scene loads, and any later
 * copy destroys itself. Before the managers are created it registers the game interface callback,
 * then creates each manager singleton only if its Instance is still null. It flushes stored prefs
 * on quit.
 */
using UnityEngine;

public class GameContext:MonoBehaviour
{
	public static GameContext gameContext;
	public PlayShare[] prefabs;

	void Awake()
	{
		Screen.sleepTimeout = SleepTimeout.NeverSleep ;	
		
		// A second GameContext coming from a reloaded scene is removed, so the static reference
		// and the managers are set up only once.
		if (gameContext!=null)
		{
			Destroy(gameObject);
			return;
		}
		
		// Car's constructor reads prefabs through this static, so it must be assigned before
		// CarManager is created below.
		gameContext = this;
		DontDestroyOnLoad(gameObject);
		
		GameManager.SetPackage ("com.high.moto.speed.vas");

		//initialize Game Interface
		GameInterface gamecallback = new GameInterfaceImp ();
		gamecallback.SetInterface (gamecallback);

		// CarManager is given the prefab count.
		if (CarManager.Instance == null) { new CarManager(gameContext.prefabs.Length);}
		
		if (PlayerManager.Instance == null) { new PlayerManager();}

		if (SetManager.Instance == null) {new SetManager();}

		if (MapManager.Instance == null) { new MapManager();}
		
		if (GameMgr.Instance == null) { new GameMgr();}

		if (ResManager.Instance == null) { new ResManager();}
			
		// Resets the time scale in case a previous run left it paused.
		Time.timeScale = 1;
	}

	void OnApplicationQuit() { PreviewLabs.PlayerPrefs.Flush(); }
}
