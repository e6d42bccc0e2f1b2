using UnityEngine;
using System.Collections.Generic;

public class CarManager {

	public static CarManager Instance;

	public List<Car> carList = new List<Car>();

	public Car currentCar;

	/* The colour being tried in the paint panel */
	public Color currentColor;

	private int index = 0;

	public CarManager(int count)
	{
		Instance = this;
		// One car per car prefab, id = its index.
		for (int i = 0; i < count; i++) {
			carList.Add (new Car (i));
		}

		currentCar = carList [0];
		currentColor = currentCar.color;
	}

	/// <summary>
	/// Makes the next car current, wrapping to the first, and returns it.
	/// </summary>
	public Car GetNextCar()
	{
		index++;
		if (index == carList.Count) {
			index = 0;
		}
		currentCar = carList [index];
		return currentCar;
	}

	/// <summary>
	/// Makes the previous car current, wrapping to the last, and returns it.
	/// </summary>
	public Car GetPreCar()
	{
		index--;
		if (index < 0) {
			index = carList.Count - 1;
		}
		currentCar = carList [index];
		return currentCar;
	}
}
