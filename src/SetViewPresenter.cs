/*
 * Runs the settings window opened from the menu. It toggles sound and mirrors in SetManager and
 * updates their labels. The camera and control dropdowns only store the chosen index. Closing the
 * window returns to the garage panel. ShowSeting opens the window and syncs every control from
 * SetManager.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 设置界面
/// </summary>
public class SetViewPresenter : ViewBase<SetViewPresenter>
{
    #region Const
    public const string btnSound = "btnSound";
    public const string btnMirrors = "btnMirrors";
    public const string btnClose = "btnClose";

    public const string txtSound = "txtSound";
    public const string txtMirrors = "txtMirrors";

    public const string imgSet = "imgSet";

    public const string off = "off"; 
    public const string on = "on";  
    #endregion

    public Dropdown dropCamera;
    public Dropdown dropControl;
    public GameObject carContiner;

    /// <summary>
    /// New DropdownEvent objects replace any Inspector listeners, leaving only the two handlers
    /// below.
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


    protected override void HandButton(GameObject btn)
    {
        SoundManager.Instance.PlayAudio("click");
        switch (btn.name)
        {
            case btnSound:
                // Sound mute is toggled, the label is updated, and PlayBGM is called so the
                // background music follows the new state.
                SetManager.Instance.SoundMute = !SetManager.Instance.SoundMute;
                UpdateSound(SetManager.Instance.SoundMute ? "OFF":"ON");
                SoundManager.Instance.PlayBGM();
                break;
            case btnMirrors:
                SetManager.Instance.UseMirrors = !SetManager.Instance.UseMirrors;
                UpdateMirrors(SetManager.Instance.UseMirrors ? "ON" : "OFF");
                break;
            case btnClose:
                HidePanel();
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// 改变操控下拉
    /// </summary>
    /// <param name="i"></param>
    public void DropControlChange(int i)
    {
        // Only stores the value. It takes effect where ControlType is read later, such as the
        // pause panel's SetDefController.
        SetManager.Instance.ControlType = i;
    }

    /// <summary>
    /// 改变摄像机选择
    /// </summary>
    /// <param name="i"></param>
    public void DropCameraChange(int i)
    {
        SetManager.Instance.CameraType = i;
    }

    public void UpdateSound(string str)
    {
        TextDict[txtSound].text = str;
    }
    public void UpdateMirrors(string str)
    {
        TextDict[txtMirrors].text = str;
    }
    /// <summary>
    /// 显示窗口
    /// </summary>
    public void ShowSetWindow()
    {
        ViewObject.SetActive(true);
        ImgDict[imgSet].gameObject.SetActive(true);
    }
    /// <summary>
    /// 隐藏面板
    /// </summary>
    public void HidePanel()
    {
        ViewObject.SetActive(false);
        ViewBase<CarsViewPresenter>.Instance.ShowPanel();
    }

    public void ShowSeting()
    {
        ShowSetWindow();
        UpdateSound(SetManager.Instance.SoundMute ? "Off": "On");
        UpdateMirrors(SetManager.Instance.UseMirrors ? "On": "Off");
        // Setting Dropdown.value to a new index raises onValueChanged, which only writes the same
        // value back to SetManager.
        dropCamera.value = SetManager.Instance.CameraType;
        dropControl.value = SetManager.Instance.ControlType;
    }
}
