/*
 * Shows the pause menu and its settings page. Clicks become resume, scene load, toggle and other
 * events, and the two dropdowns send CameraChange and ControlChange events carrying the chosen
 * option index. The presenter is attached only after the dropdown listeners are wired.
 * UpdateMirrors and UpdateSound reflect state back onto their images.
 */
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.SceneManagement;

public class PauseView : ViewMono {
    public GameObject load;
    public Dropdown dropCamera;
    public Dropdown dropControl;
    protected override void Awake()
    {
        base.Awake();
        // Replacing each onValueChanged with a new event drops any listeners set in the Inspector,
        // so only DropCameraChange and DropControlChange respond.
        this.dropCamera.onValueChanged = new Dropdown.DropdownEvent();
        this.dropCamera.onValueChanged.AddListener(this.DropCameraChange);
        this.dropControl.onValueChanged = new Dropdown.DropdownEvent();
        this.dropControl.onValueChanged.AddListener(this.DropControlChange);
        this.gameObject.AddComponent<PauseViewPresenter>();
    }

    protected override bool HandButton(GameObject btn)
    {
        if (base.HandButton(btn))
        {
            return true;
        }
        switch (btn.name)
        {
            case "btnResume":
                OnSendMessage(ViewEvent.Resume);
                break;
            case "btnMenu":
                // The payload is a scene index: 0 for the menu and 1 for restart.
                OnSendMessage(ViewEvent.LoadScene, 0);
                break;
            case "btnRestart":
                OnSendMessage(ViewEvent.LoadScene, 1);
                break;
            case "btnShowSet":
                ShowSet();
                break;
            case "btnMirrors":
                OnSendMessage(ViewEvent.Mirrors);
                break;
            case "btnSound":
                OnSendMessage(ViewEvent.Sound);
                break;
            case "btnCloseSet":
                this.BtnCloseSet();
                break;            
            case "btnTG":
                OnSendMessage(ViewEvent.Game1);
                break;
            case "btnLevel":
                OnSendMessage(ViewEvent.Level);
                break;
            case "btnRank":
                OnSendMessage(ViewEvent.Rank);
                break;
            case "btnGetFreeCoins":
                GameMgr.Instance.freeType = Free.FreeMap;
                OnSendMessage(ViewEvent.FreeCoins);
                break;
        }
        return true;
    }

    public void DropControlChange(int i)
    {
        OnSendMessage(ViewEvent.ControlChange, i);
    }

    public void DropCameraChange(int i)
    {
        OnSendMessage(ViewEvent.CameraChange, i);
    }

    public void UpdateMirrors(bool b)
    {
        ImgDict["imgMirrors"].gameObject.SetActive(b);
    }
    public void UpdateSound(bool b)
    {
        // Inverted: imgSound is shown when b is false.
        ImgDict["imgSound"].gameObject.SetActive(!b);
    }

    public void ShowSet()
    {
        // ShowSet and BtnCloseSet swap the pause page and the settings page, keeping one of them
        // active.
        ImgDict["imgPause"].gameObject.SetActive(false);
        ImgDict["imgSet"].gameObject.SetActive(true);
    }
    public void BtnCloseSet()
    {
        ImgDict["imgPause"].gameObject.SetActive(true);
        ImgDict["imgSet"].gameObject.SetActive(false);
    }
}
