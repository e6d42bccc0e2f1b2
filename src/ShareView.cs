/*
 * Shows a dialog over the menu whose title and buttons switch between a QUIT mode, with yes and
 * no, and a MORE mode without them. ShowPanel always opens in QUIT mode. Yes quits the
 * application, no and close hide the panel, and left and right send Game1 or Game2.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShareView : ViewMono
{
    public const string btnLeft = "btnLeft";
    public const string btnRight = "btnRight";
    public const string btnClose = "btnClose";
    public const string btnYes = "btnYes";
    public const string btnNo = "btnNo";
    public const string txtTitle = "txtTitle";
    public const string QUIT = "QUIT";
    public const string MORE = "MORE";

    public GameObject MenuCarPoint;
    protected override void Awake()
    {
        base.Awake();
        this.gameObject.AddComponent<ShareViewPresenter>();
    }

    public override void ShowPanel()
    {
        base.ShowPanel();
        ShowYesNo();
    }
    protected override bool HandButton(GameObject btn)
    {
        if (base.HandButton(btn))
        {
            return true;
        }
        switch (btn.name)
        {
            case btnLeft:
                OnSendMessage(ViewEvent.Game1);
                break;
            case btnRight:
                OnSendMessage(ViewEvent.Game2);
                break;
            case btnClose:
                HidePanel();
                break;
            case btnYes:
                // Application.Quit has no effect in the editor.
                Application.Quit();
                break;
            case btnNo:
                HidePanel();
                break;
        }
        return true;
    }

    public void ShowYesNo()
    {
        SetButtonActive(btnYes, true);
        SetButtonActive(btnNo, true);
        TextDict[txtTitle].text = QUIT;
    }
    public void HideYesNo()
    {
        SetButtonActive(btnYes, false);
        SetButtonActive(btnNo, false);
        TextDict[txtTitle].text = MORE;
    }
    public override void HidePanel()
    {
        base.HidePanel();
        // Each hide, whether from close, no or a caller, reactivates MenuCarPoint.
        MenuCarPoint.SetActive(true);
    }
}
