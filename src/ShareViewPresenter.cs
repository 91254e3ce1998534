/*
 * Shows the share and exit dialog in two modes. ShowPanel shows the Yes/No buttons with the QUIT
 * title. ShowPanelAndMore shows the panel without Yes/No and with the MORE title, offering only
 * the download buttons. Yes quits the application. No and Close hide the panel.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ShareViewPresenter : ViewBase<ShareViewPresenter> {
    #region Const
    public const string btnLeft = "btnLeft";
    public const string btnRight = "btnRight";
    public const string btnClose = "btnClose";
    public const string btnYes = "btnYes";
    public const string btnNo = "btnNo";
    public const string txtTitle = "txtTitle";

    public const string QUIT = "QUIT";
    public const string MORE = "MORE";
    #endregion

    /// <summary>
    /// The order matters: ShowPanel always turns Yes/No on, so HideYesNo must run after it to leave
    /// the MORE layout.
    /// </summary>
    public void ShowPanelAndMore()
    {
        ShowPanel();
        HideYesNo();
    }
    public void ShowPanel()
    {
        ViewObject.SetActive(true);
        ShowYesNo();
    }

    protected override void HandButton(GameObject btn)
    {
        SoundManager.Instance.PlayAudio("click");
        switch (btn.name)
        {
            case btnLeft:
                GameManager.OpenDownload("com.drift.racing.car.vas");
                break;
            case btnRight:
          
                    GameManager.OpenDownload("com.extreme.off.road.racing.vas");
              
                break;
            case btnClose:
                HidePanel();
                break;
            case btnYes:
                // Application.Quit has no effect in the Unity editor.
                Application.Quit();
                break;
            case btnNo:
                HidePanel();
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// 显示Yes和No按钮
    /// </summary>
    public void ShowYesNo()
    {
        ButtonDict[btnYes].gameObject.SetActive(true);
        ButtonDict[btnNo].gameObject.SetActive(true);
        TextDict[txtTitle].text = QUIT;
    }
    /// <summary>
    /// 隐藏Yes和No
    /// </summary>
    public void HideYesNo()
    {
        ButtonDict[btnYes].gameObject.SetActive(false);
        ButtonDict[btnNo].gameObject.SetActive(false);
        TextDict[txtTitle].text = MORE;
    }
    public void HidePanel()
    {
        ViewObject.SetActive(false);
    }
}
