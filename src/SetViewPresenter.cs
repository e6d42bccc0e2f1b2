/// <summary>
/// ShowSeting opens the settings panel and sets its sound icon from SetManager.SoundMute. Execute
/// flips that flag on Sound, hides the panel on Back, then plays the click for any event; since the
/// flag flips first, muting is silent and unmuting clicks.
/// </summary>
public class SetViewPresenter : ViewPresenterMono<SetViewPresenter, SetView>
{
    /// <summary>
    /// Opens the settings panel with the current sound state.
    /// </summary>
    public void ShowSeting()
    {
        ShowPanel();
        ViewComponent.UpdateSound(SetManager.Instance.SoundMute);
    }

    protected override void Execute(ViewEvent ve, object o)
    {
        switch (ve)
        {
            case ViewEvent.Sound:
                SetManager.Instance.SoundMute = !SetManager.Instance.SoundMute;
                ViewComponent.UpdateSound(SetManager.Instance.SoundMute);
                break;
            case ViewEvent.Back:
                HidePanel();
                break;
        }
        SoundManager.Instance.PlayAudio("click");
    }
}
