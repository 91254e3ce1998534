using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The AI cars: copies of aiCar, kept in a pool while off the road.
/// </summary>
public class PoolW : MonoBehaviour
{
	public static PoolW Instance;

	public GameObject aiCar;
	public List<GameObject> onRoad = new List<GameObject>();
	List<GameObject> pool = new List<GameObject>();

	void Awake()
	{
		Instance = this;
	}

	public GameObject GetAICar()
	{
		GameObject car;
		if (pool.Count > 0)
		{
			car = pool[pool.Count - 1];
			pool.RemoveAt(pool.Count - 1);
		}
		else
			car = GameObject.Instantiate(aiCar);
		car.SetActive(true);
		onRoad.Add(car);
		return car;
	}

	// Cars drive forward at aiSpeed; those more than 30 behind the player go back to the pool.
	void Update()
	{
		LineCarControl player = GameMgr.Instance.lineCarControl;
		for (int i = onRoad.Count - 1; i >= 0; i--)
		{
			GameObject car = onRoad[i];
			Vector3 pos = car.transform.position;
			pos.z += GameMgr.Instance.aiSpeed * Time.deltaTime;
			car.transform.position = pos;
			if (player != null && pos.z < player.transform.position.z - 30)
				HideAICar(car);
		}
	}

	public void HideAICar(GameObject car)
	{
		car.SetActive(false);
		if (onRoad.Remove(car))
			pool.Add(car);
	}
}
