using UnityEngine;

public class PlayerManager {

	public static PlayerManager Instance;

	public Player player = new Player();

	public PlayerManager()
	{
		Instance = this;
	}

	/// <summary>
	/// Adds the coins.
	/// </summary>
	/// <param name="num">Number.</param>
	public void AddCoins(int num)
	{
		// No bounds check is made, so a negative num lowers the balance.
		player.Coins += num;
	}

	/// <summary>
	/// Gets the coins.
	/// </summary>
	/// <returns><c>true</c>, if coins was gotten, <c>false</c> otherwise.</returns>
	/// <param name="num">Number.</param>
	public bool GetCoins(int num)
	{
		// Spending succeeds only if the full amount is available. Otherwise the balance is
		// unchanged, so 50 coins cannot pay 60.
		if (num <= player.Coins) {
			player.Coins -= num;
			return true;
		}

		return false;
	}

	/// <summary>
	/// Adds the tickets.
	/// </summary>
	/// <param name="num">Number.</param>
	public void AddTickets(int num)
	{
		player.Tickets += num;
	}

	/// <summary>
	/// Gets the tickets.
	/// </summary>
	/// <returns><c>true</c>, if tickets was gotten, <c>false</c> otherwise.</returns>
	/// <param name="num">Number.</param>
	public bool GetTickets(int num)
	{
		if (num <= player.Tickets) {
			player.Tickets -= num;
			return true;
		}
		return false;
	}
}
