/*
 * Builds the level list from the player's unlocked level, serves it page by page for a
 * level-select view, and records the current level. Levels above player.level are locked and carry
 * no stars or best time. SetLevel accepts only unlocked levels.
 */
using System.Collections.Generic;
/**
 * 
 * 关卡等级管理器
 */
public class LevelManager : Single<LevelManager>{

	// id == index-1
	private readonly List<Level> list = new List<Level>();

	/* Game level total number, include lock*/
	private readonly int m_Level_Max = 10;
	/* Game level number of one page */
	private readonly int m_PageNum = 12;

	private int m_CurrPage = 1;

	public LevelManager()
	{
		InitLevel();
	}

	/**
	 * 当前页等级
	 */
	public List<Level> PageLevels()
	{
		// InitLevel always builds 10 levels and a page holds 12, so this returns the whole list as
		// one page.
		if (list.Count > m_PageNum) {
			return  list.GetRange((m_CurrPage - 1) * m_PageNum, m_PageNum);
		}
		return list.GetRange((m_CurrPage - 1) * m_PageNum, list.Count);
	}

	/**
	 * 上一页
	 */
	public List<Level> PrePageLevels()
	{
		// On the first page this returns null and leaves m_CurrPage unchanged.
		if(m_CurrPage - 1 <= 0)
			return null;
		else
			m_CurrPage--;
		return list.GetRange((m_CurrPage - 1) * m_PageNum, m_PageNum);
	}

	/**
	 * 下一页
	 */
	public List<Level> NextPageLevels()
	{
		if(m_CurrPage > list.Count / m_PageNum)
			return null;
		else
			m_CurrPage++;
		if (m_CurrPage * m_PageNum >= list.Count) {
			return list.GetRange ((m_CurrPage - 1) * m_PageNum, list.Count - (m_CurrPage - 1) * m_PageNum);
		}
		return list.GetRange((m_CurrPage - 1) * m_PageNum, m_PageNum);
	}

	public void InitLevel()
	{
		list.Clear();
		// 布局等级

		int level = PlayerManager.Instance.player.level;

		for(int i = 1; i <= m_Level_Max; i++)
		{
			Level l = new Level();
			l.Index = i;
			l.Name = "Level" + i;
			if(i > level)
				l.Lock = true;
			else
			{
				l.Lock = false;
				l.Star = PlayerManager.Instance.player.GetStars(l.Index);
				l.BestTime = PlayerManager.Instance.player.GetBestTime(l.Index);
			}

			list.Add(l);
		}
	}

	/// <summary>
	/// Sets the level.
	/// </summary>
	/// <returns><c>true</c>, if level was set, <c>false</c> otherwise.</returns>
	/// <param name="lev">Level.</param>
	public bool SetLevel(int lev)
	{
		// A level of 0 means the highest level the player has unlocked.
		if (lev == 0) {
			lev = PlayerManager.Instance.player.level;
		}
		if (lev > 0 && lev <= list.Count && PlayerManager.Instance.player.level >= lev) {
			PlayerManager.Instance.player.curLevel = lev;
			return true;
		}

		return false;
	}
}
