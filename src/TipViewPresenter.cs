/*
 * Shows a short text message in the tip panel. Deactivating the panel before setting the text and
 * reactivating it puts the panel through a fresh activation, even when it is already visible.
 */
using UnityEngine;

public class TipViewPresenter : ViewBase<TipViewPresenter>
{
    #region Const

    public const string txtMessage = "txtMessage";
    #endregion Const
    public void UpdateTipMessage(string message)
    {
        ViewObject.SetActive(false);
        UpdateTipMess(message);
        ViewObject.SetActive(true);
    }

    public void UpdateTipMess(string message)
    {
        TextDict[txtMessage].text = message;
    }
}
