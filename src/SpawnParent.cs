using UnityEngine;

/// <summary>
/// Kept ahead of the player by GameMgr. Places AI cars from PoolW at its z, in a random lane.
/// </summary>
public class SpawnParent : MonoBehaviour {

	/// <summary>
	/// World x of the four lanes, by Way. The road runs along z, centred on x = 0.
	/// </summary>
	public static readonly float[] laneX = { -4.5f, -1.5f, 1.5f, 4.5f };

	private GameObject last;
	private float gap;

	/// <summary>
	/// Places a free car once the last one placed is gap metres (25 to 40) behind, or none was.
	/// </summary>
	public void SpawnCar()
	{
		if (last != null && transform.position.z - last.transform.position.z < gap) {
			return;
		}
		GameObject car = PoolW.Instance.GetAICar ();
		if (car == null) {
			return;
		}
		Way way = (Way)Random.Range (0, 4);
		car.transform.position = new Vector3 (laneX[(int)way], transform.position.y, transform.position.z);
		car.SetActive (true);
		last = car;
		gap = Random.Range (25f, 40f);
	}
}
