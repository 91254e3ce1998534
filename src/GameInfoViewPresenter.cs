/*
 * Draws the driving HUD: gameplay code pushes speed, gear, distance, time and score into named
 * text and image elements. Start caches the speed text and bar, and the other updates look up the
 * dictionaries on each call.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameInfoViewPresenter : ViewBase<GameInfoViewPresenter>
{

    /// <summary>
    /// Cached in Start, so calling UpdateCurrentSpeed before Start runs would hit null fields.
    /// </summary>
    Text txtCurrentSpeed;
    Image imgSpeed;

    // Use this for initialization
    void Start()
    {
        txtCurrentSpeed = TextDict["txtCurrentSpeed"];
        imgSpeed = ImgDict["imgSpeed"];
    }

    public void ShowOrHideHighSpeed(bool b)
    {
        if (b)
        {
            if (!ImgDict["imgHighSpeed"].gameObject.activeSelf)
                ImgDict["imgHighSpeed"].gameObject.SetActive(true);
        }
        else
        {
            if (ImgDict["imgHighSpeed"].gameObject.activeSelf)
                ImgDict["imgHighSpeed"].gameObject.SetActive(false);
        }
    }
    public void UpdateHighSpeed(float f)
    {
        TextDict["txtHighSpeed"].text = System.Math.Round(f, 1).ToString();
    }
    public void UpdateScore(int score)
    {
        TextDict["txtScore"].text = score.ToString();
        // Deactivating and then reactivating retriggers the element's enable callbacks, so any
        // effect tied to enabling replays on each score update.
        TextDict["txtPassScore"].gameObject.SetActive(false);
        TextDict["txtPassScore"].gameObject.SetActive(true);
    }
    public void UpdateCurrentSpeed(float speed)
    {
        txtCurrentSpeed.text = ((int)(speed)).ToString();
        // The bar treats 348 as full, so a speed of 174 fills it halfway.
        imgSpeed.fillAmount = speed / 348.0f;
    }
    public void UpdateGear(int gear)
    {
        // The gear arrives zero-based and is displayed one-based, so 0 shows as "1".
        TextDict["txtCurrentGear"].text = (gear + 1).ToString();
    }
    public void UpdateDistance(float f)
    {
        TextDict["txtDis"].text = System.Math.Round(f, 2).ToString();
    }
    public void UpdateTime(int t)
    {
        TextDict["txtTime"].text = t.ToString();
    }
    public void ShowTimeOrDisantce(bool b)
    {
        ImgDict["imgTime"].gameObject.SetActive(b);
    }

    public void SetImgColorBgColor(Color c)
    {
        ImgDict["imgTimeBg"].color = c;
    }
}
