/*
 * Runs the map and game-mode selection panel, reached from the car garage panel. Map buttons pick
 * an unlocked entry of MapManager's mapList as the current map, or buy a locked one with coins.
 * Type buttons set that map's game mode. Play turns on a loading overlay and, after a short delay,
 * loads the scene named from the current map's Id. The panel moves between a scene page (imgScene)
 * and a mode page (imgType). The police flag on GameMgr is cleared when the panel opens and set
 * again from the chosen mode just before the scene loads.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MapViewPresenter : ViewBase<MapViewPresenter>
{
    #region Const
    public const string btnMap0 = "btnMap0";
    public const string btnMap1 = "btnMap1";
    public const string btnType0 = "btnType0";
    public const string btnType1 = "btnType1";
    public const string btnType2 = "btnType2";
    public const string btnType3 = "btnType3";

    public const string btnPlay = "btnPlay";
    public const string btnNext = "btnNext";
    public const string btnBack = "btnBack";
    public const string btnBack1 = "btnBack1";
    public const string btnLocked0 = "btnLocked0";
    public const string btnLocked1 = "btnLocked1";
    public const string btnGetFree = "btnGetFree";
    public const string btnGetFreeCoins = "btnGetFreeCoins";

    #endregion Const
    /// <summary>
    /// Car display object: hidden while this panel is open and shown again when it closes.
    /// </summary>
    public GameObject carContatiner;
    /// <summary>
    /// Loading overlay, turned on when Play is pressed.
    /// </summary>
    public GameObject Load;
    /// <summary>
    /// 按钮的超作方法
    /// </summary>
    /// <param name="btn"></param>
    protected override void HandButton(GameObject btn)
    {
        SoundManager.Instance.PlayAudio("click");
        switch (btn.name)
        {
            case btnMap0:
                SelectedMap(0);
                break;
            case btnMap1:
                SelectedMap(1);
                break;
            case btnType0:
                SelectedType(0);
                break;
            case btnType1:
                SelectedType(1);
                break;
            case btnType2:
                SelectedType(2);
                break;
            case btnType3:
                SelectedType(3);
               
                break;
            // The overlay is turned on first and the scene load is delayed by 0.2 s, which gives
            // the overlay time to appear before loading starts.
            case btnPlay:
                      GameManager.LoadGame();
                Load.SetActive(true);
                Invoke("LoadScene", 0.2f);

                break;
            case btnNext:
                // Next moves from the map page to the mode page and closes any promotion popup.
                ShowType();
                ViewBase<PopularizeViewPresenter>.Instance.HidePanel();
                break;
            case btnBack:
                HidePanel();
                ViewBase<CarsViewPresenter>.Instance.ShowPanel();
                break;
            case btnBack1:
                ImgDict["imgScene"].gameObject.SetActive(true);
                ImgDict["imgType"].gameObject.SetActive(false);
                break;
            case btnLocked0:
                UnLockedMap(0);
                break;
            case btnLocked1:
                UnLockedMap(1);
                break;
            case btnGetFree:
                GameManager.GetFreeCoint();
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// Buys map i. If GetCoins reports true for that map's Price, the map becomes current, is
    /// marked unlocked, and its lock button is hidden by reading the now-false Locked flag. For
    /// example, i = 1 toggles "btnLocked1". Otherwise a tip says there are not enough coins.
    /// </summary>
    private void UnLockedMap(int i)
    {
        if (PlayerManager.Instance.GetCoins(MapManager.Instance.mapList[i].Price))
        {
            MapManager.Instance.currentMap = MapManager.Instance.mapList[i];
            MapManager.Instance.currentMap.Locked = false;
            ButtonDict["btnLocked" + i].gameObject.SetActive(MapManager.Instance.mapList[i].Locked);
            UpdateCoins();
        }
        else
        {
            ViewBase<TipViewPresenter>.Instance.UpdateTipMessage("NOT Enough Coins");
        }
    }
    /// <summary>
    /// A locked map only shows a tip. An unlocked map becomes current, and the selection highlight
    /// moves onto its button.
    /// </summary>
    private void SelectedMap(int i)
    {
        if (MapManager.Instance.mapList[i].Locked)
        {
            ViewBase<TipViewPresenter>.Instance.UpdateTipMessage("UnLocked");
        }
        else
        {
            MapManager.Instance.currentMap = MapManager.Instance.mapList[i];
            ImgDict["imgMapbg"].rectTransform.position = ButtonDict["btnMap" + i].GetComponent<RectTransform>().position;
        }
    }
    /// <summary>
    /// Moves the mode highlight onto the pressed button and sets the current map's type: 0 One, 1
    /// Two, 2 Timer, 3 No. Other values only move the highlight.
    /// </summary>
    private void SelectedType(int i)
    {
        ImgDict["imgMapbg2"].rectTransform.position = ButtonDict["btnType" + i].GetComponent<RectTransform>().position;
        switch (i)
        {
            case 0:
                MapManager.Instance.currentMap.type = Map.Type.One;
                // Only mode 0 sets police here. LoadScene sets the flag again from the final type,
                // so switching away from mode 0 does not leave it on.
                GameMgr.Instance.police = true;
                break;
            case 1:
                MapManager.Instance.currentMap.type = Map.Type.Two;
                break;
            case 2:
                MapManager.Instance.currentMap.type = Map.Type.Timer;
                break;
            case 3:
                MapManager.Instance.currentMap.type = Map.Type.No;
                break;
            default:
                break;
        }
    }
    public void ShowPanel()
    {
        ViewObject.SetActive(true);
        carContatiner.SetActive(false);
        UpdateCoins();
        // Clears police on every opening, so a mode chosen earlier does not carry over.
        GameMgr.Instance.police = false;
    }
    public void HidePanel()
    {
        ViewObject.SetActive(false);
        carContatiner.SetActive(true);
        ViewBase<PopularizeViewPresenter>.Instance.HidePanel();
    }
    /// <summary>
    /// Refreshes the coin count and each map's lock button and price text, then shows the map page.
    /// There must be a "btnLocked"+i button and a "txtMapPrice"+i text for every index in mapList,
    /// or the dictionary lookup fails.
    /// </summary>
    public void ShowScene()
    {
        UpdateCoins();
        for (int i = 0; i < MapManager.Instance.mapList.Count; i++)
        {
            ButtonDict["btnLocked" + i].gameObject.SetActive(MapManager.Instance.mapList[i].Locked);
            TextDict["txtMapPrice" + i].text = MapManager.Instance.mapList[i].Price.ToString();
        }
        ImgDict["imgScene"].gameObject.SetActive(true);
        ImgDict["imgType"].gameObject.SetActive(false);
    }
    public void ShowType()
    {
        // Score0 to Score2 fill "txtTypeScore0" to "txtTypeScore2". Mode 3 has no score shown.
        UpdateTextScore(0, PlayerManager.Instance.player.Score0);
        UpdateTextScore(1, PlayerManager.Instance.player.Score1);
        UpdateTextScore(2, PlayerManager.Instance.player.Score2);
        ImgDict["imgType"].gameObject.SetActive(true);
        ImgDict["imgScene"].gameObject.SetActive(false);
    }
    public void UpdateCoins()
    {
        TextDict["txtPlayerCoin"].text = PlayerManager.Instance.player.Coins.ToString();
    }
    public void UpdateTextScore(int id, int score)
    {
        TextDict["txtTypeScore" + id].text = score.ToString();
    }
    /// <summary>
    /// Called through Invoke from Play. Police is true only for type One. The scene name is "Play"
    /// plus the map Id, so Id 1 loads "Play1".
    /// </summary>
    void LoadScene()
    {
        if (MapManager.Instance.currentMap.type == Map.Type.One)
        {
            GameMgr.Instance.police = true;
        }
        else
        {
            GameMgr.Instance.police = false;
        }
        SceneManager.LoadScene("Play" + MapManager.Instance.currentMap.Id);
    }
}
