/*
 * Runs the car-selection screen by turning the view's button events into actions on the shared
 * CarManager and PlayerManager singletons, then refreshing the view. Changing car goes through
 * ShowCar, which swaps the displayed model and re-fetches its PlayShare so the color handlers
 * paint the right body material. A color is first only previewed in CarManager.currentColor, and
 * ApplyColor writes it to the car and to PreviewLabs.PlayerPrefs when the player can pay. The
 * daily sign-in stores the last claim time as separate fields on the player, and CheckTime
 * compares them with the clock.
 */
using UnityEngine;
using UnityEngine.UI;
using DoozyUI;
using System;
using DG.Tweening;
using Object = UnityEngine.Object;
using PreviewLabs;

public class CarsViewPresenter : ViewPresenterMono<CarsViewPresenter, CarsView>
{

    /// <summary>
    /// Component of the car model now on display. ShowCar replaces it after every model swap, and
    /// the color handlers read its body material from it, so it stays null until ShowCar has run
    /// once.
    /// </summary>
    PlayShare playShare;
    public int carid = 0;
    /// <summary>
    /// Opens the screen: it shows the showroom, marks the game state as car selection, displays the
    /// current car with its saved color and refreshes both currency labels.
    /// </summary>
    public override void ShowPanel()
    {
        base.ShowPanel();
        ViewComponent.CarPos.parent.gameObject.SetActive(true);
        GameMgr.Instance.GameState = GameState.CARSSELECT;
        ShowCurrCar();
        UpdateCoin();
        UpdateTickets();
        if (SoundManager.Instance != null)
        {
            // Background music starts only when nothing is playing, so coming back to this screen
            // does not restart a track that is already running.
            if (!SoundManager.Instance.musicAudioCSource.isPlaying)
            {
                SoundManager.Instance.PlayBGM("BGM0");
            }
        }
        // MenuViewPresenter.ShowPanel reads this flag: while it is false the menu forwards
        // straight to this screen, and once it is set the menu shows itself.
        GameMgr.Instance.menuBack = true;
    }

    /// <summary>
    /// The payload o is cast per event: a Color for ChangeColor and an int for Upgrade and Sign,
    /// while other events ignore it. After the switch the click sound plays for every event,
    /// including ones that match no case.
    /// </summary>
    protected override void Execute(ViewEvent ve, object o)
    {
        switch (ve)
        {
            case ViewEvent.Back:
                HidePanel();
                ViewPresenterMono<MenuViewPresenter, MenuView>.Instance.ShowPanel();
                break;
            case ViewEvent.Next:
                ViewPresenterMono<MapViewPresenter, MapView>.Instance.ShowPanel();

                ViewPresenterMono<MapViewPresenter, MapView>.Instance.ShowScene();
                break;
            case ViewEvent.PreCar:
                ShowPreCar();
                break;
            case ViewEvent.NextCar:
                ShowNextCar();
                break;
            case ViewEvent.BuyCar:
                BuyCar();
                break;
            case ViewEvent.FreeCoins:
                GameManager.GetFreeCoint();
                break;
            case ViewEvent.ColorRest:
                ShowCarColor();
                break;
            case ViewEvent.ShowColor:
                ShowColorPanel();
                break;
            case ViewEvent.ChangeColor:
                // The color is only previewed here: it tints the body material and becomes
                // currentColor, but nothing is charged or saved until ApplyColor.
                Color color = (Color)o;
                playShare.bodyMaterial.SetColor("_DiffuseColor", color);
                CarManager.Instance.currentColor = color;
                break;
            case ViewEvent.ApplyColor:
                ApplyColor();
                break;
            case ViewEvent.Upgrade:
                Upgrade((int)o);
                break;
            case ViewEvent.Bonus:
                BonusStart();
                break;
            case ViewEvent.Rate:
                GameManager.RateGame();
                break;
            case ViewEvent.Share:
                GameManager.ShareOther();
                break;
            case ViewEvent.Rank:
                // Reports the best of the three mode scores, so Score0 = 120, Score1 = 300 and
                // Score2 = 250 send 300 to the leaderboard.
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
                break;
            case ViewEvent.OpenShop:
                ViewPresenterMono<ShopViewPresenter, ShopView>.Instance.ShowPanel();
                break;
            case ViewEvent.Set:
                ViewPresenterMono<SetViewPresenter, SetView>.Instance.ShowSeting();
                break;
            case ViewEvent.Game2:
                GameManager.OpenDownload("com.example.moregame");
                break;
            case ViewEvent.ShowSign:
                ShowSign();
                break;
            case ViewEvent.Sign:
                GetSignAward((int)o);
                break;
        }
        SoundManager.Instance.PlayAudio("click");
    }

    /// <summary>
    /// Shows the car CarManager already holds as current and resets the color preview to that car's
    /// saved color.
    /// </summary>
    public void ShowCurrCar()
    {
        ShowCar(CarManager.Instance.currentCar.id, CarManager.Instance.currentCar);
        CarManager.Instance.currentColor = CarManager.Instance.currentCar.color;
    }

    void ShowNextCar()
    {
        // GetNextCar supplies the id of the model to show, while the info text comes from
        // currentCar. The preview color is reset so a color tried on one car does not carry over
        // to the next.
        ShowCar(CarManager.Instance.GetNextCar().id, CarManager.Instance.currentCar);
        CarManager.Instance.currentColor = CarManager.Instance.currentCar.color;
    }

    void ShowPreCar()
    {
        ShowCar(CarManager.Instance.GetPreCar().id, CarManager.Instance.currentCar);
        CarManager.Instance.currentColor = CarManager.Instance.currentCar.color;
    }

    /// <summary>
    /// Order matters here: the view must create the model for id before its PlayShare can be
    /// fetched, and ShowCarColor needs that fresh PlayShare to paint the new body rather than the
    /// old one.
    /// </summary>
    void ShowCar(int id, Car carInfo)
    {
        ViewComponent.ShowCar(id);// 加载选择车
        playShare = ViewComponent.CurrCarObj.GetComponent<PlayShare>();
        ShowCarColor();
        ViewComponent.UpdateInfo(carInfo);
    }

    /// <summary>
    /// Drops any previewed color by painting the current car's saved color back onto the body and
    /// making it currentColor again. ColorRest uses this as its reset.
    /// </summary>
    public void ShowCarColor()
    {
        playShare.bodyMaterial.SetColor("_DiffuseColor", CarManager.Instance.currentCar.color);
        CarManager.Instance.currentColor = CarManager.Instance.currentCar.color;
    }

    public void UpdateCoin()
    {
        ViewComponent.UpdatePlayerCoin(PlayerManager.Instance.player.Coins);
    }

    public void UpdateTickets()
    {
        ViewComponent.UpdatePlayerTickets(PlayerManager.Instance.player.Tickets);
    }

    void UpdateCurrLock()
    {
        ViewComponent.Lock = CarManager.Instance.currentCar.Locked;
    }

    /// <summary>
    /// Unlocks the current car for its price. With 5000 coins and a price of 3000, the car unlocks
    /// and 2000 coins remain. With fewer coins than the price nothing changes, and the shop opens
    /// after the tip.
    /// </summary>
    void BuyCar()
    {
        if (PlayerManager.Instance.player.Coins < CarManager.Instance.currentCar.price)
        {

            ViewPresenterMono<TipViewPresenter, TipView>.Instance.UpdateTipMessage("NOT Enough Coins");
            ViewPresenterMono<ShopViewPresenter, ShopView>.Instance.ShowPanel();
            return;
        }
        CarManager.Instance.currentCar.Locked = false;
        UpdateCurrLock();
        // The price is subtracted by writing the player's Coins field directly, not through
        // GetCoins.
        PlayerManager.Instance.player.Coins = PlayerManager.Instance.player.Coins - CarManager.Instance.currentCar.price;
        UpdateCoin();
        ViewPresenterMono<TipViewPresenter, TipView>.Instance.UpdateTipMessage("Unlock Success");
    }


    /// <summary>
    /// The color panel opens only for an unlocked car.
    /// </summary>
    void ShowColorPanel()
    {
        if (CarManager.Instance.currentCar.Locked)
        {
            ViewPresenterMono<TipViewPresenter, TipView>.Instance.UpdateTipMessage("Locked");
            return;
        }
        ViewComponent.OnBtnShowColor();
    }

    /// <summary>
    /// Maps the button index to a stat: 0 is speed, 1 brake, 2 fuel and 3 acceleration. Any other
    /// index does nothing.
    /// </summary>
    void Upgrade(int i)
    {
        switch(i)
        {
            case 0:
                UpSpeed();
                break;
            case 1:
                UpBrake();
                break;
            case 2:
                UpFuel();
                break;
            case 3:
                UpAcc();
                break;
        }
    }

    /// <summary>
    /// Each of the four upgrade methods follows the same steps: it refuses a locked car, then
    /// refuses when the stat's max flag is set, then tries to pay the cost of the current level.
    /// </summary>
    void UpSpeed()
    {
        if (CarManager.Instance.currentCar.Locked)
        {
            ViewPresenterMono<TipViewPresenter, TipView>.Instance.UpdateTipMessage("Locked");
            return;
        }
        if (CarManager.Instance.currentCar.SpeedMax)
        {
            ViewPresenterMono<TipViewPresenter, TipView>.Instance.UpdateTipMessage("Highest Level");
            return;
        }
        // The cost is indexed by the current level, so level 2 costs maxspeed[2] and success moves
        // the car to level 3. The table needs an entry for every level that can be reached before
        // SpeedMax turns true.
        if (PlayerManager.Instance.GetCoins(GameData.maxspeed[CarManager.Instance.currentCar.SpeedLevel]))
        {
            // Only a successful payment raises the level. The stat text and coin label are then
            // refreshed from the updated car and player.
            CarManager.Instance.currentCar.SpeedLevel++;
            ViewComponent.UpdateTextCarInfo(CarManager.Instance.currentCar);
            ViewComponent.UpdatePlayerCoin(PlayerManager.Instance.player.Coins);
            ViewPresenterMono<TipViewPresenter, TipView>.Instance.UpdateTipMessage("Upgrade Success");
        }

        else
        {
            ViewPresenterMono<TipViewPresenter, TipView>.Instance.UpdateTipMessage("NOT Enough Coins");
        }
    }
    void UpBrake()
    {
        if (CarManager.Instance.currentCar.Locked)
        {
            ViewPresenterMono<TipViewPresenter, TipView>.Instance.UpdateTipMessage("Locked");
            return;
        }
        if (CarManager.Instance.currentCar.BrakeMax)
        {
            ViewPresenterMono<TipViewPresenter, TipView>.Instance.UpdateTipMessage("Highest Level");
            return;
        }
        // Same steps as UpSpeed, priced from GameData.brake at the current BrakeLevel.
        if (PlayerManager.Instance.GetCoins(GameData.brake[CarManager.Instance.currentCar.BrakeLevel]))
        {
            CarManager.Instance.currentCar.BrakeLevel++;
            ViewComponent.UpdateTextCarInfo(CarManager.Instance.currentCar);
            ViewComponent.UpdatePlayerCoin(PlayerManager.Instance.player.Coins);
            ViewPresenterMono<TipViewPresenter, TipView>.Instance.UpdateTipMessage("Upgrade Success");
        }
        else
        {
            ViewPresenterMono<TipViewPresenter, TipView>.Instance.UpdateTipMessage("NOT Enough Coins");
        }
    }
    void UpFuel()
    {
        if (CarManager.Instance.currentCar.Locked)
        {
            ViewPresenterMono<TipViewPresenter, TipView>.Instance.UpdateTipMessage("Locked");
            return;
        }
        if (CarManager.Instance.currentCar.FuelMax)
        {
            ViewPresenterMono<TipViewPresenter, TipView>.Instance.UpdateTipMessage("Highest Level");
            return;
        }
        // Same steps, priced from GameData.fuel at the current FuelLevel.
        if (PlayerManager.Instance.GetCoins(GameData.fuel[CarManager.Instance.currentCar.FuelLevel]))
        {
            CarManager.Instance.currentCar.FuelLevel++;
            ViewComponent.UpdateTextCarInfo(CarManager.Instance.currentCar);
            ViewComponent.UpdatePlayerCoin(PlayerManager.Instance.player.Coins);
            ViewPresenterMono<TipViewPresenter, TipView>.Instance.UpdateTipMessage("Upgrade Success");
        }
        else
        {
            ViewPresenterMono<TipViewPresenter, TipView>.Instance.UpdateTipMessage("NOT Enough Coins");
        }
    }
    void UpAcc()
    {
        if (CarManager.Instance.currentCar.Locked)
        {
            ViewPresenterMono<TipViewPresenter, TipView>.Instance.UpdateTipMessage("Locked");
            return;
        }
        if (CarManager.Instance.currentCar.AccMax)
        {
            ViewPresenterMono<TipViewPresenter, TipView>.Instance.UpdateTipMessage("Highest Level");
            return;
        }
        // Same steps, priced from GameData.acc at the current AccLevel.
        if (PlayerManager.Instance.GetCoins(GameData.acc[CarManager.Instance.currentCar.AccLevel]))
        {
            CarManager.Instance.currentCar.AccLevel++;
            ViewComponent.UpdateTextCarInfo(CarManager.Instance.currentCar);
            ViewComponent.UpdatePlayerCoin(PlayerManager.Instance.player.Coins);
            ViewPresenterMono<TipViewPresenter, TipView>.Instance.UpdateTipMessage("Upgrade Success");
        }
        else
        {
            ViewPresenterMono<TipViewPresenter, TipView>.Instance.UpdateTipMessage("NOT Enough Coins");
        }
    }

    /// <summary>
    /// Makes the previewed color permanent for 500 coins by saving it under the car's name and
    /// writing it to the car. Without enough coins the preview stays on screen, but the car keeps
    /// its old color.
    /// </summary>
    public void ApplyColor()
    {
        if (PlayerManager.Instance.GetCoins(500))
        {
            PreviewLabs.PlayerPrefs.SetColor(CarManager.Instance.currentCar.name, CarManager.Instance.currentColor);
            UpdateCoin();
            CarManager.Instance.currentCar.color = CarManager.Instance.currentColor;
            ViewPresenterMono<TipViewPresenter, TipView>.Instance.UpdateTipMessage("Success");
        }
        else
        {
            ViewPresenterMono<TipViewPresenter, TipView>.Instance.UpdateTipMessage("NOT Enough Coins");
        }
    }

    public void BonusStart()
    {
        // IsOK is tested first, and && short-circuits, so a ticket is taken only when the bonus
        // game can start.
        if(ViewComponent.bonus.IsOK&&PlayerManager.Instance.GetTickets(1))
        {
            ViewComponent.bonus.StartBonusGame();
            UpdateTickets();
        }
        
        
    }

    public void BonusBack()
    {
        if(PlayerManager.Instance.GetTickets(1)&&ViewComponent.bonus.IsOK)
        {
        }
    }

    /// <summary>
    /// Stamps the local clock into the player's separate date and time fields. ShowSign rebuilds
    /// the last claim from these fields, and CheckTime compares against them.
    /// </summary>
    public void UpdateSignTime()
    {
        DateTime current = DateTime.Now;
        PlayerManager.Instance.player.Year = current.Year;
        PlayerManager.Instance.player.Month = current.Month;

        PlayerManager.Instance.player.Day = current.Day;
        PlayerManager.Instance.player.Hour = current.Hour;
        PlayerManager.Instance.player.Minute = current.Minute;
        PlayerManager.Instance.player.Second = current.Second;
    }

    /// <summary>
    /// SignDay and the claim time are updated before the view refreshes. The CheckTime result
    /// passed along is therefore computed against a stamp just taken, and it comes out false unless
    /// the date changes in between.
    /// </summary>
    public void GetSignAward(int day)
    {
        PlayerManager.Instance.player.SignDay++;
        UpdateSignTime();
        ViewComponent.ShowSign(PlayerManager.Instance.player.SignDay, CheckTime(), DateTime.Now);

        // Rewards by index: 0 gives 1 ticket. Indices 1, 2 and 3 give 1, 1 and 2 tickets plus
        // 2000, 5000 and 7000 coins. Indices 4, 5 and 6 give 2000, 5000 and 10000 coins. Any other
        // value gives nothing, though SignDay has still gone up.
        switch (day)
        {
            case 0:
                PlayerManager.Instance.AddTickets(1);
                break;
            case 1:
                PlayerManager.Instance.AddTickets(1);
                PlayerManager.Instance.AddCoins(2000);
                ViewPresenterMono<CarsViewPresenter, CarsView>.Instance.UpdateCoin();
                break;
            case 2:
                PlayerManager.Instance.AddTickets(1);
                PlayerManager.Instance.AddCoins(5000);
                ViewPresenterMono<CarsViewPresenter, CarsView>.Instance.UpdateCoin();
                break;
            case 3:
                PlayerManager.Instance.AddTickets(2);
                PlayerManager.Instance.AddCoins(7000);
                ViewPresenterMono<CarsViewPresenter, CarsView>.Instance.UpdateCoin();
                break;
            case 4:
                PlayerManager.Instance.AddCoins(2000);
                ViewPresenterMono<CarsViewPresenter, CarsView>.Instance.UpdateCoin();
                break;
            case 5:
                PlayerManager.Instance.AddCoins(5000);
                ViewPresenterMono<CarsViewPresenter, CarsView>.Instance.UpdateCoin();
                break;
            case 6:
                PlayerManager.Instance.AddCoins(10000);
                ViewPresenterMono<CarsViewPresenter, CarsView>.Instance.UpdateCoin();
                break;
        }
        // Runs for every index so the ticket label catches up with whatever was added.
        UpdateTickets();

    }

    public void ShowSign()
    {
        GameMgr.Instance.isShowSign = true;
        // The stored fields must form a valid date (year at least 1, month 1 to 12, day within the
        // month), or the DateTime constructor throws ArgumentOutOfRangeException.
        DateTime last = new DateTime(PlayerManager.Instance.player.Year, PlayerManager.Instance.player.Month,
            PlayerManager.Instance.player.Day, PlayerManager.Instance.player.Hour, PlayerManager.Instance.player.Minute, PlayerManager.Instance.player.Second);
        ViewComponent.ShowSign(PlayerManager.Instance.player.SignDay, CheckTime(), last);
        ViewComponent.StartUpdateSignTime();
    }

    /// <summary>
    /// Compares the clock with the stored claim field by field instead of as one DateTime. A larger
    /// current year or month returns true at once. A larger day returns true only once the time of
    /// day passes the stored one. With a stored time of 18:30:00, the next day at 19:00 gives h = 6
    /// and 6 + 19 = 25 &gt; 24, so true. At 10:00 the sum is 16, so false. At exactly 18:30:00 the
    /// minute and second ties fall through to false.
    /// </summary>
    public bool CheckTime()
    {
        DateTime current = DateTime.Now;
        if (current.Year > PlayerManager.Instance.player.Year)
        {
            return true;
        }
        if (current.Month > PlayerManager.Instance.player.Month)
        {
            return true;
        }
        if (current.Day > PlayerManager.Instance.player.Day)
        {
            int h = 24 - PlayerManager.Instance.player.Hour;
            if ((h + current.Hour) > 24)
                return true;
            else if ((h + current.Hour) == 24)
            {
              if (current.Minute > PlayerManager.Instance.player.Minute)
                    return true;
              else if (current.Minute == PlayerManager.Instance.player.Minute)
                {
                    if (current.Second > PlayerManager.Instance.player.Second)
                        return true;
                }   
            }
        }
        return false;
    }

}
