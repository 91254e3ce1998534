/*
 * Shows a promotion popup with a randomly chosen icon, image and name, at most three times per
 * component instance. Its game button opens a download page chosen by that random index.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopularizeViewPresenter : ViewBase<PopularizeViewPresenter>
{

    public Image TGIcon;
    public Image TGXc;

    /// <summary>
    /// Counts calls to ShowPanel. It goes up even on calls that do not show the panel.
    /// </summary>
    private int tgcount;

    public int index;

    public Sprite[] icons; 

    public Sprite[] xcs;

    public string[] tgNane;

    protected override void HandButton(GameObject btn)
    {
        SoundManager.Instance.PlayAudio("click");
        switch (btn.name)
        {
            case "btnClose"://关闭面板
                HidePanel();
                break;
            case "btnGame3":
                OpenDownLoad(index);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Calls 1 to 3 show the popup. From the fourth call on, it returns before choosing an entry.
    /// </summary>
    public void ShowPanel()
    {
        tgcount++;
        if (tgcount > 3)
        {
            return;
        }
           // The index is drawn from 0 to icons.Length - 1, so xcs and tgNane need at least that
           // many entries.
           index = Random.Range(0, icons.Length);
        TGIcon.sprite = icons[index];
        TGXc.sprite = xcs[index];
        TextDict["txtTgName"].text = tgNane[index];
        ViewObject.SetActive(true);
    }

    void OpenDownLoad(int index)
    {
        // Indexes outside 0 to 2 open nothing.
        switch (index)
        {
            case 0:
                GameManager.OpenDownload("com.drift.racing.car.vas");
                break;
            case 1:
                GameManager.OpenDownload("com.extreme.off.road.racing.vas");
                break;
                case 2:
                GameManager.OpenDownload("com.drift.racing.car.vas");
                break;
            default:
                break;
        }
    }

    public void HidePanel()
    {
        ViewObject.SetActive(false);
    }
}
