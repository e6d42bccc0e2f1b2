/*
 * Handles the end-of-race screen. It passes the run's results to the view, shows the panel after a
 * short delay, and serves the restart, free-coin, leaderboard, achievement, store, rate and share
 * buttons. Leaderboard and achievement calls send Score, the stored best for the current map's
 * mode.
 */
using UnityEngine;
using System;
using Object = UnityEngine.Object;
using UnityEngine.UI;
using DoozyUI;

public class OverViewPresenter : ViewPresenterMono<OverViewPresenter, OverView>
{
    protected override void Execute(ViewEvent ve, object o)
    {
        switch (ve)
        {
            case ViewEvent.Restart:
                // The loading overlay appears before the restart begins, and the interstitial ad
                // is requested after it.
                ViewComponent.load.gameObject.SetActive(true);
                GameMgr.Instance.ReStartGame();
                Ads.ads.showAdMobInterstitialOnly();
                break;
            case ViewEvent.FreeCoins:
                WatchVideo();
                break;
            case ViewEvent.Rank:
                GameManager.ShowLeaderboardsRequested(Score(), 1);
                break;
            case ViewEvent.Achievement:
                GameManager.ShowAchievementsRequested(Score());
                break;
            case ViewEvent.Game1:
                GameManager.OpenDownload("com.example.moregame");
                break;
            case ViewEvent.Rate:
                GameManager.RateGame();
                break;
            case ViewEvent.Share:
                GameManager.ShareOther();
                break;
        }
    }

    /// <summary>
    /// Instead of the base show, the view's own ShowPanel runs 0.2 s later through Invoke on ShowP.
    /// </summary>
    public override void ShowPanel()
    {
        Invoke("ShowP", 0.2f);
    }

    void ShowP()
    {
        ViewComponent.ShowPanel();
    }

    public void WatchVideo()
    {
        GameManager.GetFreeCoint();
    }

    public void UpdateOverInfo(int score, int coins, int hightScore, float dis, float miss, float highspeed)
    {
        ViewComponent.UpdateOverInfo(score, coins, hightScore, dis, miss, highspeed);
    }

    public void Show()
    {
        ViewComponent.Show2();
    }

    /// <summary>
    /// Picks the stored best for the current map's mode: One uses Score0, Two uses Score1 and Timer
    /// uses Score2. Any other mode, such as No, returns -1.
    /// </summary>
    public int Score()
    {
        int bestScore = -1;
        switch (MapManager.Instance.currentMap.type)
        {
            case Map.Type.One:
                bestScore = PlayerManager.Instance.player.Score0;
                break;
            case Map.Type.Two:
                bestScore = PlayerManager.Instance.player.Score1;
                break;
            case Map.Type.Timer:
                bestScore = PlayerManager.Instance.player.Score2;
                break;
            default:
                break;
        }
        return bestScore;
    }
}
