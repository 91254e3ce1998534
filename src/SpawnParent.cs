using UnityEngine;

/// <summary>
/// The spawn point, kept ahead of the player by GameMgr. A car is spawned each time it has moved
/// the gap, while fewer than aiNum are on the road.
/// </summary>
public class SpawnParent : MonoBehaviour
{
	public float gap = 30;

	float[] lanes = { -4.5f, -1.5f, 1.5f, 4.5f };
	bool spawned;
	float lastZ;

	public void SpawnCar()
	{
		Vector3 pos = transform.position;
		if (PoolW.Instance.onRoad.Count >= GameMgr.Instance.aiNum || (spawned && pos.z - lastZ < gap))
			return;
		spawned = true;
		lastZ = pos.z;
		pos.x = lanes[Random.Range(0, lanes.Length)];
		PoolW.Instance.GetAICar().transform.position = pos;
	}
}
