/*
 * Settings panel view: Awake adds a SetViewPresenter beside it, and any button the base HandButton
 * leaves unclaimed is consumed here, with btnSound sending ViewEvent.Sound, btnClose sending
 * ViewEvent.Back and other names doing nothing.
 */
using UnityEngine;

public class SetView : ViewMono
{
    protected override void Awake()
    {
        base.Awake();
        this.gameObject.AddComponent<SetViewPresenter>();
    }

    protected override bool HandButton(GameObject btn)
    {
        if (base.HandButton(btn))
        {
            return true;
        }
        switch (btn.name)
        {
            case "btnSound":
                OnSendMessage(ViewEvent.Sound);
                break;
            case "btnClose":
                OnSendMessage(ViewEvent.Back);
                break;
        }
        return true;
    }

    /// <summary>
    /// imgSound shows while sound is on.
    /// </summary>
    public void UpdateSound(bool mute)
    {
        ImgDict["imgSound"].gameObject.SetActive(!mute);
    }
}
