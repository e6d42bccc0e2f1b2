using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The pool of AI cars. It drives the active ones and scores those the player has passed.
/// </summary>
public class PoolW : MonoBehaviour {

	public static PoolW Instance;
	public GameObject[] aiCars;

	private List<GameObject> pool = new List<GameObject> ();

	void Awake()
	{
		Instance = this;
	}

	void Start()
	{
		for (int i = 0; i < GameMgr.Instance.aiNum; i++) {
			GameObject car = Instantiate (aiCars[i % aiCars.Length]);
			car.SetActive (false);
			pool.Add (car);
		}
	}

	/// <summary>
	/// A free (inactive) car, or null when all are on the road. The caller activates it.
	/// </summary>
	public GameObject GetAICar()
	{
		foreach (GameObject car in pool) {
			if (!car.activeSelf) {
				return car;
			}
		}
		return null;
	}

	public void HideAICar(GameObject obj)
	{
		obj.SetActive (false);
	}

	void Update()
	{
		foreach (GameObject car in pool) {
			if (!car.activeSelf) {
				continue;
			}
			car.transform.position += Vector3.forward * GameMgr.Instance.aiSpeed * Time.deltaTime;

			// A car behind the player scores 1 and 10 coins; passed in the next lane it is a near miss.
			if (GameMgr.Instance.over || car.transform.position.z >= GameMgr.Instance.triggerScoreCar.transform.position.z) {
				continue;
			}
			GameMgr.Instance.score++;
			GameMgr.Instance.UpdateScore ();
			GameMgr.Instance.coins += 10;
			float dx = car.transform.position.x - GameMgr.Instance.triggerScoreCar.transform.position.x;
			if (Mathf.Abs (dx) < (SpawnParent.laneX[1] - SpawnParent.laneX[0]) * 1.5f) {
				GameMgr.Instance.miss++;
			}
			HideAICar (car);
		}
	}
}
