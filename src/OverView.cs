/*
 * Shows the game-over panel. Opening it hides imgCrashed, then one second later shows it and
 * freezes the game with timeScale 0; Show2 instead opens the panel straight onto imgOver. Button
 * clicks become events for restart, rank, achievement, rate, share, game and free rewards. The
 * exceptions are btnMenu, which loads scene 0 itself, and btnCancel, which swaps the crashed image
 * for the over image. UpdateOverInfo writes the final run figures into the texts.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class OverView : ViewMono {

    public GameObject load;
    protected override void Awake()
    {
        base.Awake();
        this.gameObject.AddComponent<OverViewPresenter>();
    }
    protected override bool HandButton(GameObject btn)
    {
        if (base.HandButton(btn))
        {
            return true;
        }

        switch (btn.name)
        {
            case "btnCancel":
                btnCancelActive();
                break;
            case "btnFree":
                // Each free button sets its own Free kind on GameMgr before the shared FreeCoins
                // event.
                GameMgr.Instance.freeType = Free.FreeLife;                
                OnSendMessage(ViewEvent.FreeCoins);
                break;
            case "btnGetFreeCoins":
                GameMgr.Instance.freeType = Free.FreeMap;
                OnSendMessage(ViewEvent.FreeCoins);
                break;
            case "btnRank":
                OnSendMessage(ViewEvent.Rank);
                break;
            case "btnMenu":
                SceneManager.LoadScene(0);
                break;
            case "btnRestart":
                OnSendMessage(ViewEvent.Restart);
                break;
            case "btnLevel":
                OnSendMessage(ViewEvent.Achievement);
                break;
            case "btnTG":
                OnSendMessage(ViewEvent.Game1);
                break;
            case "btnRate":
                OnSendMessage(ViewEvent.Rate);
                break;
            case "btnShare":
                OnSendMessage(ViewEvent.Share);
                break;
        }
        return true;
    }

    public void btnCancelActive()
    {
        ImgDict["imgCrashed"].gameObject.SetActive(false);
        ImgDict["imgOver"].gameObject.SetActive(true);
    }
    public override void ShowPanel()
    {
        base.ShowPanel();
        ImgDict["imgCrashed"].gameObject.SetActive(false);
        // Invoke waits in scaled time, so this one-second delay elapses only while timeScale is
        // above 0.
        Invoke("Show",1);
    }
    
    void Show()
    {
        ImgDict["imgCrashed"].gameObject.SetActive(true);
        Time.timeScale = 0;
    }
    /// <summary>
    /// 显示没有坏的状态的gameover
    /// </summary>
    public void Show2()
    {
        // Activates ViewObject directly instead of through ShowPanel, so the delayed crashed image
        // is not scheduled.
        ViewObject.gameObject.SetActive(true);
        ImgDict["imgBroken"].gameObject.SetActive(false);
        ImgDict["imgOver"].gameObject.SetActive(true);
        Time.timeScale = 0;
    }
    public void UpdateOverInfo(int score, int coins,int hightScore,float dis,float miss,float highSpeed)
    {
        TextDict["txtScore"].text = score + string.Empty;
        TextDict["txtCoins"].text = coins + string.Empty;
        TextDict["txtHightScore"].text = hightScore + string.Empty;
        // Math.Round widens the float to double and rounds to one decimal, so 123.46 shows as
        // 123.5; miss is shown unrounded.
        TextDict["txtDistance"].text =Math.Round(dis,1).ToString();
        TextDict["txtMiss"].text = miss.ToString();
        TextDict["txtHighSpeed"].text = Math.Round(highSpeed, 1) .ToString();
    }
   
}
