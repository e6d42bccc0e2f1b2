/*
 * Shows the share panel and keeps MenuCarPoint hidden whenever the panel is open. Execute opens
 * one of two download pages for Game1 or Game2. Any other event throws ArgumentOutOfRangeException
 * before the click sound plays.
 */
using System;

public class ShareViewPresenter : ViewPresenterMono<ShareViewPresenter, ShareView>
{
    private ShareView shareView;

    protected override void InitPanel()
    {
        base.InitPanel();
        shareView = ViewComponent;
    }

    public void ShowPanelAndMore()
    {
        ShowPanel();
        // ShowPanel has already hidden MenuCarPoint; this variant also hides the yes/no controls.
        shareView.HideYesNo();
        ViewComponent.MenuCarPoint.SetActive(false);
    }

    public override void ShowPanel()
    {
        base.ShowPanel();
        ViewComponent.MenuCarPoint.SetActive(false);
    }

    protected override void Execute(ViewEvent ve, object o)
    {
        switch (ve)
        {
            case ViewEvent.Game1:
                GameManager.OpenDownload("com.moto.traffic.speed.mts");
                break;
            case ViewEvent.Game2:
                GameManager.OpenDownload("com.example.moregame");
                break;
            default:
                throw new ArgumentOutOfRangeException();
        }
        SoundManager.Instance.PlayAudio("click");
    }
}
