/*
 * Drives the pause panel. ShowPanel calls GameManager.GamePause, applies the stored controller,
 * and syncs the sound, mirror and dropdown widgets to the saved settings, then freezes time after
 * a short delay. Execute dispatches view events, reading the payload as an int for scene, camera
 * and control choices, and writes changed settings to SetManager.Instance before refreshing the
 * view.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class PauseViewPresenter : ViewPresenterMono<PauseViewPresenter, PauseView>
{
    protected override void Execute(ViewEvent ve, object o)
    {
        switch (ve)
        {
            case ViewEvent.LoadScene:
                // The payload must be a boxed int, or the cast throws. Id 0 exits to the menu and
                // loads build scene 0; any other id reloads the current scene.
                int id = (int)o;
                if (id == 0)
                {
                    GameManager.ExitMenu();
                    SceneManager.LoadScene(0);
                }
                else
                {
                    // Show set timeScale to 0, and WaitForSeconds in Load counts scaled time, so
                    // without this reset the reload would never start.
                    Time.timeScale = 1;
                    Ads.ads.showAdMobInterstitialOnly();
                    StartCoroutine(Load());
                }
                break;
            case ViewEvent.Resume:
                ResumeGame();
                break;
            case ViewEvent.Sound:
                SetManager.Instance.SoundMute = !SetManager.Instance.SoundMute;
                ViewComponent.UpdateSound(SetManager.Instance.SoundMute);
                break;
            case ViewEvent.Mirrors:
                SetManager.Instance.UseMirrors = !SetManager.Instance.UseMirrors;
                ViewComponent.UpdateMirrors(SetManager.Instance.UseMirrors);
                // UseMirrors has already been flipped above, so the new value is both shown and
                // saved.
                SetManager.Instance.SetUseMirrors(SetManager.Instance.UseMirrors);
                break;
            case ViewEvent.CameraChange:
                int index = (int)o;
                // The index is stored before it is applied, so a value outside 0–3 is kept even
                // though SetDefCamera moves no camera for it.
                SetManager.Instance.CameraType = index;
                SetDefCamera(index);
                break;
            case ViewEvent.ControlChange:
                SetManager.Instance.ControlType = (int)o;
                SetDefController();
                break;
            case ViewEvent.Game1:
                GameManager.OpenDownload("com.moto.traffic.speed.mts");
                break;
            case ViewEvent.Rank:
                GameManager.ShowLeaderboardsRequested(OverViewPresenter.Instance.Score(), 1);
                break;
            case ViewEvent.Level:
                GameManager.ShowAchievementsRequested(OverViewPresenter.Instance.Score());
                break;
            case ViewEvent.FreeCoins:
                GameManager.GetFreeCoint();
                break;
        }
        // Plays for every event, including ones no case matches.
        SoundManager.Instance.PlayAudio("click");
    }

    /// <summary>
    /// Hides the pause panel, shows the game panel, then restores normal time.
    /// </summary>
    private void ResumeGame()
    {
        HidePanel();
        GameViewPresenter.Instance.ShowPanel();
        Time.timeScale = 1.0f;
    }

    /// <summary>
    /// Only 0 to 3 reach SetCameraParent. For example, 4 leaves the camera where it is but still
    /// records 4 as currentCameraParentIndex.
    /// </summary>
    public void SetDefCamera(int ty)
    {
        switch (ty)
        {
            case 0:
                GameMgr.Instance.SetCameraParent(0);
                break;
            case 1:
                GameMgr.Instance.SetCameraParent(1);
                break;
            case 2:
                GameMgr.Instance.SetCameraParent(2);
                break;
            case 3:
                GameMgr.Instance.SetCameraParent(3);
                break;
        }
        GameMgr.Instance.currentCameraParentIndex = ty;
    }

    /// <summary>
    /// Maps ControlType 0 to tilt, 1 to buttons and 2 to wheel; any other value leaves the controls
    /// unchanged.
    /// </summary>
    public void SetDefController()
    {
        switch (SetManager.Instance.ControlType)
        {
            case 0:
                SetTiltController();
                break;
            case 1:
                SetButtonController();
                break;
            case 2:
                SetWheelController();
                break;
        }
    }

    private void SetMirrorsAndSound()
    {
        ViewComponent.UpdateSound(SetManager.Instance.SoundMute);
        ViewComponent.UpdateMirrors(SetManager.Instance.UseMirrors);
    }

    private void SetController(int ty)
    {
        InputSystem.inputSystem.SwitchController(ty);
    }

    /// <summary>
    /// Each Set*Controller method sets the wheelControl flag and then switches InputSystem to the
    /// same index. Only the wheel (index 2) sets the flag to true.
    /// </summary>
    private void SetTiltController()
    {
        GameMgr.Instance.lineCarControl.wheelControl = false;
        SetController(0);
    }

    private void SetWheelController()
    {
        GameMgr.Instance.lineCarControl.wheelControl = true;
        SetController(2);
    }

    private void SetButtonController()
    {
        GameMgr.Instance.lineCarControl.wheelControl = false;
        SetController(1);
    }

    /// <summary>
    /// The controller and widgets are synced right away, but the panel itself only appears, and
    /// time only stops, after Show's 0.2 s delay.
    /// </summary>
    public override void ShowPanel()
    {
        GameManager.GamePause();
        StartCoroutine(Show());
        SetDefController();
        SetMirrorsAndSound();
        ViewComponent.dropCamera.value = GameMgr.Instance.currentCameraParentIndex;
        ViewComponent.dropControl.value = SetManager.Instance.ControlType;
    }

    IEnumerator Show()
    {
        // The pause state and timeScale 0 are set only after this wait, once the panel is visible.
        yield return new WaitForSeconds(0.2f);
        ViewComponent.ShowPanel();
        GameMgr.Instance.GameState = GameState.PAUSE;
        Time.timeScale = 0;
    }

    /// <summary>
    /// Waits 0.2 s, shows the loading indicator for 1 s, then reloads the active scene by name.
    /// </summary>
    IEnumerator Load()
    {
        yield return new WaitForSeconds(0.2f);
        ViewComponent.load.gameObject.SetActive(true);
        yield return new WaitForSeconds(1.0f);
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }
}
