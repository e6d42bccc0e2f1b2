/*
 * Turns the in-game driving buttons into hold-style input. Each button in ButtonDict gets a
 * listener whose press sends its event with true and whose release sends it with false, so a
 * receiver can track which controls are held. Several buttons share one event, so the W, G and A
 * throttle or brake buttons look the same to whoever listens. A plain click on btnPause goes
 * instead through the base class's click routing to HandButton. UpdateImgFull scales a number into
 * the fill of imgFull.
 */
using UnityEngine;
using UnityEngine.UI;  

public class GameView : ViewMono
{
    public const string btnSteerLeft="btnSteerLeft";
    public const string btnSteerRight="btnSteerRight";
    public const string btnFull = "btnFull";
    public const string btnBrakeW = "btnBrakeW";
    public const string btnThrottleW = "btnThrottleW";
    public const string btnBrakeG = "btnBrakeG";
    public const string btnThrottleG = "btnThrottleG";
    public const string btnThrottleA = "btnThrottleA";
    public const string btnBrakeA = "btnBrakeA";
    public const string btnHorn = "btnHorn";
    public const string btnCamera = "btnCamera";
    
    Image imgFull;
    protected override void Awake()
    {
        base.Awake();
        // base.Awake has already filled the dictionaries and run InitPanel, so imgFull is set by
        // the time the presenter is attached.
        this.gameObject.AddComponent<GameViewPresenter>();
    }
    protected override void InitPanel()
    {
        base.InitPanel();
        // Runs after InitButton, so every btn-named button gets down and up listeners, including
        // inactive ones and btnPause; buttons not named in SendButtonState fall to the default
        // case and send nothing.
        foreach (var item in ButtonDict.Values)
        {
            var eventTrig = item.gameObject.AddComponent<EventTriggerListener>();
            eventTrig.onDown = OnDown;
            eventTrig.onUp = OnUp;
        }
        // Throws KeyNotFoundException if the view has no image named imgFull.
        imgFull = ImgDict["imgFull"];
    }

    /// <summary>
    /// b is true on press and false on release; nothing is sent when OnSendMessage has no listener
    /// or the name matches no case.
    /// </summary>
    private void SendButtonState(GameObject go, bool b)
    {
        switch (go.name)
        {
            case GameView.btnSteerLeft:                
                    if (OnSendMessage != null)
                    OnSendMessage(
                        ViewEvent.Left, b);
                break;
            case GameView.btnSteerRight:
                    if (OnSendMessage != null)
                    OnSendMessage(
                        ViewEvent.Right, b);
                break;
            case GameView.btnFull:
                    if (OnSendMessage != null)
                    OnSendMessage(
                        ViewEvent.Full, b);
                break;
            // The W, G and A brake and throttle buttons all reduce to the same Brake or Throttle
            // event, so the receiver cannot tell which one was pressed.
            case GameView.btnBrakeW:
                    if (OnSendMessage != null)
                    OnSendMessage(
                        ViewEvent.Brake, b);
                break;
            case GameView.btnThrottleW:
                    if (OnSendMessage != null)
                    OnSendMessage(
                        ViewEvent.Throttle, b);
                break;
            case GameView.btnBrakeG:
                    if (OnSendMessage != null)
                    OnSendMessage(
                        ViewEvent.Brake, b);
                break;
            case GameView.btnThrottleG:
                    if (OnSendMessage != null)
                    OnSendMessage(
                        ViewEvent.Throttle, b);
                break;
            case GameView.btnThrottleA:
                    if (OnSendMessage != null)
                    OnSendMessage(
                        ViewEvent.Throttle, b);
                break;
            case GameView.btnBrakeA:
                    if (OnSendMessage != null)
                    OnSendMessage(
                        ViewEvent.Brake, b);
                break;
            case GameView.btnHorn:
                    if (OnSendMessage != null)                   
                    OnSendMessage(
                        ViewEvent.Horn, b);
                break;
            case GameView.btnCamera:
                 
                    if (OnSendMessage != null)                    
                    OnSendMessage(
                        ViewEvent.CameraChange, b);

                break;
            default:
                break;
        }
    }

    void OnUp(GameObject go)
    {
        SendButtonState(go, false);
    }

    void OnDown(GameObject go)
    {
        SendButtonState(go, true);
    }

    public void UpdateImgFull(float f)
    {
        // Scales by a tenth into Image.fillAmount, which Unity clamps to 0 to 1: f = 5 gives a
        // half fill, and f of 10 or more gives a full one.
        imgFull.fillAmount = f * 0.1f;
    }
    protected override bool HandButton(GameObject btn)
    {
        // The base returns true only when OnSendMessage has no listener, so the unguarded call
        // below runs only with a listener set; every path returns true.
        if (base.HandButton(btn))
        {
            return true;
        }
        switch (btn.name)
        {
            case "btnPause":
                OnSendMessage(ViewEvent.Pause);
                break;
        }
        return true;
    }
}
