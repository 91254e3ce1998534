/*
 * Holds one car's persistent state, reading and writing unlock status, upgrade levels, body colour
 * and colour unlocks through PreviewLabs.PlayerPrefs under keys suffixed with the car id. The int
 * level fields act as indexes into GameData tables. MaxSpeed, Brake, Fuel and Acc read per-car
 * stat tables, and the NextCoins properties read upgrade cost tables. Level is a plain record of
 * one level's lock state, best time and stars.
 */
using UnityEngine;
using UnityEngine.UI;
using PreviewLabs;
using PlayerPrefs = PreviewLabs.PlayerPrefs;

public class Car {

	/// <summary>
	/// Each key below has the car id appended, so every car gets its own entries; for example car
	/// 2's speed level is stored under "INT_SPEEDLEVEL2".
	/// </summary>
	public const string STR_CARACTIVE = "C.active";
	public const string INT_SPEEDLEVEL = "INT_SPEEDLEVEL";
	public const string INT_BRAKELEVEL = "INT_BRAKELEVEL";
	public const string INT_FUELLEVEL = "INT_FUELLEVEL";
	public const string INT_ACCLEVEL = "INT_ACCLEVEL";

	public int id;
	public string name;
	private bool locked;
	public float brakePower;
	public float currentFuel;
	public float currentSpeed;
	public float enginePower;
	private int fuelLevel;
	private int speedLevel;
	private int brakeLevel;
	private int accLevel;
	public float maxSteerAngle;

	public Color color;
	public const string STR_COLOR = "STR_COLOR";
	public bool[] colorLocked = new bool[10];


	public int price;
	public Transform carTransform;

	public CarLevel carLevel;

	/// <summary>
	/// The id indexes GameContext.gameContext.prefabs and GameData.price, so it must be a valid
	/// index into both, and gameContext must already be assigned.
	/// </summary>
	public Car(int id)
	{
		this.id = id;
		name = "CarOK" + id;
		// With no stored value a car starts locked.
		locked = PlayerPrefs.GetBool (STR_CARACTIVE + id, true);
		speedLevel = PlayerPrefs.GetInt (Car.INT_SPEEDLEVEL + id, 0);
		brakeLevel = PlayerPrefs.GetInt (Car.INT_BRAKELEVEL + id, 0);
		fuelLevel = PlayerPrefs.GetInt (Car.INT_FUELLEVEL + id, 0);
		accLevel = PlayerPrefs.GetInt (Car.INT_ACCLEVEL + id, 0);

		// The stored colour key is the same "CarOK"+id string as the name; when nothing is stored,
		// the prefab material's _DiffuseColor is the default.
		color = PlayerPrefs.GetColor ("CarOK" + id, GameContext.gameContext.prefabs [id].bodyMaterial.GetColor ("_DiffuseColor"));
		for (int i = 0; i < colorLocked.Length; i++)
			colorLocked [i] = PlayerPrefs.GetBool ("CarOK" + id + STR_COLOR + i, true);
		// Colour slot 0 is forced unlocked on every load, whatever was saved.
		colorLocked [0] = false;

		price = GameData.price [id];
	}

	public bool Locked
	{
		get
		{
			return locked;
		}
		// Unlike the level setters, this one flushes right away, so an unlock is written out at
		// once.
		set
		{
			locked = value;
			PlayerPrefs.SetBool (STR_CARACTIVE + id, value);
			PlayerPrefs.Flush ();
		}
	}

	public int SpeedLevel
	{
		get
		{
			return speedLevel;
		}
		// The level setters call SetInt without Flush; the change is written out by a later Flush,
		// such as the one in GameContext.OnApplicationQuit.
		set
		{
			speedLevel = value;
			PlayerPrefs.SetInt (Car.INT_SPEEDLEVEL + id, value);
		}

	}
	public int BrakeLevel
	{
		get
		{
			return brakeLevel;
		}
		set
		{
			brakeLevel = value;
			PlayerPrefs.SetInt (Car.INT_BRAKELEVEL + id, value);
		}
	}
	public int FuelLevel
	{
		get
		{
			return fuelLevel;
		}
		set
		{
			fuelLevel = value;
			PlayerPrefs.SetInt (Car.INT_FUELLEVEL + id, value);
		}
	}
	public int AccLevel
	{
		get
		{
			return accLevel;
		}
		set
		{
			accLevel = value;
			PlayerPrefs.SetInt (Car.INT_ACCLEVEL + id, value);
		}
	}
	#region NextCoins
	/// <summary>
	/// The cost of the next upgrade is the table entry at the current level. When the level reaches
	/// the table's last index the result is 0; with a table of length 5, levels 0 to 3 give a price
	/// and level 4 gives 0.
	/// </summary>
	public int NextSpeedCoins
	{
		get
		{
			if(SpeedLevel < GameData.maxspeed.Length-1)
			return GameData.maxspeed[SpeedLevel];
			return 0;
		}
	}

	public int NextBrakeCoins
	{
		get
		{
			if (BrakeLevel < GameData.brake.Length - 1) {
				return GameData.brake [brakeLevel];
			}
			return 0;
		
		}
	}

	public int NextFuelCoins
	{
		get
		{
			if (FuelLevel < GameData.fuel.Length-1)
			return GameData.fuel[FuelLevel];
			return 0;
		}
	}

	public int NextAccCoins
	{
		get
		{
			if (AccLevel < GameData.acc.Length - 1)
				return GameData.acc[AccLevel];
			return 0;
		}
	}
	#endregion

	/// <summary>
	/// GameData.carSpeed is indexed first by car id, then by speed level, so each car has its own
	/// stat curve; Brake, Fuel and Acc follow the same pattern.
	/// </summary>
	public float MaxSpeed
	{
		get
		{
			return GameData.carSpeed [id][speedLevel];
		}
	}

	public float Brake
	{
		get {
			return GameData.carBrake [id][brakeLevel];
		}
	}

	public float Fuel
	{
		get{ 
			return GameData.carFuel [id][fuelLevel];
		}
	}

	public float Acc
	{
		get{ 
			return GameData.carAcc[id][accLevel];
		}
	}
}

public class Level
{
	public int Index;
	public string Name;
	public bool Lock;
	public float BestTime;
	public int Star;
}
