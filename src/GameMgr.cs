/*
 * Runs a single driving session through one shared instance. InitPlayer copies the current car's
 * stats into lineCarControl and builds the camera anchor list. GameUpdate then drives fuel, speed
 * statistics, the spawner position, distance, the countdown and the camera each time it is called.
 * Ending paths record the best score for the map type, add the session's coins and show the over
 * panel. InitPlayer must run before GameUpdate, because tran, cameraParent and spawnParentTemp are
 * set there.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections.Generic;

public class GameMgr {
	public static GameMgr Instance;
	public string garageName = "Garage";

	public SpawnParent spawnParent;
	public bool start = false;
	public bool police = false;
	public bool menuBack = true;
	public float currentSpeed ;
	public int score;
	public float distance;
	public int miss;
	public float highSpeedAll ;
	private float highSpeedOnce ;
	public float aiSpeed = 8f;
	public int aiNum = 10;
	public int time = 60;
	public int gear = 0;
	public int coins;

	/// <summary>
	/// Fraction of the current second left before time changes by one in UpdateTime.
	/// </summary>
	private float timer = 1f;

	public LineCarControl lineCarControl;

	public GameObject triggerScoreCar;

	public Transform tran;


	public List<Transform> cameraParent;
	public int currentCameraParentIndex;
	private Vector3 follow3;
	/// <summary>
	/// Keeps the car's starting x and y; only z is moved each update.
	/// </summary>
	private Vector3 spawnParentTemp;


	public bool useFull = false;

	public float startPlayTime;
	public bool over;
	public bool isShowSign = false;

	public bool addTime = false;
	private float timerFull = 0;

	/// <summary>
	/// Each construction replaces the static Instance; GameContext creates it only when Instance is
	/// null.
	/// </summary>
	public GameMgr()
	{
		Instance = this;
	}

	public GameState GameState
	{
		get;
		set;
	}

	#region 资源管理
	public void LoadMaps(){}
	#endregion


	#region 游戏状态管理
	//初始化玩家
	public void InitPlayer()
	{
		menuBack = false;
		start = false;
		useFull = false;

		time = 60;
		timer = 1;
		score = 0;
		coins = 0;
		miss = 0;

		distance = 0;
		highSpeedAll = 0;
		highSpeedOnce = 0;
		over = false;

		// The car's stat values are copied into lineCarControl, so later changes to lineCarControl
		// (boost, fuel drain) leave the stored Car unchanged.
		lineCarControl.MaxSpeed = CarManager.Instance.currentCar.MaxSpeed;
		lineCarControl.Brake = CarManager.Instance.currentCar.Brake;
		lineCarControl.Acc= CarManager.Instance.currentCar.Acc;
		lineCarControl.Fuel = CarManager.Instance.currentCar.Fuel;

		SetManager.Instance.mirrorList.Clear ();
		SetManager.Instance.mirrorList.Add (lineCarControl.backCamera);
		SetManager.Instance.SetUseMirrors (SetManager.Instance.UseMirrors);

		// Four camera anchors in a fixed order; index 0..3 here matches the cases in
		// SetCarBodyRotate.
		cameraParent = new List<Transform> ();
		cameraParent.Add (lineCarControl.cameraFollow1);
		cameraParent.Add (lineCarControl.cameraFollow2);
		cameraParent.Add (GamePlay.Instance.CameraFollow3);
		cameraParent.Add (lineCarControl.cameraFollow3);
	
		// Motorbikes always start on anchor 0, while cars use the saved camera type, which must be
		// 0..3.
		if (lineCarControl.isMoto) {
			currentCameraParentIndex = 0;
		}else {
			currentCameraParentIndex = SetManager.Instance.CameraType;
		}

		tran = cameraParent [currentCameraParentIndex];
		SetCarBodyRotate (currentCameraParentIndex);
		follow3 = GamePlay.Instance.follow;

		ViewBase<GameViewPresenter> .Instance.UpdateImgFull (lineCarControl.Fuel);
		ViewBase<PauseViewPresenter> .Instance.SetDefController ();

		ViewBase<GameInfoViewPresenter> .Instance.ShowTimeOrDisantce (MapManager.Instance.currentMap.type == Map.Type.Timer);

		lineCarControl.rigi.isKinematic = false;
		lineCarControl.collider.isTrigger = false;
		lineCarControl.useFull = false;
	
		InputSystem.inputSystem.lineCarControl = lineCarControl;

		spawnParentTemp.x = lineCarControl.transform.position.x;
		spawnParentTemp.y = lineCarControl.transform.position.y;
		spawnParentTemp.z = lineCarControl.transform.position.z;
	}

	//游戏开始的时候调用
	public void GameUpdate()
	{
		currentSpeed = lineCarControl.CurrentSpeed;

		// Speeds of 80 or more add elapsed seconds to highSpeedAll, which is never reset during
		// the run, unlike highSpeedOnce.
		if (currentSpeed >= 80) {
			highSpeedAll += Time.deltaTime;
		}

		HighSpeedOnce ();

		triggerScoreCar.transform.position = lineCarControl.transform.position;

		// While boosting, fuel drains one unit per second until it reaches 0. Otherwise it refills
		// at 0.1 per second, capped at the car's Fuel stat; a capacity of 5 refills from empty in
		// 50 seconds.
		if (useFull) {
			if (lineCarControl.Fuel>0) {
				lineCarControl.Fuel -= Time.deltaTime;
				ViewBase<GameViewPresenter> .Instance.UpdateImgFull (lineCarControl.Fuel);
			}
		} else {
			lineCarControl.Fuel += Time.deltaTime  * 0.1f;
			if (lineCarControl.Fuel > CarManager.Instance.currentCar.Fuel) {
				lineCarControl.Fuel = CarManager.Instance.currentCar.Fuel;
			}
			ViewBase<GameViewPresenter> .Instance.UpdateImgFull (lineCarControl.Fuel);
		}
		UpdateCurrentSpeed ();

		follow3.z =lineCarControl.transform.position.z - GamePlay.Instance.follow.z;
		GamePlay.Instance.CameraFollow3.position = follow3;

		// The spawner stays 100 units ahead of the car on z.
		spawnParentTemp.z = lineCarControl.transform.position.z + 100;
		spawnParent.transform.position = spawnParentTemp;

		if (start) {
			spawnParent.SpawnCar ();
		}

		// Distance is the z offset from GamePlay's origin scaled by 0.001; for example, 2500 units
		// shows as 2.5.
		distance = (lineCarControl.transform.position.z - GamePlay.Instance.transform.position.z);
		distance *= 0.001f;

		UpdateDistance ();

		ChangeCameraPosition ();
	}
		
	//开始游戏
	public void StartGame(){
		startPlayTime = Time.time;
		Time.timeScale = 1;

		SceneManager.LoadScene(SceneManager.GetActiveScene().name);
		ViewBase<PauseViewPresenter> .Instance.SetDefController ();
		lineCarControl.rigi.isKinematic = false;
		lineCarControl.collider.isTrigger = false;
	}

	public void GameOver(){
		over = true;
		lineCarControl.rigi.isKinematic = true;
		lineCarControl.collider.isTrigger = true;
		lineCarControl.lineCarAudio.source.Stop ();
	}

	#endregion
	//更新分数
	public void UpdateScore()
	{
		ViewBase<GameInfoViewPresenter>.Instance.UpdateScore(score);
	}

	public void UpdateCurrentSpeed()
	{
		ViewBase<GameInfoViewPresenter> .Instance.UpdateCurrentSpeed (currentSpeed);
		ViewBase<GameInfoViewPresenter> .Instance.UpdateGear (lineCarControl.m_GearNum);
	}

	public void UpdateDistance()
	{
		ViewBase<GameInfoViewPresenter> .Instance.UpdateDistance (distance);
		if (MapManager.Instance.currentMap.type != Map.Type.Timer)
			return;
		UpdateTime ();
	}

	/// <summary>
	/// Normally this counts down one unit per accumulated second and ends the run when time reaches
	/// 0. With addTime set it counts up five times faster, so each 0.2 s adds one unit.
	/// </summary>
	public void UpdateTime()
	{
		if (!addTime) {
			timer -= Time.deltaTime;

			if (timer <= 0) {
				time--;
				timer = 1;
				ViewBase<GameInfoViewPresenter>.Instance.UpdateTime (time);
				if (time<=0) {
					CarTimeOver ();
				}
			}
		} else
		{
			timer += Time.deltaTime * 5;

			if (timer >= 1) {
				time++;
				timer -= 1;
				ViewBase<GameInfoViewPresenter>.Instance.UpdateTime (time);
			}
		}
	}


	//车和障碍物发生碰撞之后
	public void CarCollisionOver(GameObject obj)
	{
		// Each map type keeps its own best score: One uses Score0, Two uses Score1 and Timer uses
		// Score2. For any other type no score is saved and no coins are added, but the panel is
		// still shown.
		switch (MapManager.Instance.currentMap.type)
		{
		case Map.Type.One:

			if (score > PlayerManager.Instance.player.Score0) {
				PlayerManager.Instance.player.Score0 = score;
			}

			PlayerManager.Instance.AddCoins (coins);
			ViewBase<OverViewPresenter>.Instance.UpdateOverInfo (score, coins, PlayerManager.Instance.player.Score0, distance, miss, highSpeedAll);

			break;

		case Map.Type.Two:

			if (score > PlayerManager.Instance.player.Score1) {
				PlayerManager.Instance.player.Score1 = score;
			}

			PlayerManager.Instance.AddCoins (coins);
			ViewBase<OverViewPresenter>.Instance.UpdateOverInfo (score, coins, PlayerManager.Instance.player.Score1, distance, miss, highSpeedAll);

			break;

		case Map.Type.Timer:

			if (score > PlayerManager.Instance.player.Score2) {
				PlayerManager.Instance.player.Score2 = score;
			}

			PlayerManager.Instance.AddCoins (coins);
			ViewBase<OverViewPresenter>.Instance.UpdateOverInfo (score, coins, PlayerManager.Instance.player.Score2, distance, miss, highSpeedAll);

			break;

		default:
			break;
		}


		ViewBase<OverViewPresenter>.Instance.ShowPanel();
		PoolW.Instance.HideAICar (obj);
		GameManager.GameOver ();
	}

	//车时间到了发生的事情
	private void CarTimeOver()
	{
		if (score > PlayerManager.Instance.player.Score2) {
			PlayerManager.Instance.player.Score2 = score;
		}

		PlayerManager.Instance.AddCoins (coins);
		ViewBase<OverViewPresenter>.Instance.UpdateOverInfo (score, coins, PlayerManager.Instance.player.Score2, distance, miss, highSpeedAll);
		ViewBase<OverViewPresenter>.Instance.ShowTimeOver();
	}

	/// <summary>
	/// Turning the boost on with an empty tank leaves useFull false and MaxSpeed unchanged.
	/// </summary>
	public void CarFull(bool b)
	{
		lineCarControl.useFull = b;

		if (b) {
			if (lineCarControl.Fuel >0)
			{
				lineCarControl.fullAudioSource.Play ();
				lineCarControl.MaxSpeed += 20;
				lineCarControl.flame.SetActive(true);
			}
			else 
			{
				lineCarControl.useFull = false;
			}
		} else {
			lineCarControl.fullAudioSource.Stop ();
			lineCarControl.flame.SetActive(false);
			// The 20 is taken off only while MaxSpeed is above the car's base, so repeated off
			// calls cannot push it below the base.
			if (lineCarControl.MaxSpeed > CarManager.Instance.currentCar.MaxSpeed)
			{
				lineCarControl.MaxSpeed -= 20;
			}
		}
	}

	public void CarHorn()
	{
		SoundManager.Instance.PlayAudio ("Car_Horn2");
	}

	public void CotinueGame()
	{
		Time.timeScale = 1;
		over = false;
		lineCarControl.Body.transform.localPosition = Vector3.zero;
		lineCarControl.rigi.isKinematic = false;
		lineCarControl.collider.isTrigger = false;
		lineCarControl.lineCarAudio.source.Play ();
	}
	#region 更换相机锚点的父对象部分
	/// <summary>
	/// The first call after tran changes only reparents the camera container. Later calls ease its
	/// local position toward zero, and its rotation toward the anchor, by a factor of deltaTime*10,
	/// stopping once it is within 0.001.
	/// </summary>
	private void ChangeCameraPosition()
	{
		if (lineCarControl.cameraContnier.parent != tran) {
			lineCarControl.cameraContnier.parent = tran;
		} else {
			if (Vector3.Distance(lineCarControl.cameraContnier.localPosition, Vector3.zero)>0.001f)
			{
				lineCarControl.cameraContnier.localPosition =  Vector3.Lerp (lineCarControl.cameraContnier.transform.localPosition, Vector3.zero, Time.deltaTime  * 10);
				lineCarControl.cameraContnier.rotation = Quaternion.Lerp (lineCarControl.cameraContnier.rotation, tran.rotation, Time.deltaTime * 10);
			}
		}
	}

	/// <summary>
	/// Steps to the next anchor and wraps to 0 after the last one, so with 4 anchors the order is
	/// 0,1,2,3,0.
	/// </summary>
	public void SetCameraParent()
	{
		currentCameraParentIndex++;
		if (currentCameraParentIndex == cameraParent.Count) {
			currentCameraParentIndex = 0;
		} 
		tran = cameraParent [currentCameraParentIndex];
		SetCarBodyRotate (currentCameraParentIndex);
	}

	/// <summary>
	/// index must be within cameraParent's range; List indexing throws otherwise.
	/// </summary>
	public void SetCameraParent(int index)
	{
		tran = cameraParent [index];
		SetCarBodyRotate (index);
	}
		
	void SetCarBodyRotate(int index)
	{
		switch (index)
		{
		case 0:
			lineCarControl.bodyRotationY = 3;
			lineCarControl.bodyRotationX = 0;
			if (lineCarControl.isMoto)
				lineCarControl.bodyRotationZ = -15;
			else
				lineCarControl.bodyRotationZ = 1.5f;
			break;
		case 1:
			lineCarControl.bodyRotationY = 4;
			lineCarControl.bodyRotationX = 2;
			lineCarControl.bodyRotationZ = 4;
			break;
		case 2:
			lineCarControl.bodyRotationY = 5;
			lineCarControl.bodyRotationX = 2;
			lineCarControl.bodyRotationZ = 4;
			break;
		case 3:
			lineCarControl.bodyRotationY = 4;
			lineCarControl.bodyRotationX = 2;
			lineCarControl.bodyRotationZ = 4;
			break;
		// Indices other than 0..3 leave the previous body rotation values in place.
		default :
			break;
		}
	}
	#endregion

	public void SetCarRearLight(bool b)
	{
		lineCarControl.rearLight.SetActive(b);
	}

	/// <summary>
	/// Time spent in the current unbroken stretch at 80 or more; dropping below 80 resets it to
	/// zero and hides the display.
	/// </summary>
	public void HighSpeedOnce()
	{
		if (currentSpeed >= 80) {
			highSpeedOnce +=  Time.deltaTime;
			ViewBase<GameInfoViewPresenter> .Instance.UpdateHighSpeed (highSpeedOnce);
			ViewBase<GameInfoViewPresenter> .Instance.ShowOrHideHighSpeed (true);
		} else {
			highSpeedOnce = 0;
			ViewBase<GameInfoViewPresenter> .Instance.ShowOrHideHighSpeed (false);
		}
	}
}
