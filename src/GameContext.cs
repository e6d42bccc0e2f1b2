/*
 * Sets up the game's global state once: the first instance stores itself in the static field,
 * keeps the screen awake, registers the ad interface and creates each missing manager. Any later
 * duplicate destroys its own GameObject.
 */
using UnityEngine;

public class GameContext : MonoBehaviour {


	public static GameContext gameContext;
	public PlayShare[] playShare;

	void Awake()
	{
		Screen.sleepTimeout = SleepTimeout.NeverSleep;

		if (gameContext) {
			Destroy (gameObject);
		} else {
			gameContext = this;

			GameManager.SetPackage ("com.racing.in.car.ric");
			/* For show ad */
			GameInterface gameInterface = new GameInterfaceImp ();
			gameInterface.SetInterface (gameInterface);
			/* Init */
			if (CarManager.Instance == null) {
				// The car manager is sized from the number of playShare entries assigned in the
				// inspector.
				new CarManager (gameContext.playShare.Length);
			}

			if (PlayerManager.Instance == null) {
				new PlayerManager ();
			}

			if (SetManager.Instance == null) {
				new SetManager ();
			}

			if (MapManager.Instance == null) {
				new MapManager ();
			}

			if (GameMgr.Instance == null) {
				new GameMgr ();
			}

			if (ResManager.Instance == null) {
				new ResManager ();
			}
		}
	}
}
