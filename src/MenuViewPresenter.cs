/*
 * Runs the main menu. While GameMgr.menuBack is false, ShowPanel forwards to car selection.
 * Otherwise it shows the menu with a copy of the current car's model at MenuCarPoint. HidePanel
 * destroys that copy, so each menu show creates a fresh one. The buttons lead to car selection,
 * shop, settings, share and store pages, and the leaderboard and achievements receive the best of
 * the three mode scores.
 */
using UnityEngine;
using System;
using Object = UnityEngine.Object;
using UnityEngine.UI;
using DoozyUI;

public class MenuViewPresenter : ViewPresenterMono<MenuViewPresenter, MenuView>
{
    GameObject menuCar;

    /// <summary>
    /// Puts the game in the HOME state, then shows the menu through the same menuBack test as any
    /// later visit.
    /// </summary>
    protected override void InitPanel()
    {
        base.InitPanel();
        GameMgr.Instance.GameState = GameState.HOME;
        ShowPanel();
    }

    public override void ShowPanel()
    {
        // CarsViewPresenter.ShowPanel sets menuBack to true. Until then the menu opens the car
        // screen instead of itself.
        if(!GameMgr.Instance.menuBack)
        {
            ViewPresenterMono<CarsViewPresenter, CarsView>.Instance.ShowPanel();
        }
        else
        {
            base.ShowPanel();
            // The model prefab is picked from GameContext's playShare array by the current car's
            // id, so that array must be ordered by car id.
            menuCar = Object.Instantiate(GameContext.gameContext.playShare[CarManager.Instance.currentCar.id].gameObject);
            menuCar.transform.parent = ViewComponent.MenuCarPoint;
            menuCar.transform.localPosition = Vector3.zero;
            menuCar.transform.localEulerAngles = Vector3.zero;
            menuCar.transform.localScale = Vector3.one;
            // The copy's AudioListener is switched off so it does not add another active listener.
            // The prefab must carry one, or GetComponent returns null and this line throws.
            menuCar.GetComponent<AudioListener>().enabled = false;
        }
        // GameStart runs on both branches, including when the menu hands straight over to the car
        // screen.
        GameManager.GameStart();
    }

    public override void HidePanel()
    {
        base.HidePanel();
        Object.Destroy(menuCar);
    }

    protected override void Execute(ViewEvent ve, object o)
    {
        switch (ve)
        {
            case ViewEvent.Exit:
                GameManager.ExitGame();
                Invoke("Show", 0.2f);
                SoundManager.Instance.PlayAudio("click");
                ViewPresenterMono<ShareViewPresenter, ShareView>.Instance.ShowPanelAndMore();
                break;
            case ViewEvent.MoreGame:
                ViewPresenterMono<ShareViewPresenter, ShareView>.Instance.ShowPanel();
                SoundManager.Instance.PlayAudio("click");
                break;
            case ViewEvent.Next:
                ViewPresenterMono<CarsViewPresenter, CarsView>.Instance.ShowPanel();
                SoundManager.Instance.PlayAudio("menu_play");
                // Hiding last also destroys the preview car once the car screen is up.
                HidePanel();
                break;
            case ViewEvent.Rate:
                GameManager.RateGame();
                SoundManager.Instance.PlayAudio("click");
                break;
            case ViewEvent.Share:
                GameManager.ShareOther();
                SoundManager.Instance.PlayAudio("click");
                break;
            case ViewEvent.Rank:
                // Takes the best of the three mode scores, so 120, 300 and 250 give 300. Level
                // uses the same maximum for achievements.
                int rankScore = PlayerManager.Instance.player.Score0;
                if (PlayerManager.Instance.player.Score1 > rankScore)
                {
                    rankScore = PlayerManager.Instance.player.Score1;
                }
                if (PlayerManager.Instance.player.Score2 > rankScore)
                {
                    rankScore = PlayerManager.Instance.player.Score2;
                }
                GameManager.ShowLeaderboardsRequested(rankScore, 1);
                SoundManager.Instance.PlayAudio("click");
                break;
            case ViewEvent.Level:
                int achievementScore = PlayerManager.Instance.player.Score0;
                if (PlayerManager.Instance.player.Score1 > achievementScore)
                {
                    achievementScore = PlayerManager.Instance.player.Score1;
                }
                if (PlayerManager.Instance.player.Score2 > achievementScore)
                {
                    achievementScore = PlayerManager.Instance.player.Score2;
                }
                GameManager.ShowAchievementsRequested(achievementScore);
                SoundManager.Instance.PlayAudio("click");
                break;
            // Unlike most buttons here, Set and Shop play no click sound from this handler.
            case ViewEvent.Set:
                ViewPresenterMono<SetViewPresenter, SetView>.Instance.ShowSeting();
                break;
            case ViewEvent.FreeCoins:
                GameManager.GetFreeCoint();
                SoundManager.Instance.PlayAudio("click");
                break;
            case ViewEvent.Game1:
                GameManager.OpenDownload("com.example.moregame");
                SoundManager.Instance.PlayAudio("click");
                break;
            case ViewEvent.Shop:
                HidePanel();
                ViewPresenterMono<ShopViewPresenter, ShopView>.Instance.ShowPanel();
                break;
        }
    }
}
