/*
 * Runs the in-game pause panel. Opening it pauses GameManager, sets the state to PAUSE, stops
 * time, syncs the control, camera, mirror and sound settings and the run statistics, and disables
 * every AudioSource. Resume or closing re-enables the sources and restarts the looping ones. Quit
 * and restart re-enable the sources and then load a scene. The dropdowns and buttons write to
 * SetManager and apply the change at once through InputSystem and GameMgr.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class PauseViewPresenter : ViewBase<PauseViewPresenter>
{
    public Dropdown dropCamera;
    public Dropdown dropControl;

    /// <summary>
    /// Holds the AudioSources found by the latest scan. It is cleared to null after the sources are
    /// re-enabled.
    /// </summary>
    private AudioSource[] audios;

    /// <summary>
    /// Assigning new DropdownEvent objects replaces any listeners set in the Inspector, so only
    /// these two handlers react to dropdown changes.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();
        Dropdown.DropdownEvent de = new Dropdown.DropdownEvent();
        dropCamera.onValueChanged = de;
        de.AddListener(DropCameraChange);
        Dropdown.DropdownEvent de1 = new Dropdown.DropdownEvent();
        dropControl.onValueChanged = de1;
        de1.AddListener(DropControlChange);
    }
    /// <summary>
    /// 是否从游戏开始加载
    /// </summary>
    /// <param name="b"></param>
    void LoadScene(bool b)
    {
        // True loads the garage scene named in GameMgr and calls ExitMenu. False reloads the
        // current scene, which restarts the run.
        if (b)
        {
            SceneManager.LoadScene(GameMgr.Instance.garageName);
            GameManager.ExitMenu();
        }
        else
        {
            SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        }
    }

    //继续游戏
    private void ResumeGame()
    {
        HidePanel();
        ViewBase<GameViewPresenter>.Instance.ShowPanel();
        // The time scale is set back to 1 only after the game panel is shown again.
        Time.timeScale = 1;
    }
    /// <summary>
    /// 设置默认操作
    /// </summary>
    public void SetDefController()
    {
        // Maps ControlType to a scheme: 0 tilt, 1 buttons, 2 wheel. Other values change nothing.
        switch (SetManager.Instance.ControlType)
        {
            case 0:
                    SetTiltController();
                break;
            case 1:
                SetButtonController();
                break;
            case 2:
                SetWheelController();
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// 设置声音和镜子是否开启
    /// </summary>
    void SetMirrorsAndSound()
    {
        TextDict["txtMirrors"].text = SetManager.Instance.UseMirrors ? "On" : "Off";
        TextDict["txtSound"].text = SetManager.Instance.SoundMute ? "Off" : "On";
    }
    //设置生成操控方式的物件
    void SetController(int ty)
    {
        InputSystem.inputSystem.SwitchController(ty);
    }

    /// <summary>
    /// Tilt is the only scheme that clears wheelControl. Button and wheel control both set it.
    /// </summary>
    void SetTiltController()
    {
        GameMgr.Instance.lineCarControl.wheelControl = false;
        SetController(0);
    }

    void SetWheelController()
    {
        GameMgr.Instance.lineCarControl.wheelControl = true;
        SetController(2);
    }

    void SetButtonController()
    {
        GameMgr.Instance.lineCarControl.wheelControl = true;
        SetController(1);
    }
    /// <summary>
    /// 暂停显示界面
    /// </summary>
    public void ShowPanel()
    {
        GameManager.GamePause();
        ViewObject.SetActive(true);
        GameMgr.Instance.GameState = GameState.PAUSE;
        Time.timeScale = 0;
        SetDefController();
        SetMirrorsAndSound();
        UpdatePauseInfo(GameMgr.Instance.score,GameMgr.Instance.distance, GameMgr.Instance.miss, GameMgr.Instance.highSpeedAll);
        // In Unity's Dropdown, setting value to a different index raises onValueChanged. This can
        // call DropCameraChange and DropControlChange, which apply the setting again.
        dropCamera.value = GameMgr.Instance.currentCameraParentIndex;
        dropControl.value = SetManager.Instance.ControlType;
        // Scans the scene each time the panel opens, so sources created since the last pause are
        // included.
        audios = FindObjectsOfType<AudioSource>();
        for (int i = 0; i < audios.Length; i++)
        {
            audios[i].enabled = false;
        }
    }
   public  void HidePanel()
    {
        ViewObject.SetActive(false);
        audios = FindObjectsOfType<AudioSource>();
        for (int i = 0; i < audios.Length; i++)
        {
            audios[i].enabled = true;
            if (audios[i].loop == true)
            {
              audios[i].Play();//正在播放的声音再次播放一遍 防止声音暂停
            }
        }
        audios = null;
    }
    /// <summary>
    /// 按钮的操作方
    /// </summary>
    /// <param name="btn"></param>
    protected override void HandButton(GameObject btn)
    {
        SoundManager.Instance.PlayAudio("click");
        switch (btn.name)
        {
            case "btnResume":
                ResumeGame();
                break;
            case "btnQuit":
                // Sources are re-enabled before the scene load, since HidePanel is not called on
                // this path.
                audios = FindObjectsOfType<AudioSource>();
                for (int i = 0; i < audios.Length; i++)
                {
                    audios[i].enabled = true;
                }
                audios = null;
                LoadScene(true);
                break;
            case "btnShowSet":
                ImgDict["imgSet"].gameObject.SetActive(true);
                ImgDict["imgPause"].gameObject.SetActive(false);
                break;
            case "btnRestart":
                audios = FindObjectsOfType<AudioSource>();
                for (int i = 0; i < audios.Length; i++)
                {
                    audios[i].enabled = true;
                }
                audios = null;
                LoadScene(false);
                break;
            case "btnMirrors":
                // Mirrors are toggled in SetManager, the label is updated, and then SetUseMirrors
                // applies the new value.
                SetManager.Instance.UseMirrors = !SetManager.Instance.UseMirrors;
                TextDict["txtMirrors"].text = SetManager.Instance.UseMirrors ? "On" : "Off";            
                SetManager.Instance.SetUseMirrors(SetManager.Instance.UseMirrors);
                break;
            case "btnSound":
                SetManager.Instance.SoundMute = !SetManager.Instance.SoundMute;
                TextDict["txtSound"].text = SetManager.Instance.SoundMute ? "Off" : "On";
                break;
            case "btnCloseSet":
                ImgDict["imgSet"].gameObject.SetActive(false);
                ImgDict["imgPause"].gameObject.SetActive(true);
                break;
            case "btnGame1":
              

                GameManager.OpenDownload("com.drift.racing.car.vas");
                break;
            case "btnGame2":
              
                GameManager.OpenDownload("com.extreme.off.road.racing.vas");
                break;
            case "btnLevel":
                // Uses the game-over panel's Score(), which returns -1 when the mode has no saved
                // score.
                GameManager.ShowAchievementsRequested(ViewBase<OverViewPresenter>.Instance.Score());
                break;
            case "btnRank":
                GameManager.ShowLeaderboardsRequested(ViewBase<OverViewPresenter>.Instance.Score(), 1);
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// 下拉选择出操控方式
    /// </summary>
    /// <param name="i"></param>
    public void DropControlChange(int i)
    {
        // The control type is stored first so that SetDefController reads the new value.
        SetManager.Instance.ControlType = i;
        SetDefController();
    }
    /// <summary>
    /// 选择摄像机
    /// </summary>
    /// <param name="i"></param>
    public void DropCameraChange(int i)
    {
        SetManager.Instance.CameraType = i;
        // Indexes 0 to 3 move the camera. Any other index is still saved as CameraType and as
        // currentCameraParentIndex.
        switch (i)
        {
            case 0:
                GameMgr.Instance.SetCameraParent(0);
                break;
            case 1:
                GameMgr.Instance.SetCameraParent(1);
                break;
            case 2:
                GameMgr.Instance.SetCameraParent(2);
                break;
            case 3:
                GameMgr.Instance.SetCameraParent(3);
                break;
            default:
                break;
        }

        GameMgr.Instance.currentCameraParentIndex = i;
    }

    public void UpdatePauseInfo(int score, float dis, int miss, float high)
    {
        TextDict["txtScore"].text = score.ToString();
        // Values get one decimal plus a unit suffix. For example, 3.14 shows "3.1KM".
        TextDict["txtDistance"].text = dis.ToString("0.0") + "KM";
        TextDict["txtMiss"].text = miss.ToString();
        TextDict["txtHightSpeed"].text = high.ToString("0.0") + "SEC";
    }
}
