/*
 * Holds and drives the state of one run. InitPlayer must run first: it resets the counters and
 * binds the player's car, mirrors and the four camera anchors. GameUpdate is then called every
 * frame to track speed, fuel, camera, traffic spawning, distance and the countdown.
 * CarCollisionOver and CarTimeOver end a run by saving a best score per map type, crediting the
 * run's coins and showing the over panel. The instance publishes itself through the static
 * Instance field when it is constructed.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameMgr {

	/// <summary>
	/// Assigned in the constructor, so a newer GameMgr replaces the one stored earlier.
	/// </summary>
	public static GameMgr Instance;

	public bool menuBack = true;
	public string garageName = "Garage";
	/// <summary>
	/// Records which reward an ad should grant; GameInterfaceImp reads it when the reward callback
	/// arrives.
	/// </summary>
	public Free freeType = Free.No;
	public SpawnParent spawnParent;
	public bool start = false;
	public bool police = false;

	/* Player */
	public float currentSpeed = 0;
	public int score = 0;
	public float distance = 0;
	public int miss = 0;
	/// <summary>
	/// Counts the total seconds spent at speed 80 or above over the whole run, while highSpeedOnce
	/// counts only the current unbroken streak.
	/// </summary>
	public float highSpeedAll = 0;
	private float highSpeedOnce = 0;
	public int gear = 0;
	public int coins = 0;
	public LineCarControl lineCarControl;
	public GameObject triggerScoreCar;

	/* Ai */
	public float aiSpeed = 8;
	public int aiNum = 15;

	/* Camera */
	public Transform currentCameraParent;
	/// <summary>
	/// InitPlayer rebuilds this with four anchors in a fixed order, so the camera methods and
	/// SetCarBodyRotate rely on indices 0 to 3.
	/// </summary>
	public List<Transform> cameraParent;
	public int currentCameraParentIndex = 0;
	/// <summary>
	/// Working copy of GamePlay.follow; each frame only its z is rewritten, so the third anchor
	/// keeps the x and y it had at InitPlayer.
	/// </summary>
	private Vector3 follow3;

	/* Spanwer */
	private Vector3 spawnParentPosition;

	public GameState GameState{
		get;
		set;
	}


	public GameMgr()
	{
		Instance = this;
	}

	/// <summary>
	/// Loads the maps.
	/// </summary>
	public void LoadMaps()
	{
	}

	/// <summary>
	/// Inits the player.
	/// </summary>
	public void InitPlayer()
	{
		// With time at 60 and timer at 1, a full second passes before the first countdown tick.
		score = 0;
		distance = 0;
		miss = 0;
		highSpeedAll = 0;
		highSpeedOnce = 0;
		coins = 0;
		time = 60;
		timer = 1;
		over = false;
		menuBack = false;
		start = false;
		useFull = false;

		// The stats come from CarManager's current car, so that car must be selected before this
		// runs. Fuel starts at the car's full capacity.
		lineCarControl.MaxSpeed = CarManager.Instance.currentCar.CurrentMaxSpeed;
		lineCarControl.Brake = CarManager.Instance.currentCar.CurrentBrake;
		lineCarControl.Acc = CarManager.Instance.currentCar.CurrentAcc;
		lineCarControl.Fuel = CarManager.Instance.currentCar.CurrentFuel;

		/* Mirrors */
		SetManager.Instance.mirrorList.Clear ();
		// The mirror list is reduced to this car's back camera, and the saved mirror setting is
		// then reapplied to it.
		SetManager.Instance.mirrorList.Add (lineCarControl.backCamera);
		SetManager.Instance.SetUseMirrors (SetManager.Instance.UseMirrors);

		/* Camera */
		cameraParent = new List<Transform> ();
		cameraParent.Add (lineCarControl.cameraFollow1);
		cameraParent.Add (lineCarControl.cameraFollow2);
		cameraParent.Add (GamePlay.Instance.CameraFollow3);
		cameraParent.Add (lineCarControl.cameraFollow3);
		// The saved camera type is used as an index into the four-entry list, so it must lie
		// between 0 and 3.
		currentCameraParentIndex = SetManager.Instance.CameraType;
		currentCameraParent = cameraParent[currentCameraParentIndex];
		SetCarBodyRotate (currentCameraParentIndex);
		follow3 = GamePlay.Instance.follow;

		ViewPresenterMono<GameViewPresenter, GameView>.Instance.UpdateFull (lineCarControl.Fuel);

		ViewPresenterMono<PauseViewPresenter, PauseView>.Instance.SetDefController ();

		// Clears any kinematic or trigger state left on the car so that physics collisions work
		// again.
		lineCarControl.rigi.isKinematic = false;
		lineCarControl.collider.isTrigger = false;
		lineCarControl.useFull = false;
		InputSystem.inputSystem.lineCarControl = lineCarControl;

		// Only x and y matter here; GameUpdate overwrites z on every frame.
		spawnParentPosition.x = lineCarControl.transform.position.x;
		spawnParentPosition.y = lineCarControl.transform.position.y;
		spawnParentPosition.z = lineCarControl.transform.position.z;
	}

	public void GameUpdate()
	{
		currentSpeed = lineCarControl.CurrentSpeed;

		// Speed 80 is the high-speed threshold, here and in HighSpeedOnce.
		if (currentSpeed >= 80) {
			highSpeedAll += Time.deltaTime;
		}
		HighSpeedOnce ();
		/* Distance */
		triggerScoreCar.transform.position = lineCarControl.transform.position;

		/* Full */
		if (useFull) {
			// While boosting, fuel drains at one unit per second. The drain stops once Fuel is no
			// longer positive.
			if (lineCarControl.Fuel > 0) {
				lineCarControl.Fuel -= Time.deltaTime;
				ViewPresenterMono<GameViewPresenter, GameView>.Instance.UpdateFull (lineCarControl.Fuel);
			}	
		} else {
			// Without boost, fuel refills at a tenth of that rate, capped at the car's capacity;
			// for example, 10 seconds without boost restore 1 unit.
			lineCarControl.Fuel += Time.deltaTime * 0.1f;
			if (lineCarControl.Fuel > CarManager.Instance.currentCar.CurrentFuel) {
				lineCarControl.Fuel = CarManager.Instance.currentCar.CurrentFuel;
			}
			ViewPresenterMono<GameViewPresenter, GameView>.Instance.UpdateFull (lineCarControl.Fuel);
		}

		// The gauge treats speed 250 as full, so a speed of 125 fills it halfway.
		ViewPresenterMono<GameInfoViewPresenter, GameInfoView>.Instance.imgSpeed.fillAmount = currentSpeed / 250;

		// This keeps the third anchor follow.z units behind the car along z.
		follow3.z = lineCarControl.transform.position.z - GamePlay.Instance.follow.z;
		GamePlay.Instance.CameraFollow3.position = follow3;

		/* Spawner */
		spawnParentPosition.z = lineCarControl.transform.position.z + 100;
		spawnParent.transform.position = spawnParentPosition;
		spawnParent.SpawnCar ();

		// Distance is the z offset from the GamePlay origin scaled by 0.001; a car at z 2500 with
		// the origin at z 0 gives 2.5.
		distance = lineCarControl.transform.position.z - GamePlay.Instance.transform.position.z;
		distance *= 0.001f;
		UpdateDistance ();

		/* Move camera */
		ChangeCameraPosition();
	}

	public void ReStartGame()
	{
		startPlayTime = Time.time;
		Time.timeScale = 1;
		// Reloads the active scene. This object is not a scene object, so the counters reset below
		// carry over into the reloaded scene.
		UnityEngine.SceneManagement.SceneManager.LoadScene(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);

		ViewPresenterMono<PauseViewPresenter, PauseView>.Instance.SetDefController ();

		lineCarControl.rigi.isKinematic = false;
		lineCarControl.collider.isTrigger = false;

		time = 60;
		timer = 1;
		score = 0;
		coins = 0;
		distance = 0;
		highSpeedAll = 0;
		highSpeedOnce = 0;
		over = false;
	}

	public void GameOver()
	{
	}

	public void UpdateScore()
	{
		ViewPresenterMono<GameInfoViewPresenter, GameInfoView>.Instance.UpdateScore (score);
	}

	/// <summary>
	/// When set, UpdateTime counts time upward quickly instead of counting down.
	/// </summary>
	public bool addTime = false;
	/// <summary>
	/// Update distance to complete 
	/// </summary>
	public void UpdateDistance()
	{
		// Only Timer maps advance the countdown; other map types do nothing here.
		if (MapManager.Instance.currentMap.type != Map.Type.Timer) {
		} else {
			UpdateTime ();
		}
	}

	public int time = 60;
	private float timer = 1;
	public void UpdateTime()
	{
		// While counting down, timer holds what is left of the current second. Each time it
		// reaches zero, one second comes off time and the label is updated; when time reaches 0,
		// CarTimeOver ends the run.
		if (!addTime) {
			timer -= Time.deltaTime;
			if (timer <= 0) {
				time--;
				timer = 1;
				ViewPresenterMono<GameInfoViewPresenter, GameInfoView>.Instance.txtTime.text = time.ToString();
				if (time <= 0) {
					CarTimeOver ();
				}
			}
		} else {
			// Time is added five times faster than real time: timer gains 5 per second, so at 60
			// fps about 12 frames (0.2 s) add one second.
			timer += Time.deltaTime*5;
			if (timer >= 1) {
				time++;
				timer -= 1;
				ViewPresenterMono<GameInfoViewPresenter, GameInfoView>.Instance.txtTime.text = time.ToString();
			}
		}
	}


	[System.NonSerialized]
	public bool over = false;
	public float startPlayTime;

	[System.NonSerialized]
	public bool useFull;
	public bool isShowSign;
	/// <summary>
	/// Car collision over.
	/// </summary>
	/// <param name="obj">Obj.</param>
	public void CarCollisionOver(GameObject obj)
	{
		// Each map type keeps its own best score: One uses Score0, Two uses Score1 and Timer uses
		// Score2. The over panel receives the stored best after any update. Any other type saves
		// no score and credits no coins.
		switch (MapManager.Instance.currentMap.type) {
		case Map.Type.One:
			if (score > PlayerManager.Instance.player.Score0) {
				PlayerManager.Instance.player.Score0 = score;
			}
			PlayerManager.Instance.AddCoins (coins);
			ViewPresenterMono<OverViewPresenter, OverView>.Instance.UpdateOverInfo(score, coins, PlayerManager.Instance.player.Score0, distance, miss, highSpeedAll);
			break;
		case Map.Type.Two:
			if (score > PlayerManager.Instance.player.Score1) {
				PlayerManager.Instance.player.Score1 = score;
			}
			PlayerManager.Instance.AddCoins (coins);
			ViewPresenterMono<OverViewPresenter, OverView>.Instance.UpdateOverInfo(score, coins, PlayerManager.Instance.player.Score1, distance, miss, highSpeedAll);
			break;
		case Map.Type.Timer:
			if (score > PlayerManager.Instance.player.Score2) {
				PlayerManager.Instance.player.Score2 = score;
			}
			PlayerManager.Instance.AddCoins (coins);
			ViewPresenterMono<OverViewPresenter, OverView>.Instance.UpdateOverInfo(score, coins, PlayerManager.Instance.player.Score2, distance, miss, highSpeedAll);
			break;
		default:
			break;
		}

		// The AI car that was hit goes back to the pool before the game-over call and the panel
		// are shown.
		PoolW.Instance.HideAICar(obj);
		GameManager.GameOver ();
		ViewPresenterMono<OverViewPresenter, OverView>.Instance.ShowPanel ();
	}

	/// <summary>
	/// Ends a Timer run with the same bookkeeping as the Timer case above, but hides no car, skips
	/// GameManager.GameOver and uses Show rather than ShowPanel.
	/// </summary>
	private void CarTimeOver()
	{
		if (score > PlayerManager.Instance.player.Score2) {
			PlayerManager.Instance.player.Score2 = score;
		}
		PlayerManager.Instance.AddCoins (coins);
		ViewPresenterMono<OverViewPresenter, OverView>.Instance.UpdateOverInfo(score, coins, PlayerManager.Instance.player.Score2, distance, miss, highSpeedAll);
		ViewPresenterMono<OverViewPresenter, OverView>.Instance.Show ();
	}

	/// <summary>
	/// Cars the full.
	/// </summary>
	/// <param name="b">If set to <c>true</c> b.</param>
	public void CarFull(bool b)
	{
		// Turning boost on adds 20 to MaxSpeed and starts the boost sound and flame. Turning it
		// off stops the sound and flame, but removes the 20 only while Fuel is still positive.
		lineCarControl.useFull = b;
		if (b) {
			if (lineCarControl.Fuel > 0) {
				lineCarControl.fullAudioSource.Play ();
				lineCarControl.MaxSpeed += 20;
				lineCarControl.flame.SetActive (true);
			} else {
				// With an empty tank the flag is cleared again, so the car's state is left as it
				// was.
				lineCarControl.useFull = false;
			}
		} else {
			lineCarControl.fullAudioSource.Stop ();
			lineCarControl.flame.SetActive (false);
			if (lineCarControl.Fuel > 0) {
				lineCarControl.MaxSpeed -= 20;
			}
		}
	}

	/// <summary>
	/// Cotinues the game.
	/// </summary>
	public void CotinueGame()
	{
		// Resumes a stopped run: restores the time scale and physics collisions, recentres the
		// body and restarts the engine sound.
		Time.timeScale = 1;
		over = false;

		lineCarControl.Body.transform.localPosition = Vector3.zero;

		lineCarControl.rigi.isKinematic = false;
		lineCarControl.collider.isTrigger = false;
		lineCarControl.lineCarAudio.source.Play();
	}

	private void ChangeCameraPosition()
	{
		// The first frame after a view change only reparents the camera container. Later frames
		// ease its local position toward zero and its rotation toward the anchor at a rate of
		// deltaTime*10, stopping once it is within 0.001.
		if (lineCarControl.cameraContnier.parent != currentCameraParent) {
			lineCarControl.cameraContnier.parent = currentCameraParent;
		} else if (Vector3.Distance (lineCarControl.cameraContnier.localPosition, Vector3.zero) > 0.001f) {
			lineCarControl.cameraContnier.localPosition = Vector3.Lerp (lineCarControl.cameraContnier.transform.localPosition, Vector3.zero, Time.deltaTime * 10);
			lineCarControl.cameraContnier.rotation = Quaternion.Lerp (lineCarControl.cameraContnier.rotation, currentCameraParent.rotation, Time.deltaTime * 10);
		}
	}

	/// <summary>
	/// Sets the camera parent.
	/// </summary>
	public void SetCameraParent()
	{
		// The view cycles 0, 1, 2, 3 and then wraps at Count, so from 3 it goes back to 0.
		currentCameraParentIndex++;
		if (currentCameraParentIndex == cameraParent.Count) {
			currentCameraParentIndex = 0;
		}
		currentCameraParent = cameraParent[currentCameraParentIndex];

		SetCarBodyRotate (currentCameraParentIndex);
	}

	public void SetCameraParent(int index)
	{
		// The index must be valid for cameraParent, that is 0 to 3.
		currentCameraParent = cameraParent[index];
		SetCarBodyRotate (index);
	}

	/// <summary>
	/// Body tilt per camera view, 0 to 3. A bike gets a -15 Z roll in view 0.
	/// </summary>
	private void SetCarBodyRotate(int index)
	{
		// An index outside 0 to 3 leaves the previous tilt unchanged.
		switch(index)
		{
		case 0:
			lineCarControl.bodyRotationY = 3;
			lineCarControl.bodyRotationX = 0;
			if (lineCarControl.isMoto) {
				lineCarControl.bodyRotationZ = -15;
			} else {
				lineCarControl.bodyRotationZ = 1.5f;
			}
			break;
		case 1:
			lineCarControl.bodyRotationY = 4;
			lineCarControl.bodyRotationX = 2;
			lineCarControl.bodyRotationZ = 4;
			break;
		case 2:
			lineCarControl.bodyRotationY = 5;
			lineCarControl.bodyRotationX = 2;
			lineCarControl.bodyRotationZ = 4;
			break;
		case 3:
			lineCarControl.bodyRotationY = 4;
			lineCarControl.bodyRotationX = 2;
			lineCarControl.bodyRotationZ = 4;
			break;
		default:
			break;
		}
	}

	public void SetCarRearLight(bool b)
	{
		// The rear light is optional on a car; the check skips cars that have none.
		if (lineCarControl.rearLight) {
			lineCarControl.rearLight.SetActive (b);
		}
	}


	public void HighSpeedOnce()
	{
		// The streak resets to zero and its indicator hides as soon as speed falls below 80. While
		// the streak lasts, the label shows it with one decimal place.
		if (currentSpeed >= 80) {
			highSpeedOnce += Time.deltaTime;
			ViewPresenterMono<GameInfoViewPresenter, GameInfoView>.Instance.txtHighSpeed.text = highSpeedOnce.ToString("0.0");
			ViewPresenterMono<GameInfoViewPresenter, GameInfoView>.Instance.ShowOrHideHighSpeed (true);
		} else {
			highSpeedOnce = 0;
			ViewPresenterMono<GameInfoViewPresenter, GameInfoView>.Instance.ShowOrHideHighSpeed (false);
		}
	}
}
