using UnityEngine;

/// <summary>
/// Root of a race scene. Its position is the road's start and the origin of the distance.
/// </summary>
public class GamePlay : MonoBehaviour {

	public static GamePlay Instance;
	public Transform CameraFollow3;
	public Vector3 follow;
	public SpawnParent spawnParent;
	public GameObject triggerScoreCar;

	void Awake()
	{
		Instance = this;
	}

	void Start()
	{
		// The current car's prefab goes to the road start in lane Two, in the car's colour.
		Car car = CarManager.Instance.currentCar;
		GameObject player = Instantiate (GameContext.gameContext.playShare[car.id].gameObject);
		player.transform.position = new Vector3 (SpawnParent.laneX[(int)Way.Two], transform.position.y, transform.position.z);
		player.GetComponent<PlayShare> ().bodyMaterial.SetColor ("_DiffuseColor", car.color);

		GameMgr.Instance.lineCarControl = player.GetComponent<LineCarControl> ();
		GameMgr.Instance.spawnParent = spawnParent;
		GameMgr.Instance.triggerScoreCar = triggerScoreCar;
		GameMgr.Instance.InitPlayer ();
		GameMgr.Instance.lineCarControl.lineCarAudio.source.Play ();

		ViewPresenterMono<GameViewPresenter, GameView>.Instance.ShowPanel ();
	}

	void Update()
	{
		GameMgr.Instance.GameUpdate ();
	}
}
