using UnityEngine;

/// <summary>
/// On each car prefab: drives the player's car along the road (+z) across the four lanes.
/// Speeds are in km/h, distances in metres.
/// </summary>
public class LineCarControl : MonoBehaviour {

	public float MaxSpeed;
	public float Brake;
	public float Acc;
	public float Fuel;
	public float CurrentSpeed;
	public bool useFull;
	public bool wheelControl;
	public bool isMoto;
	public float bodyRotationX;
	public float bodyRotationY;
	public float bodyRotationZ;

	public GameObject backCamera;
	public Transform cameraFollow1;
	public Transform cameraFollow2;
	public Transform cameraFollow3;
	public Transform cameraContnier;
	public GameObject Body;
	public GameObject rearLight;
	public GameObject flame;
	public Rigidbody rigi;
	public BoxCollider collider;
	public AudioSource fullAudioSource;
	public LineCarAudio lineCarAudio;

	/* Input, set by InputSystem: steer from -1 (left) to 1 (right) */
	public bool throttle;
	public bool brake;
	public float steer;

	// km/h gained per second per point of Acc, lost per point of Brake, and lost coasting.
	private const float accRate = 4;
	private const float brakeRate = 4;
	private const float coastRate = 5;
	// Metres per second sideways at full steer.
	private const float sideSpeed = 6;

	void Update()
	{
		// The boost ends by itself when the fuel runs out.
		if (useFull && Fuel <= 0) {
			useFull = false;
			MaxSpeed -= 20;
			flame.SetActive (false);
			fullAudioSource.Stop ();
		}

		if (rigi.isKinematic) {
			return;
		}

		if (brake) {
			CurrentSpeed -= Brake * brakeRate * Time.deltaTime;
		} else if (throttle) {
			CurrentSpeed += Acc * accRate * Time.deltaTime;
		} else {
			CurrentSpeed -= coastRate * Time.deltaTime;
		}
		CurrentSpeed = Mathf.Clamp (CurrentSpeed, 0, MaxSpeed);

		Vector3 pos = transform.position;
		pos.z += CurrentSpeed / 3.6f * Time.deltaTime;
		pos.x = Mathf.Clamp (pos.x + steer * sideSpeed * Time.deltaTime, SpawnParent.laneX[0], SpawnParent.laneX[3]);
		transform.position = pos;

		Body.transform.localEulerAngles = new Vector3 (bodyRotationX, bodyRotationY, bodyRotationZ) * steer;
	}

	void OnCollisionEnter(Collision collision)
	{
		if (GameMgr.Instance.over) {
			return;
		}
		GameMgr.Instance.over = true;
		rigi.isKinematic = true;
		collider.isTrigger = true;
		CurrentSpeed = 0;
		lineCarAudio.source.Stop ();
		GameMgr.Instance.CarCollisionOver (collision.gameObject);
	}
}
