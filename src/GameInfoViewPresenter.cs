/*
 * Passes in-race HUD updates (score, high-speed indicator, time-or-distance display and timer
 * background color) straight to the view. At Start it caches three of the view's elements, looked
 * up by key, into public fields.
 */
using UnityEngine;
using UnityEngine.UI;
using DoozyUI;

public class GameInfoViewPresenter : ViewPresenterMono<GameInfoViewPresenter, GameInfoView>
{
    
    public Text txtHighSpeed;
    public Text txtTime;
    public Image imgSpeed;
    void Start()
    {
        txtHighSpeed = ViewComponent.TextDict["txtHighSpeed"];
        imgSpeed = ViewComponent.ImgDict["imgSpeed"];
        txtTime = ViewComponent.TextDict["txtTime"];
    }
    public void ShowOrHideHighSpeed(bool b)
    {
        ViewComponent.ShowOrHideHighSpeed(b);
    }

    public void UpdateScore(int score)
    {
        ViewComponent.Score = score;
    }

    public void ShowTimeOrDisantce(bool b)
    {
        ViewComponent.ShowTimeOrDisantce(b);
    }
    public void SetImgColorBgColor(Color c)
    {
        ViewComponent.ImgTimeBgColor = c;
    }    
}
