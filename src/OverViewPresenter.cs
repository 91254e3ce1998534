/*
 * Shows the end-of-run panel. After a crash it opens, waits one second of game time, then shows
 * the crashed image and freezes time. A timeout opens the over image at once. UpdateOverInfo fills
 * in the run statistics. Score() picks the saved best score for the current map's mode, and the
 * leaderboard and achievement buttons use it; the pause panel calls it too.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;

public class OverViewPresenter : ViewBase<OverViewPresenter>
{
    /// <summary>
    /// 操作按钮的方法
    /// </summary>
    /// <param name="btn"></param>
    protected override void HandButton(GameObject btn)
    {
        switch (btn.name)
        {
            case "btnCancel":
                // Cancel closes the crash image and shows the over summary.
                btnCancelActive();
                break;
            case "btnFree":
                GameManager.GetFreeCoint();
                break;
            case "btnRank":
                GameManager.ShowLeaderboardsRequested(Score(),1);
                break;
            case "btnMenu":
                // Loads scene build index 0.
                SceneManager.LoadScene(0);
                break;
            case "btnRestart":
                GameMgr.Instance.StartGame();
                break;
            case "btnLevel":
                GameManager.ShowAchievementsRequested(Score());
                break;
            case "btnGame1":
                GameManager.OpenDownload("com.drift.racing.car.vas");
                break;
            case "btnGame2":
                GameManager.OpenDownload("com.extreme.off.road.racing.vas");
                break;
            case "btnRate":
                GameManager.RateGame();
                break;
            case "btnShare":
                GameManager.ShareOther();
                break;
        }
    }

    public void HidePanel()
    {
        ViewObject.SetActive(false);
    }
    public void btnCancelActive()
    {
        ImgDict["imgCrashed"].gameObject.SetActive(false);
        ImgDict["imgOver"].gameObject.SetActive(true);
    }
    /// <summary>
    /// Invoke runs on scaled time, so the run keeps moving for one second before ShowImgCrashed
    /// sets the time scale to 0.
    /// </summary>
    public void ShowPanel()
    {
        ViewObject.SetActive(true);
        Invoke("ShowImgCrashed", 1);
    }
    void ShowImgCrashed()
    {
        ImgDict["imgCrashed"].gameObject.SetActive(true);
        Time.timeScale = 0;
    }

    /// <summary>
    /// Freezes time right away, with no crash delay.
    /// </summary>
    public void ShowTimeOver()
    {
        ViewObject.gameObject.SetActive(true);
        ImgDict["imgBroken"].gameObject.SetActive(false);
        ImgDict["imgOver"].gameObject.SetActive(true);
        Time.timeScale = 0;
    }

    public void UpdateOverInfo(int score, int coins, int hightScore, float dis, float miss, float highSpeed)
    {
        TextDict["txtScore"].text = score + "";
        TextDict["txtCoins"].text = coins + "";
        TextDict["txtHightScore"].text = hightScore + "";
        // Distance and top speed are rounded to one decimal, so 12.36 shows "12.4". Miss is shown
        // unrounded.
        TextDict["txtDistance"].text = Math.Round(dis, 1).ToString();
        TextDict["txtMiss"].text = miss.ToString();
        TextDict["txtHighSpeed"].text = Math.Round(highSpeed, 1).ToString();
    }
    /// <summary>
    /// Returns Score0, Score1 or Score2 for modes One, Two and Timer. Any other mode, such as No,
    /// returns -1.
    /// </summary>
    public int Score()
    {
        int  score = -1;
        switch (MapManager.Instance.currentMap.type)
        {
            case Map.Type.One:
                score = PlayerManager.Instance.player.Score0;
                break;
            case Map.Type.Two:
                score = PlayerManager.Instance.player.Score1;
                break;
            case Map.Type.Timer:
                score = PlayerManager.Instance.player.Score2;
                break;
            default:
                break;
        }
        return score;
    }
}
