/*
 * Grants an ad reward according to the GameMgr.freeType chosen before the ad. FreeLife resumes a
 * run outside the garage, FreeCar credits coins and refreshes the garage coin readouts, and
 * FreeMap credits coins only outside the garage.
 */
using UnityEngine;

public class GameInterfaceImp : GameInterface
{
	/// <summary>
	/// Addcoins event
	/// </summary>
	/// <param name="coins">Coins.</param>
	public override void AddCoins(int coins)
	{
		// For FreeLife the coins argument is not used: hiding the over panel and continuing the
		// run is the whole reward.
		if (GameMgr.Instance.freeType == Free.FreeLife) {
			/* Free for life */
			if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name != GameMgr.Instance.garageName) {
				ViewPresenterMono<OverViewPresenter, OverView>.Instance.HidePanel ();
				GameMgr.Instance.CotinueGame ();
			}	
		} else if (GameMgr.Instance.freeType == Free.FreeCar) {
			/* Free for car */
			if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == GameMgr.Instance.garageName) {
				// Coins go straight onto the player, so every coin readout in the garage is
				// refreshed afterwards to show the new total.
				PlayerManager.Instance.player.Coins += coins;
				ViewPresenterMono<TipViewPresenter, TipView>.Instance.UpdateTipMessage ("Got " + coins + " Coins.");
				ViewPresenterMono<CarsViewPresenter, CarsView>.Instance.UpdateCoin ();
				ViewPresenterMono<MapViewPresenter, MapView>.Instance.UpdateCoins ();
				ViewPresenterMono<ShopViewPresenter, ShopView>.Instance.UpdateCoinsTickets ();
			}
		} else if (GameMgr.Instance.freeType == Free.FreeMap) {
			/* Free for map */
			if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name != GameMgr.Instance.garageName) {
				PlayerManager.Instance.player.Coins += coins;
			}
		}
	}
}
