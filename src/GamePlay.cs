using UnityEngine;

/// <summary>
/// Starts a race: its transform is the road's origin, where the current vehicle is made.
/// </summary>
public class GamePlay : MonoBehaviour
{
	public static GamePlay Instance;

	public Transform CameraFollow3;
	// The camera offset.
	public Vector3 follow;
	public SpawnParent spawnParent;
	public GameObject triggerScoreCar;

	void Awake()
	{
		Instance = this;
	}

	void Start()
	{
		GameObject car = GameObject.Instantiate(GameContext.gameContext.prefabs[CarManager.Instance.currentCar.id].gameObject);
		car.transform.position = transform.position;
		GameMgr.Instance.lineCarControl = car.GetComponent<LineCarControl>();
		GameMgr.Instance.spawnParent = spawnParent;
		GameMgr.Instance.triggerScoreCar = triggerScoreCar;
		GameMgr.Instance.InitPlayer();
		ViewBase<GameViewPresenter>.Instance.ShowPanel();
		GameMgr.Instance.lineCarControl.lineCarAudio.source.Play();
		GameMgr.Instance.start = true;
	}

	void Update()
	{
		if (!GameMgr.Instance.over)
			GameMgr.Instance.GameUpdate();
	}
}
