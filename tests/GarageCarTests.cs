/*
 * Drives a TestGame through scripted taps and waits, and checks the Garage's car screens from the
 * text dump of the screen together with the player and CarManager state. Txt reads a label's value
 * from that dump and Shows tests whether a bare button or image name is present. CarSelect moves
 * from the menu to car select, and AssertCar compares one car's level-0 stats there with the
 * GameData tables. The tests assume that a new player starts with 5000 coins and 3 tickets, unless
 * they set their own values before car select opens. Restart checks what a new session keeps.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>
/// The Garage's car jobs as a new player meets them: menu, car select, buying, upgrades, paint,
/// daily sign-in, slot bonus, and what a restart keeps.
/// </summary>
public class GarageCarTests
{
    /// <summary>The value of a text on screen ("" when not shown).</summary>
    static string Txt(string screen, string name)
    {
        // The name must follow a space or comma, and the value runs to the next comma or line end,
        // so "  txtPlayerCoins: 5000, btnUp" gives "5000". A failed match leaves group 1 empty,
        // which is why an absent label reads "". The name goes in unescaped, unlike in Shows.
        return Regex.Match(screen, "[ ,]" + name + ": ([^,\n]*)").Groups[1].Value;
    }

    /// <summary>Whether that button (interactable) or image (full) is on screen.</summary>
    static bool Shows(string screen, string item)
    {
        // Requiring a comma or line end after the name keeps btnUp from matching btnUpSpeed, and
        // btnNext from matching btnNextCar or btnNext(off). A name with a suffix such as "(off)"
        // is therefore a different item.
        return Regex.IsMatch(screen, "[ ,]" + Regex.Escape(item) + "(,|\n)");
    }

    static string CarSelect(TestGame game)
    {
        return game.Play("tap btnPlay\nwait 1");
    }

    /// <summary>Car select shows car id at level 0 with its stats, price and lock state.</summary>
    static void AssertCar(string screen, int id)
    {
        Assert.Contains("car Car" + id + "(Clone)", screen);
        Assert.Equal(GameData.carSpeed[id, 0].ToString(), Txt(screen, "txtMaxSpeed"));
        Assert.Equal(GameData.carBrake[id, 0].ToString(), Txt(screen, "txtBrake"));
        Assert.Equal(GameData.carFuel[id, 0].ToString(), Txt(screen, "txtMaxFuel"));
        Assert.Equal(GameData.carAcc[id, 0].ToString(), Txt(screen, "txtAcc"));
        // Only car 0 starts unlocked. A locked car shows the buy button and a non-interactable
        // btnNext, while an unlocked one shows the upgrade and paint buttons. The price label is
        // checked for every car, bought or not.
        bool locked = id != 0;
        Assert.Equal(GameData.carPrice[id].ToString(), Txt(screen, "txtCarCoin"));
        Assert.Equal(locked, Shows(screen, "btnBuyCar"));
        Assert.Equal(locked, Shows(screen, "btnNext(off)"));
        Assert.Equal(!locked, Shows(screen, "btnUp") && Shows(screen, "btnColor"));
    }

    [Fact]
    public void StartShowsMenuCarThenPlayOpensCarSelect()
    {
        using var game = new TestGame();
        string screen = game.Driver.Screen();
        Assert.Contains("[MenuView]", screen);
        Assert.DoesNotContain("[CarsView]", screen);
        Assert.Contains("car Car0(Clone)", screen);

        screen = CarSelect(game);
        Assert.Contains("[CarsView]", screen);
        Assert.DoesNotContain("[MenuView]", screen);
        // Exactly one car model is on screen, so opening car select keeps the menu's car rather
        // than adding a second.
        Assert.Single(Regex.Matches(screen, "car Car"));
        AssertCar(screen, 0);
        // Car 0 is unlocked, so its btnNext is interactable. 5000 coins and 3 tickets are the
        // starting values the other tests build on.
        Assert.True(Shows(screen, "btnNext"));
        Assert.Equal("5000", Txt(screen, "txtPlayerCoins"));
        Assert.Equal("3", Txt(screen, "txtPlayerTickets"));
    }

    [Fact]
    public void NextAndPreviousCarGoThroughEveryCarAndWrap()
    {
        using var game = new TestGame();
        CarSelect(game);
        // The four taps visit ids 1, 2, 3 and then 0 (4 % 4), so Next wraps from the last car to
        // the first. The first Previous from car 0 then wraps back to 3.
        for (int id = 1; id <= 4; id++)
            AssertCar(game.Do("tap btnNextCar"), id % 4);
        AssertCar(game.Do("tap btnPreCar"), 3);
        AssertCar(game.Do("tap btnPreCar"), 2);
        Assert.Equal(2, CarManager.Instance.currentCar.id);
    }

    [Fact]
    public void BuyCarTakesPriceOrSendsToShop()
    {
        using var game = new TestGame();
        // Leaving 5000 after the purchase means car 1 costs 10000. The 5000 left is then too
        // little for car 2, which drives the refusal below.
        game.Player.Coins = 15000;
        CarSelect(game);
        game.Do("tap btnNextCar");
        string screen = game.Do("tap btnBuyCar");
        Assert.Equal("Unlock Success", Txt(screen, "txtMessage"));
        Assert.Equal("5000", Txt(screen, "txtPlayerCoins"));
        Assert.True(Shows(screen, "btnNext") && Shows(screen, "btnUp"));
        Assert.False(Shows(screen, "btnBuyCar"));
        Assert.False(CarManager.Instance.carList[1].Locked);
        Assert.Equal(5000, game.Player.Coins);

        game.Do("tap btnNextCar");
        screen = game.Do("tap btnBuyCar");
        Assert.Equal("NOT Enough Coins", Txt(screen, "txtMessage"));
        // A failed buy also opens the shop, while the coins and car 2's lock stay as they were.
        Assert.Contains("[ShopView]", screen);
        Assert.Equal(5000, game.Player.Coins);
        Assert.True(CarManager.Instance.carList[2].Locked);
    }

    [Fact]
    public void UpgradeEachStatTakesItsCostAndShowsNewLevel()
    {
        using var game = new TestGame();
        CarSelect(game);
        string screen = game.Do("tap btnUp");
        string[] stats = { "Speed", "Brake", "Fuel", "Acc" };
        string[] infos = { "txtMaxSpeed", "txtBrake", "txtMaxFuel", "txtAcc" };
        int[][] costs = { GameData.maxspeed, GameData.brake, GameData.fuel, GameData.acc };
        int[][,] tables = { GameData.carSpeed, GameData.carBrake, GameData.carFuel, GameData.carAcc };
        // The expected balance is tracked by hand: each stat is bought once in turn from the panel
        // opened by btnUp.
        int coins = 5000;
        for (int i = 0; i < 4; i++)
        {
            // Level labels show the stored level plus one: a fresh car reads "1", and after one
            // upgrade "2" while the car's stored level is 1. Costs are indexed by the stored
            // level, so the first upgrade costs costs[i][0] and the label then shows costs[i][1].
            Assert.Equal("1", Txt(screen, "txtLevel" + stats[i]));
            Assert.Equal(costs[i][0].ToString(), Txt(screen, "txt" + stats[i] + "UpCoins"));
            screen = game.Do("tap btnUp" + stats[i]);
            coins -= costs[i][0];
            Assert.Equal("Upgrade Success", Txt(screen, "txtMessage"));
            Assert.Equal(coins.ToString(), Txt(screen, "txtPlayerCoins"));
            Assert.Equal("2", Txt(screen, "txtLevel" + stats[i]));
            // The current and next values come from columns 1 and 2 of car 0's row. The car
            // panel's stat label (infos) also updates to the new current value.
            Assert.Equal(tables[i][0, 1].ToString(), Txt(screen, "txtCurrent" + stats[i]));
            Assert.Equal(tables[i][0, 2].ToString(), Txt(screen, "txtNext" + stats[i]));
            Assert.Equal(costs[i][1].ToString(), Txt(screen, "txt" + stats[i] + "UpCoins"));
            Assert.Equal(tables[i][0, 1].ToString(), Txt(screen, infos[i]));
        }
        Car car = CarManager.Instance.carList[0];
        Assert.Equal(new[] { 1, 1, 1, 1 }, new[] { car.SpeedLevel, car.BrakeLevel, car.FuelLevel, car.AccLevel });
        Assert.Equal(coins, game.Player.Coins);
    }

    [Fact]
    public void UpgradeRefusesAtHighestLevelWhenShortAndOnLockedCar()
    {
        using var game = new TestGame();
        // 7700 pays for four speed upgrades and leaves 200, so the test assumes they cost 7500 in
        // all. The 200 left is below the first brake upgrade.
        game.Player.Coins = 7500 + 200;
        CarSelect(game);
        game.Do("tap btnUp");
        string screen = game.Play("tap btnUpSpeed\ntap btnUpSpeed\ntap btnUpSpeed\ntap btnUpSpeed");
        Assert.Equal("5", Txt(screen, "txtLevelSpeed"));
        // At the top level the level label reads 5 and the current value reads Max.
        Assert.Equal("Max", Txt(screen, "txtCurrentSpeed"));
        Assert.Equal("200", Txt(screen, "txtPlayerCoins"));

        // A fifth tap is refused: the stored level stays 4 and no coins are taken.
        screen = game.Do("tap btnUpSpeed");
        Assert.Equal("Highest Level", Txt(screen, "txtMessage"));
        Assert.Equal(4, CarManager.Instance.currentCar.SpeedLevel);
        Assert.Equal(200, game.Player.Coins);

        screen = game.Do("tap btnUpBrake");
        Assert.Equal("NOT Enough Coins", Txt(screen, "txtMessage"));
        Assert.Equal("1", Txt(screen, "txtLevelBrake"));
        Assert.Equal(200, game.Player.Coins);

        // The panel hides btnUp on a locked car, so make a locked car current under the open panel.
        game.Player.Coins = 5000;
        // GetNextCar is called directly rather than through a tap, so the upgrade panel stays open
        // with locked car 1 current. Coins are reset to 5000 so that the refusal cannot come from
        // a shortage.
        CarManager.Instance.GetNextCar();
        screen = game.Do("tap btnUpBrake");
        Assert.Equal("Locked", Txt(screen, "txtMessage"));
        Assert.Equal(0, CarManager.Instance.carList[1].BrakeLevel);
        Assert.Equal(5000, game.Player.Coins);
    }

    [Fact]
    public void PaintAppliedForCoinsIsKeptAndCloseRestoresIt()
    {
        using var game = new TestGame();
        CarSelect(game);
        game.Do("tap btnColor");
        // btnColor3 previews blue on the car before anything is paid.
        string screen = game.Do("tap btnColor3");
        Assert.Contains("colour " + Color.blue, screen);
        // Applying the colour costs 500: 5000 becomes 4500.
        screen = game.Do("tap btnApplyColor");
        Assert.Equal("Success", Txt(screen, "txtMessage"));
        Assert.Equal("4500", Txt(screen, "txtPlayerCoins"));
        Assert.Equal(4500, game.Player.Coins);

        // Red is only previewed and never applied. Closing the panel brings back the applied blue,
        // hides the colour panel and shows the car info and its buttons again.
        Assert.Contains("colour " + Color.red, game.Do("tap btnColor1"));
        screen = game.Do("tap btnColorClose");
        Assert.Contains("colour " + Color.blue, screen);
        Assert.False(Shows(screen, "imgColor"));
        Assert.True(Shows(screen, "imgCarInfo") && Shows(screen, "btnNext") && Shows(screen, "btnColor"));

        // The applied colour survives a restart, both on the shown car and in carList.
        game.Restart();
        Assert.Contains("colour " + Color.blue, CarSelect(game));
        Assert.Equal(Color.blue, CarManager.Instance.carList[0].color);
    }

    [Fact]
    public void DailySignInGivesTicketThenCountsDown()
    {
        using var game = new TestGame();
        CarSelect(game);
        string screen = game.Do("tap btnShowSign");
        Assert.True(Shows(screen, "btnSign0"));
        Assert.False(Shows(screen, "imgGetSign0"));

        screen = game.Do("tap btnSign0");
        // Signing day one gives one ticket, so 3 becomes 4.
        Assert.Equal(4, game.Player.Tickets);
        Assert.Equal("4", Txt(screen, "txtPlayerTickets"));

        // Reopened 1.5 s later, day two counts down from 24 hours less the time since signing, so
        // the clock reads 23:59:5x. Neither sign button shows meanwhile.
        screen = game.Play("tap btnShowSign\nwait 1.5");
        Assert.True(Shows(screen, "imgGetSign0"));
        Assert.False(Shows(screen, "btnSign0") || Shows(screen, "btnSign1"));
        Assert.Matches("^23:59:5[0-9]$", Txt(screen, "txtSign1"));

        game.Restart();
        CarSelect(game);
        screen = game.Do("tap btnShowSign");
        Assert.True(Shows(screen, "imgGetSign0"));
        Assert.False(Shows(screen, "btnSign0") || Shows(screen, "btnSign1"));
        // The restart keeps the sign-in: day one stays marked as got and SignDay stays 1.
        Assert.Equal(1, game.Player.SignDay);

        // Day six, two seconds before its 24 hours are up: the countdown ends and its button shows.
        game.Do("tap btnSignClose");
        game.Player.SignDay = 5;
        // 86398 s is 2 s short of 86400 s, which is 24 h. The countdown starts at 00:00:02 or a
        // little less, allowing for real clock time between setting the fields and the tap, and it
        // has ended after the four-second wait.
        System.DateTime last = System.DateTime.Now.AddSeconds(-86398);
        (game.Player.Year, game.Player.Month, game.Player.Day) = (last.Year, last.Month, last.Day);
        (game.Player.Hour, game.Player.Minute, game.Player.Second) = (last.Hour, last.Minute, last.Second);
        Assert.Matches("^00:00:0[0-2]$", Txt(game.Do("tap btnShowSign"), "txtSign5"));
        screen = game.Do("wait 4");
        Assert.True(Shows(screen, "btnSign5"));
        Assert.Equal("", Txt(screen, "txtSign5"));
        // Day six pays 5000 coins: 5000 becomes 10000.
        Assert.Equal("10000", Txt(game.Do("tap btnSign5"), "txtPlayerCoins"));

        // All seven days taken: no button shows again.
        game.Restart();
        game.Player.SignDay = 7;
        CarSelect(game);
        screen = game.Play("tap btnShowSign\nwait 2");
        Assert.False(Shows(screen, "btnSign0"));
    }

    [Fact]
    public void SlotBonusSpendsOneTicketAndPaysCoins()
    {
        using var game = new TestGame();
        CarSelect(game);
        Assert.Equal("3", Txt(game.Do("tap btnBonus"), "txtTickets"));
        // The second tap comes while the first spin is running and spends no second ticket, so 3
        // becomes 2.
        string screen = game.Play("tap btnBonusStart\ntap btnBonusStart");
        Assert.Equal("2", Txt(screen, "txtTickets"));
        Assert.Equal(2, game.Player.Tickets);

        // After three seconds the spin has ended. The prize read from the message must match the
        // coins gained, and no further ticket has gone.
        screen = game.Do("wait 3");
        Match prize = Regex.Match(Txt(screen, "txtMessage"), "^Got ([0-9]+) Coins$");
        Assert.True(prize.Success, screen);
        int coins = 5000 + int.Parse(prize.Groups[1].Value);
        Assert.Equal(coins.ToString(), Txt(screen, "txtPlayerCoins"));
        Assert.Equal(coins, game.Player.Coins);
        Assert.Equal("2", Txt(screen, "txtTickets"));
    }

    [Fact]
    public void RestartKeepsCoinsTicketsLocksAndLevels()
    {
        using var game = new TestGame();
        game.Player.Coins = 12000;
        CarSelect(game);
        // Buys car 1 for 10000 and one speed upgrade on it, then spends a ticket on a spin.
        game.Play("tap btnNextCar\ntap btnBuyCar\ntap btnUp\ntap btnUpSpeed\ntap btnBack");
        game.Play("tap btnBonus\ntap btnBonusStart\nwait 3");
        int coins = game.Player.Coins;
        // The strict > holds only if the spin paid at least one coin on top of 12000 less the car
        // and the first speed cost.
        Assert.True(coins > 12000 - 10000 - GameData.maxspeed[0]);

        // After the restart the coins, the 2 tickets, car 1's unlock and its speed level all
        // remain. Level 1 shows column 1 of the speed table and the label "2", while car 2 stays
        // locked.
        game.Restart();
        string screen = CarSelect(game);
        Assert.Equal(coins.ToString(), Txt(screen, "txtPlayerCoins"));
        Assert.Equal("2", Txt(screen, "txtPlayerTickets"));
        screen = game.Do("tap btnNextCar");
        Assert.True(Shows(screen, "btnNext") && Shows(screen, "btnUp"));
        Assert.Equal(GameData.carSpeed[1, 1].ToString(), Txt(screen, "txtMaxSpeed"));
        Assert.Equal("2", Txt(game.Do("tap btnUp"), "txtLevelSpeed"));
        Assert.True(CarManager.Instance.carList[2].Locked);
    }
}
