using UnityEngine;

/// <summary>
/// The score trigger that GameMgr keeps at the player: an AI car leaving it is a pass.
/// </summary>
public class TriggerScoreCar : MonoBehaviour
{
	void OnTriggerExit(Collider other)
	{
		if (!PoolW.Instance.onRoad.Contains(other.gameObject) || GameMgr.Instance.over)
			return;
		GameMgr.Instance.score++;
		GameMgr.Instance.miss++;
		GameMgr.Instance.coins += 10;
		GameMgr.Instance.UpdateScore();
		PoolW.Instance.HideAICar(other.gameObject);
	}
}
