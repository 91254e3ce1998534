/*
 * Drives the main menu. On start it marks the game as being at HOME, sets the time scale back to
 * 1, and opens either the garage panel or this menu, depending on GameMgr.menuBack. Its buttons
 * open other panels (share, settings, garage), call GameManager for rating, sharing, ads,
 * downloads, leaderboards and achievements, and play a click sound after handling each button.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MenuViewPresenter : ViewBase<MenuViewPresenter>
{
    #region Const
    public const string btnMore = "btnMore";
    public const string btnPlay = "btnPlay";
    public const string btnExit = "btnExit";
    public const string btnRate = "btnRate";
    public const string btnShare = "btnShare";
    public const string btnRank = "btnRank";
    public const string btnLevel = "btnLevel";
    public const string btnSet = "btnSet";
    public const string btnGetFree = "btnGetFree";
    public const string btnGame1 = "btnGame1";
    public const string btnGame2 = "btnGame2";
    public const string txtTickets = "txtTickets";
    #endregion Const

    /// <summary>
    /// The time scale is set back to 1 because the pause and game-over panels leave it at 0 when
    /// returning here.
    /// </summary>
    void Start()
    {
        //此时的场景为菜单场景 
        GameMgr.Instance.GameState = GameState.HOME;
        ShowPanel();
        //游戏开始 
        Time.timeScale = 1;
    }

    /// <summary>
    /// When menuBack is false the garage panel opens instead of the menu. GameStart is called in
    /// both cases.
    /// </summary>
    public void ShowPanel()
    {
        //-------此时的场景过来的时候
        if (!GameMgr.Instance.menuBack)
        {
            ViewBase<CarsViewPresenter>.Instance.ShowPanel();
        }
        else
        {
            //从车库过来的时候
            ViewObject.SetActive(true);
        }
        GameManager.GameStart();
    }
    protected override void HandButton(GameObject btn)
    {
        switch (btn.name)
        {
            case btnMore:
                ViewBase<ShareViewPresenter>.Instance.ShowPanelAndMore();
                break;
            case btnPlay:
                // Play hides the menu and opens the garage panel.
                ViewBase<CarsViewPresenter>.Instance.ShowPanel();
                ViewObject.SetActive(false);
                break;
            case btnExit:
                // Exit calls ExitGame and also opens the share panel with its Yes/No quit prompt.
                GameManager.ExitGame();
                ViewBase<ShareViewPresenter>.Instance.ShowPanel();
                break;
            case btnRate:
                GameManager.RateGame();
                break;
            case btnShare:
                GameManager.ShareOther();
                break;
            case btnRank:
                // Reports the highest of the three mode scores. For example, scores 120, 300 and
                // 90 send 300.
                int rankScore = PlayerManager.Instance.player.Score0;
                if (PlayerManager.Instance.player.Score1 > rankScore)
                {
                    rankScore = PlayerManager.Instance.player.Score1;
                }
                if (PlayerManager.Instance.player.Score2 > rankScore)
                {
                    rankScore = PlayerManager.Instance.player.Score2;
                }
                GameManager.ShowLeaderboardsRequested(rankScore, 1);
                break;
            case btnLevel:
                // Same highest-score pick as btnRank, sent to achievements instead.
                int rankScore1 = PlayerManager.Instance.player.Score0;
                if (PlayerManager.Instance.player.Score1 > rankScore1)
                {
                    rankScore1 = PlayerManager.Instance.player.Score1;
                }
                if (PlayerManager.Instance.player.Score2 > rankScore1)
                {
                    rankScore1 = PlayerManager.Instance.player.Score2;
                }
                GameManager.ShowAchievementsRequested(rankScore1);
                break;
            case btnSet:
                ViewBase<SetViewPresenter>.Instance.ShowSeting();
                break;
            case btnGetFree:
                //观看广告
                GameManager.GetFreeCoint();
                break;
            case btnGame1:
                // Opens a download page for a fixed package identifier. The same two identifiers
                // appear in the other panels.
                GameManager.OpenDownload("com.drift.racing.car.vas");
                break;
            case btnGame2:
                GameManager.OpenDownload("com.extreme.off.road.racing.vas");
                break;
            default:
                break;
        }
        // The click plays after the action, including the case where the button matched nothing.
        SoundManager.Instance.PlayAudio("click");
    }
}
