using PlayerPrefs = PreviewLabs.PlayerPrefs;

/// <summary>
/// The player's values, each kept in PlayerPrefs so they survive a restart.
/// </summary>
public class Player {

	public int Coins {
		get { return PlayerPrefs.GetInt ("Coins", GameData.startCoins); }
		set { PlayerPrefs.SetInt ("Coins", value); }
	}

	public int Tickets {
		get { return PlayerPrefs.GetInt ("Tickets", GameData.startTickets); }
		set { PlayerPrefs.SetInt ("Tickets", value); }
	}

	/* Best score of map types One, Two, Timer */
	public int Score0 {
		get { return PlayerPrefs.GetInt ("Score0", 0); }
		set { PlayerPrefs.SetInt ("Score0", value); }
	}

	public int Score1 {
		get { return PlayerPrefs.GetInt ("Score1", 0); }
		set { PlayerPrefs.SetInt ("Score1", value); }
	}

	public int Score2 {
		get { return PlayerPrefs.GetInt ("Score2", 0); }
		set { PlayerPrefs.SetInt ("Score2", value); }
	}

	/* Highest level reached, from 1 */
	public int level {
		get { return PlayerPrefs.GetInt ("Level", 1); }
		set { PlayerPrefs.SetInt ("Level", value); }
	}

	public int curLevel {
		get { return PlayerPrefs.GetInt ("CurLevel", 1); }
		set { PlayerPrefs.SetInt ("CurLevel", value); }
	}

	public int GetStars(int lev)
	{
		return PlayerPrefs.GetInt ("Stars" + lev, 0);
	}

	public float GetBestTime(int lev)
	{
		return PlayerPrefs.GetFloat ("BestTime" + lev, 0);
	}

	/* When the daily reward was last taken; the defaults make a valid date long past */
	public int Year {
		get { return PlayerPrefs.GetInt ("SignYear", 2000); }
		set { PlayerPrefs.SetInt ("SignYear", value); }
	}

	public int Month {
		get { return PlayerPrefs.GetInt ("SignMonth", 1); }
		set { PlayerPrefs.SetInt ("SignMonth", value); }
	}

	public int Day {
		get { return PlayerPrefs.GetInt ("SignDayOfMonth", 1); }
		set { PlayerPrefs.SetInt ("SignDayOfMonth", value); }
	}

	public int Hour {
		get { return PlayerPrefs.GetInt ("SignHour", 0); }
		set { PlayerPrefs.SetInt ("SignHour", value); }
	}

	public int Minute {
		get { return PlayerPrefs.GetInt ("SignMinute", 0); }
		set { PlayerPrefs.SetInt ("SignMinute", value); }
	}

	public int Second {
		get { return PlayerPrefs.GetInt ("SignSecond", 0); }
		set { PlayerPrefs.SetInt ("SignSecond", value); }
	}

	/* Days of reward taken */
	public int SignDay {
		get { return PlayerPrefs.GetInt ("SignDay", 0); }
		set { PlayerPrefs.SetInt ("SignDay", value); }
	}
}
