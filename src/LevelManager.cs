/*
 * Builds a fixed list of ten levels from the player's progress and hands them out in pages of
 * twelve. It also validates which level the player may select. Lock state, stars and best time are
 * read only in InitLevel, so progress changes appear only after InitLevel runs again.
 */
using System.Collections.Generic;

public class LevelManager : Single<LevelManager>
{
	private readonly List<Level> list = new List<Level>();
	private readonly int m_Level_Max = 10;
	private readonly int m_PageNum = 12;
	private int m_CurrPage = 1;//page index is 1

	public LevelManager()
	{
		InitLevel();
	}
	
	/// <summary>
	/// With ten levels and a page size of 12, the else branch returns GetRange(0, 10) for page 1.
	/// </summary>
	public List<Level> PageLevels()
	{
		if (list.Count > m_PageNum) {
			return list.GetRange ((m_CurrPage-1) * m_PageNum, m_PageNum);
		} else {
			return list.GetRange ((m_CurrPage - 1) * m_PageNum, list.Count);
		}
	}

	public List<Level> PrePageLevels()
	{
		if (m_CurrPage - 1 <= 0) {
			return null;
		}
		m_CurrPage--;
		return list.GetRange((m_CurrPage-1) * m_PageNum, m_PageNum);
	}

	/// <summary>
	/// With ten levels, list.Count / 12 is 0, so on page 1 this returns null and the page stays
	/// unchanged.
	/// </summary>
	public List<Level> NextPageLevels()
	{
		if (m_CurrPage > list.Count / m_PageNum) {
			return null;
		}
		m_CurrPage++;
		if (m_CurrPage * m_PageNum >= list.Count) {
			return list.GetRange ((m_CurrPage-1) * m_PageNum, list.Count - (m_CurrPage-1) * m_PageNum);
		}
		return list.GetRange((m_CurrPage-1) * m_PageNum, m_PageNum);
	}

	public  void InitLevel()
	{
		list.Clear();

		int lev = PlayerManager.Instance.player.level;
		for (int i = 1; i <= m_Level_Max; i++)
		{
			Level l = new Level();
			l.Index = i;
			l.Name = "Level" + i;

			// Levels numbered above player.level are locked; their Star and BestTime stay at
			// default values.
			if (i > lev)
			{
				l.Lock = true;
			}
			else
			{//能走到这就说明这个level是不锁定的
				l.Lock = false;
				l.Star = PlayerManager.Instance.player.GetStars(l.Index);
				l.BestTime = PlayerManager.Instance.player.GetBestTime(l.Index);
			}
			
			list.Add(l);
		}
	}

	/// <summary>
	/// Passing 0 selects the player's highest unlocked level. With player.level 3, SetLevel(0) and
	/// SetLevel(3) succeed, while SetLevel(4) returns false and curLevel is left unchanged.
	/// </summary>
	public bool SetLevel(int lev)
	{
		if (lev == 0) {
			lev = PlayerManager.Instance.player.level;
		}
		if (lev > 0 && lev <= list.Count && PlayerManager.Instance.player.level>= lev)
		{
			PlayerManager.Instance.player.curLevel = lev;
			return true;
		}
		return false;
	}
}
