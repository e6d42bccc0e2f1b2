/*
 * Runs the main menu. It caches the home positions of the exit, more and play buttons, slides them
 * in with staggered animations each time the panel opens, and turns button clicks into Shop,
 * MoreGame, Exit and Game1 events. Play first bounces its button and sends Next only after a
 * coroutine delay.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class MenuView : ViewMono
{
    public Transform CarsCarPoint;
    public Transform MenuCarPoint;

    private RectTransform btnExitRct;
    private Vector3 btnExitPos;
    private RectTransform btnMoreRct;
    private Vector3 btnMorePos;
    private RectTransform btnPlayRct;
    private Vector3 btnPlayPos;
    /// <summary>
    /// Start runs after the base Awake, so ButtonDict is already filled here; the cached positions
    /// are the layout positions the slide-in animations return to.
    /// </summary>
    void Start()
    {
        this.gameObject.AddComponent<MenuViewPresenter>();
        btnExitRct = ButtonDict["btnExit"].GetComponent<RectTransform>();
        btnMoreRct = ButtonDict["btnMore"].GetComponent<RectTransform>();
        btnPlayRct = ButtonDict["btnPlay"].GetComponent<RectTransform>();

        btnExitPos = btnExitRct.localPosition;
        btnMorePos = btnMoreRct.localPosition;
        btnPlayPos = btnPlayRct.localPosition;

    }
    public override void ShowPanel()
    {
        base.ShowPanel();
        // WaitForSeconds in the coroutines counts scaled time, so restoring timeScale to 1 keeps
        // Show and Play from stalling after a screen that set it to 0.
        Time.timeScale = 1;
        CarsCarPoint.transform.parent.gameObject.SetActive(false);
        StartCoroutine(Show());
    }
    public override void HidePanel()
    {
        base.HidePanel();
        CarsCarPoint.transform.parent.gameObject.SetActive(true);
    }
    protected override bool HandButton(GameObject btn)
    {
        switch (btn.name)
        {
            case "btnShop":
                OnSendMessage(ViewEvent.Shop);
                break;
            case "btnPlay":
                // Re-reads the position on each click; the button nudges up 20 over 0.1 s, then
                // drops to 200 below its start over 0.2 s.
                btnPlayPos = btnPlayRct.localPosition;
                UIAnimation.Instance.TransfromPosition(btnPlayRct, btnPlayPos, btnPlayPos + new Vector3(0, 20, 0), 0.1f);
                UIAnimation.Instance.TransfromPosition(btnPlayRct, btnPlayPos + new Vector3(0, 20, 0), btnPlayPos + new Vector3(0, -200, 0), 0.2f, 0.1f);
                StartCoroutine(Play());
                break;
            case "btnMore":
                OnSendMessage(ViewEvent.MoreGame);
                break;
            case "btnExit":
                OnSendMessage(ViewEvent.Exit);
                break;
            case "btnGame1":
                OnSendMessage(ViewEvent.Game1);
                break;
            
        }
        return true;
    }

    IEnumerator Play()
    {
        // 0.3 s equals the 0.1 + 0.2 s of the two button moves, so Next is sent once the drop has
        // run.
        yield return new WaitForSeconds(0.3f);
        OnSendMessage(ViewEvent.Next);
    }
    /// <summary>
    /// 动画
    /// </summary>
    /// <returns></returns>
    IEnumerator Show()
    {
        yield return new WaitForSeconds(0.2f);
        // Each button slides in from 200 units left; the added 0.1 and 0.2 values stagger exit,
        // more and play in that order.
        UIAnimation.Instance.TransfromPosition(btnExitRct, btnExitPos + new Vector3(-200, 0, 0), btnExitPos, 0.3f);
        UIAnimation.Instance.TransfromPosition(btnMoreRct, btnMorePos + new Vector3(-200, 0, 0), btnMorePos, 0.3f, 0.1f);
        UIAnimation.Instance.TransfromPosition(btnPlayRct, btnPlayPos + new Vector3(-200, 0, 0), btnPlayPos, 0.3f, 0.2f);
    }
}
