/*
 * Turns on-screen buttons into held driving inputs. InitPanel attaches press and release listeners
 * to every button, which call HandPress with true or false, and that sets the matching InputSystem
 * steer, brake or throttle state; the W, G and A variants of brake and throttle act the same. Horn
 * and pause are taps handled by HandButton. ShowPanel sets the game to play and resets the time
 * scale.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameViewPresenter : ViewBase<GameViewPresenter>
{
    public const string btnSteerLeft = "btnSteerLeft";
    public const string btnSteerRight = "btnSteerRight";
    public const string btnFull = "btnFull";

    public const string btnBrakeW = "btnBrakeW";
    public const string btnThrottleW = "btnThrottleW";

    public const string btnBrakeG = "btnBrakeG";
    public const string btnThrottleG = "btnThrottleG";

    public const string btnThrottleA = "btnThrottleA";
    public const string btnBrakeA = "btnBrakeA";

    public const string btnHorn = "btnHorn";
    public const string btnCamera = "btnCamera";

    Image imgFull;

    /// <summary>
    /// Every button in ButtonDict gets a listener, so any of them can reach HandPress.
    /// </summary>
    protected override void InitPanel()
    {
        base.InitPanel();
        foreach (Button btn in ButtonDict.Values)
        {
            EventTriggerListener t = btn.gameObject.AddComponent<EventTriggerListener>();
            t.onDown = OnDown;
            t.onUp = OnUp;
        }
        imgFull = ImgDict["imgFull"];
    }

    void HandPress(GameObject go, bool b)
    {
        switch (go.name)
        {
            case btnSteerLeft:
                InputSystem.inputSystem.left = b;
                break;
            case btnSteerRight:
                InputSystem.inputSystem.right = b;
                break;

            case btnFull:
                UseFull(b);
                break;


            case btnBrakeW:
                InputSystem.inputSystem.Brake(b);
                break;
            case btnThrottleW:
                InputSystem.inputSystem.Accel(b);
                break;



            case btnBrakeG:
                InputSystem.inputSystem.Brake(b);
                break;
            case btnThrottleG:
                InputSystem.inputSystem.Accel(b);
                break;

            case btnThrottleA:
                InputSystem.inputSystem.Accel(b);
                break;
            case btnBrakeA:
                InputSystem.inputSystem.Brake(b);
                break;
            case btnCamera:
                // The camera is switched only on press, so releasing does not switch it back.
                if (b)
                    GameMgr.Instance.SetCameraParent();
                break;
        }
    }

    void OnUp(GameObject go)
    {
        HandPress(go, false);
    }

    void OnDown(GameObject go)
    {
        HandPress(go, true);
    }
    /// <summary>
    /// The input is treated as 0 to 10 units, so 7 gives a fill of 0.7.
    /// </summary>
    public void UpdateImgFull(float f)
    {
        imgFull.fillAmount = f * 0.1f;
    }

    protected override void HandButton(GameObject btn)
    {
        SoundManager.Instance.PlayAudio("click");
        switch (btn.name)
        {
            case btnHorn:
                GameMgr.Instance.CarHorn();
                break;
            case "btnPause":
                ViewObject.SetActive(false);
                ViewBase<PauseViewPresenter>.Instance.ShowPanel();
                break;

        }
    }

    /// <summary>
    /// Stores the boost flag on GameMgr and forwards it to CarFull.
    /// </summary>
    void UseFull(bool flag)
    {
        GameMgr.Instance.useFull = flag;
        GameMgr.Instance.CarFull(flag);
    }

    /// <summary>
    /// Resets timeScale to 1, which undoes a pause that set it to 0.
    /// </summary>
    public void ShowPanel()
    {
        ViewObject.SetActive(true);
        GameMgr.Instance.GameState = GameState.PLAY;
        Time.timeScale = 1;
    }
}
