/// <summary>
/// Fixed game numbers: upgrade costs, car prices and stats, map prices.
/// </summary>
public class GameData {

	/* Coins for the upgrade from level 0, 1, 2, 3 */
	public static int[] maxspeed = { 500, 1000, 2000, 4000 };
	public static int[] brake = { 300, 600, 1200, 2400 };
	public static int[] fuel = { 300, 600, 1200, 2400 };
	public static int[] acc = { 400, 800, 1600, 3200 };

	/* Car prices by id; car 0 is free */
	public static int[] carPrice = { 0, 10000, 20000, 40000 };

	/* Car stats by [id, level 0..4] */
	public static int[,] carSpeed = {
		{ 120, 130, 140, 150, 160 },
		{ 135, 145, 155, 165, 175 },
		{ 150, 160, 170, 180, 190 },
		{ 160, 170, 180, 190, 200 }
	};
	public static int[,] carBrake = {
		{ 8, 10, 12, 14, 16 },
		{ 9, 11, 13, 15, 17 },
		{ 10, 12, 14, 16, 18 },
		{ 12, 14, 16, 18, 20 }
	};
	public static int[,] carFuel = {
		{ 4, 5, 6, 7, 8 },
		{ 5, 6, 7, 8, 9 },
		{ 5, 6, 7, 8, 9 },
		{ 6, 7, 8, 9, 10 }
	};
	public static int[,] carAcc = {
		{ 4, 5, 6, 7, 8 },
		{ 4, 5, 6, 7, 8 },
		{ 5, 6, 7, 8, 9 },
		{ 6, 7, 8, 9, 10 }
	};

	/* Map prices by id */
	public static int[] mapPrice = { 0, 3000 };

	/* A new player's coins and tickets */
	public const int startCoins = 5000;
	public const int startTickets = 3;
}
