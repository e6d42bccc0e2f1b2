/*
 * Describes one car by id: a fixed price from GameData, a colour read once from PlayerPrefs, and
 * lock and upgrade levels that are read and written in PlayerPrefs on every access under keys
 * prefixed by the name, such as "Car1SpeedLevel". The Current and Next stats look up GameData's
 * tables by [id, level], and the Next*Coins costs by level alone.
 */
using UnityEngine;
using PlayerPrefs = PreviewLabs.PlayerPrefs;

/// <summary>
/// One car: price, colour, lock and upgrade levels (0 to 4). Locked and the levels are kept in
/// PlayerPrefs; the colour is saved there under the car's name by CarsViewPresenter.ApplyColor.
/// </summary>
public class Car {

	/// <summary>
	/// Row index into every GameData car table, so valid ids are 0 to 3.
	/// </summary>
	public int id;
	public string name;
	public int price;
	public Color color;

	public Car(int id)
	{
		this.id = id;
		name = "Car" + id;
		price = GameData.carPrice [id];
		// Read only here; a colour saved later reaches this object only if the field is also set.
		color = PlayerPrefs.GetColor (name, Color.white);
	}

	/* Only car 0 starts unlocked */
	public bool Locked {
		// With nothing saved, car 0 reads unlocked and the others locked.
		get { return PlayerPrefs.GetInt (name + "Locked", id == 0 ? 0 : 1) == 1; }
		set { PlayerPrefs.SetInt (name + "Locked", value ? 1 : 0); }
	}

	public int SpeedLevel {
		get { return PlayerPrefs.GetInt (name + "SpeedLevel", 0); }
		set { PlayerPrefs.SetInt (name + "SpeedLevel", value); }
	}

	public int BrakeLevel {
		get { return PlayerPrefs.GetInt (name + "BrakeLevel", 0); }
		set { PlayerPrefs.SetInt (name + "BrakeLevel", value); }
	}

	public int FuelLevel {
		get { return PlayerPrefs.GetInt (name + "FuelLevel", 0); }
		set { PlayerPrefs.SetInt (name + "FuelLevel", value); }
	}

	public int AccLevel {
		get { return PlayerPrefs.GetInt (name + "AccLevel", 0); }
		set { PlayerPrefs.SetInt (name + "AccLevel", value); }
	}

	/* Level 4 is the highest */
	public bool SpeedMax { get { return SpeedLevel == 4; } }
	public bool BrakeMax { get { return BrakeLevel == 4; } }
	public bool FuelMax { get { return FuelLevel == 4; } }
	public bool AccMax { get { return AccLevel == 4; } }

	/// <summary>
	/// Car 2 at SpeedLevel 1 gives carSpeed[2, 1], 160.
	/// </summary>
	public int CurrentMaxSpeed { get { return GameData.carSpeed [id, SpeedLevel]; } }
	public int CurrentBrake { get { return GameData.carBrake [id, BrakeLevel]; } }
	public int CurrentFuel { get { return GameData.carFuel [id, FuelLevel]; } }
	public int CurrentAcc { get { return GameData.carAcc [id, AccLevel]; } }

	/* Next* are read only below the highest level */
	public int NextMaxSpeed { get { return GameData.carSpeed [id, SpeedLevel + 1]; } }
	public int NextBrake { get { return GameData.carBrake [id, BrakeLevel + 1]; } }
	public int NextFuel { get { return GameData.carFuel [id, FuelLevel + 1]; } }
	public int NextAcc { get { return GameData.carAcc [id, AccLevel + 1]; } }

	/// <summary>
	/// Cost arrays have four entries indexed by the current level: BrakeLevel 2 costs brake[2],
	/// 1200.
	/// </summary>
	public int NextSpeedCoins { get { return GameData.maxspeed [SpeedLevel]; } }
	public int NextBrakeCoins { get { return GameData.brake [BrakeLevel]; } }
	public int NextFuelCoins { get { return GameData.fuel [FuelLevel]; } }
	public int NextAccCoins { get { return GameData.acc [AccLevel]; } }
}
