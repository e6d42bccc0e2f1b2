/*
 * Shows a message by hiding the tip panel, setting its text, then reshowing it.
 */
using UnityEngine;

public class TipViewPresenter : ViewPresenterMono<TipViewPresenter, TipView>
{
    public void UpdateTipMessage(string message)
    {
        HidePanel();
        ViewComponent.UpdateTipMess(message);
        ShowPanel();
    }
}
