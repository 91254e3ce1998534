using System.Collections.Generic;
using UnityEngine;

public class CarManager {
	public static CarManager Instance;

	public List<Car> carList = new List<Car> ();
	public Car currentCar;
	public Color currentColor;

	/// <summary>
	/// One car per prefab, with vehicle 0 selected.
	/// </summary>
	public CarManager(int count)
	{
		Instance = this;
		for (int i = 0; i < count; i++)
			carList.Add (new Car (i));
		currentCar = carList [0];
	}

	// Both move currentCar round the list, wrapping at the ends.
	public Car GetNextCar()
	{
		currentCar = carList [(carList.IndexOf (currentCar) + 1) % carList.Count];
		return currentCar;
	}

	public Car GetPreCar()
	{
		currentCar = carList [(carList.IndexOf (currentCar) + carList.Count - 1) % carList.Count];
		return currentCar;
	}
}
