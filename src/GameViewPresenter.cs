/*
 * Translates in-race buttons into input and game-manager calls. Steering, brake and throttle write
 * their bool states into InputSystem.inputSystem. Full events set GameMgr.useFull and call
 * CarFull. Pause swaps this panel for the pause panel. ShowPanel returns the game to the play
 * state at normal time scale.
 */
using UnityEngine;
using UnityEngine.UI;
using DoozyUI;

public class GameViewPresenter : ViewPresenterMono<GameViewPresenter, GameView>
{
    /// <summary>
    /// Each bool payload is passed through unchanged, so a state set to true stays set until an
    /// event brings false.
    /// </summary>
    protected override void Execute(ViewEvent ve, object o)
    {
        switch(ve)
        {
            case ViewEvent.Left:
                UseLeftController((bool)o);
                break;
            case ViewEvent.Right:
                UseRightController((bool)o);
                break;
            case ViewEvent.Brake:
                SetBrakeState((bool)o);
                break;
            case ViewEvent.Throttle:
                SetThrottle((bool)o);
                break;
            case ViewEvent.Pause:
                HidePanel();
                ViewPresenterMono<PauseViewPresenter, PauseView>.Instance.ShowPanel();
                SoundManager.Instance.PlayAudio("click");
                break;
            case ViewEvent.Full:
                UseFull((bool)o);
                break;
            case ViewEvent.Horn:
                SoundManager.Instance.PlayAudio("Car_Horn2");
                break;
            case ViewEvent.CameraChange:
                // The camera switches only on a true payload, but the click plays either way.
                if ((bool)o)
                {
                    GameMgr.Instance.SetCameraParent();
                }  
                SoundManager.Instance.PlayAudio("click");
                break;
        }
    }

    void UseFull(bool flag)
    {
        GameMgr.Instance.useFull = flag;
        GameMgr.Instance.CarFull(flag);
    }

    void UseRightController(bool flag)
    {
        InputSystem.inputSystem.right = flag;
    }

    void UseLeftController(bool flag)
    {
        InputSystem.inputSystem.left = flag;
    }

    public void SetBrakeState(bool flag)
    {
        InputSystem.inputSystem.Brake(flag);
    }

    public void SetThrottle(bool flag)
    {
        InputSystem.inputSystem.Accel(flag);
    }

    public override void ShowPanel()
    {
        base.ShowPanel();
        GameMgr.Instance.GameState = GameState.PLAY;
        // Resets Time.timeScale to 1, whatever it was before, so time-scaled updates run at normal
        // speed while this panel is up.
        Time.timeScale = 1;
    }

    public void UpdateFull(float f)
    {
        ViewComponent.UpdateImgFull(f);
    }
}
