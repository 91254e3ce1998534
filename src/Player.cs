/*
 * Aliases PlayerPrefs to the PreviewLabs class, so every property and lookup here goes through
 * that class and not Unity's. Each getter passes a default that applies while its key is unset.
 * The object caches nothing, so any two Player instances read and write the same values.
 */
using PlayerPrefs = PreviewLabs.PlayerPrefs;

/// <summary>
/// Player progress, read and written straight through PlayerPrefs. The sign-in time starts at
/// 2000-01-01 00:00:00, so the first sign-in is due.
/// </summary>
public class Player {

	/// <summary>
	/// A player with no saved data starts with 1000 coins; tickets and the three scores start at 0.
	/// </summary>
	public int Coins { get { return PlayerPrefs.GetInt ("Coins", 1000); } set { PlayerPrefs.SetInt ("Coins", value); } }
	public int Tickets { get { return PlayerPrefs.GetInt ("Tickets", 0); } set { PlayerPrefs.SetInt ("Tickets", value); } }
	public int Score0 { get { return PlayerPrefs.GetInt ("Score0", 0); } set { PlayerPrefs.SetInt ("Score0", value); } }
	public int Score1 { get { return PlayerPrefs.GetInt ("Score1", 0); } set { PlayerPrefs.SetInt ("Score1", value); } }
	public int Score2 { get { return PlayerPrefs.GetInt ("Score2", 0); } set { PlayerPrefs.SetInt ("Score2", value); } }
	/// <summary>
	/// level and curLevel are separate keys, both defaulting to 1.
	/// </summary>
	public int level { get { return PlayerPrefs.GetInt ("level", 1); } set { PlayerPrefs.SetInt ("level", value); } }
	public int curLevel { get { return PlayerPrefs.GetInt ("curLevel", 1); } set { PlayerPrefs.SetInt ("curLevel", value); } }

	/// <summary>
	/// The sign-in count starts at 0.
	/// </summary>
	public int SignDay { get { return PlayerPrefs.GetInt ("SignDay", 0); } set { PlayerPrefs.SetInt ("SignDay", value); } }
	public int Year { get { return PlayerPrefs.GetInt ("Year", 2000); } set { PlayerPrefs.SetInt ("Year", value); } }
	public int Month { get { return PlayerPrefs.GetInt ("Month", 1); } set { PlayerPrefs.SetInt ("Month", value); } }
	public int Day { get { return PlayerPrefs.GetInt ("Day", 1); } set { PlayerPrefs.SetInt ("Day", value); } }
	public int Hour { get { return PlayerPrefs.GetInt ("Hour", 0); } set { PlayerPrefs.SetInt ("Hour", value); } }
	public int Minute { get { return PlayerPrefs.GetInt ("Minute", 0); } set { PlayerPrefs.SetInt ("Minute", value); } }
	public int Second { get { return PlayerPrefs.GetInt ("Second", 0); } set { PlayerPrefs.SetInt ("Second", value); } }

	public int GetStars(int level)
	{
		// The key is "Stars" followed by the level number, so level 3 reads "Stars3"; an unset key
		// gives 0.
		return PlayerPrefs.GetInt ("Stars" + level, 0);
	}

	public float GetBestTime(int level)
	{
		// Read as a float under "BestTime" plus the level number, with 0 when unset.
		return PlayerPrefs.GetFloat ("BestTime" + level, 0);
	}
}
