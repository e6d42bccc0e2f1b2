/*
 * Drives a TestGame through the menu and garage panels, and checks them through the screen text,
 * the SDK and sound lines written into it, and the managers' state. Panel cuts out the indented
 * lines under one view header, so a label or button can be checked in that panel alone. Coins
 * gathers every coin label so one balance can be checked across all the panels shown at once. The
 * last test calls LevelManager directly instead of tapping.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>The Garage's menu, car-select extras, settings, free coins, map and mode select, shop, tips; LevelManager.</summary>
public class GarageMenuTests
{
    /// <summary>The lines of one shown panel, from its "[View]" header to the next header or the car/log lines.</summary>
    static string Panel(string screen, string view)
    {
        // Matching the header together with its newline finds a whole "[View]" line. A view that
        // is not shown gives "".
        int start = screen.IndexOf("[" + view + "]\n");
        if (start < 0)
            return "";
        // Lines after the header belong to the panel while they start with two spaces; the first
        // line that doesn't ends it.
        var lines = screen.Substring(start).Split('\n').Skip(1).TakeWhile(l => l.StartsWith("  "));
        return string.Join("\n", lines);
    }

    /// <summary>Every coin label on screen.</summary>
    static string[] Coins(string screen)
    {
        // Keeps every match in screen order, so a balance repeated in several panels appears once
        // per label.
        return Regex.Matches(screen, @"txtPlayerCoins: (\d+)").Select(m => m.Groups[1].Value).ToArray();
    }

    [Fact]
    public void MenuOpensStoreShareDialogsAndShop()
    {
        using var game = new TestGame();
        // btnGame1 on the menu logs an SDK call that opens a store page.
        Assert.Contains("> [SDK] open store page com.example.moregame", game.Do("tap btnGame1"));

        // Exit shows the more-games panel (its Invoke("Show") only logs an error).
        string screen = game.Do("tap btnExit");
        Assert.Contains("txtTitle: MORE", Panel(screen, "ShareView"));
        // The panel opened by btnExit is titled MORE and has no Yes button; btnClose removes it.
        Assert.DoesNotContain("btnYes", Panel(screen, "ShareView"));
        Assert.DoesNotContain("[ShareView]", game.Do("tap btnClose"));

        screen = game.Do("tap btnShop");
        Assert.Contains("txtPlayerCoins: 5000", Panel(screen, "ShopView"));
        Assert.DoesNotContain("[MenuView]", screen);

        game.Restart();
        // After a restart, btnMore gives the QUIT panel with Yes and No. No only closes it and
        // leaves the menu car with no quit request, while Yes sets both Host.QuitRequested and the
        // driver's Quit.
        screen = game.Do("tap btnMore");
        Assert.Contains("txtTitle: QUIT", Panel(screen, "ShareView"));
        Assert.Contains("btnYes, btnNo", Panel(screen, "ShareView"));
        screen = game.Do("tap btnNo");
        Assert.DoesNotContain("[ShareView]", screen);
        Assert.Contains("car Car0", screen);
        Assert.False(Host.QuitRequested);
        game.Play("tap btnMore\ntap btnYes");
        Assert.True(Host.QuitRequested);
        Assert.True(game.Driver.Quit);
    }

    [Fact]
    public void CarSelectSendsBestScoreAndPackageToTheSdk()
    {
        using var game = new TestGame();
        game.Play("tap btnPlay\nwait 1");
        // The scores are set after car select opens. The highest, 120, is sent to both the
        // leaderboard and achievements, even though it sits in the middle slot.
        game.Player.Score0 = 30;
        game.Player.Score1 = 120;
        game.Player.Score2 = 90;
        Assert.Contains("> [SDK] leaderboard 1: score 120", game.Do("tap btnRank"));
        Assert.Contains("> [SDK] achievements: score 120", game.Do("tap btnLevel"));
        Assert.Contains("> [SDK] rate game", game.Do("tap btnRate"));
        Assert.Contains("> [SDK] share game", game.Do("tap btnShare"));
        Assert.Contains("> [SDK] open store page com.example.moregame", game.Do("tap btnTG"));
    }

    [Fact]
    public void SettingsSoundSwitchSilencesUntilSwitchedBack()
    {
        using var game = new TestGame();
        game.Play("tap btnPlay\nwait 1");
        string screen = game.Do("tap btnSet");
        Assert.Contains("imgSound", Panel(screen, "SetView"));

        // Muting hides imgSound and stops BGM0. The next tap on btnRank still works but writes no
        // sound line, so clicks are silent while muted.
        screen = game.Do("tap btnSound");
        Assert.True(SetManager.Instance.SoundMute);
        Assert.Contains("btnSound, btnClose", Panel(screen, "SetView"));
        Assert.DoesNotContain("imgSound", Panel(screen, "SetView"));
        Assert.Contains("> sound stops: BGM0", screen);
        screen = game.Do("tap btnRank");
        Assert.Contains("> [SDK] leaderboard", screen);
        Assert.DoesNotContain("> sound:", screen);

        // Unmuting plays the click and starts BGM0 looping again.
        screen = game.Do("tap btnSound");
        Assert.False(SetManager.Instance.SoundMute);
        Assert.Contains("imgSound", Panel(screen, "SetView"));
        Assert.Contains("> sound: click", screen);
        Assert.Contains("> sound: BGM0 (loop)", screen);
        Assert.DoesNotContain("[SetView]", game.Do("tap btnClose"));
    }

    [Fact]
    public void FreeCoinsAreCreditedAndShownOnCarsMapAndShop()
    {
        using var game = new TestGame();
        int reward = GameManager.FreeCoinsReward;
        game.Play("tap btnPlay\nwait 1");

        // Each btnGetFreeCoins tap credits the same reward. Car select shows a single coin label.
        string screen = game.Do("tap btnGetFreeCoins");
        Assert.Contains("txtMessage: Got " + reward + " Coins.", Panel(screen, "TipView"));
        Assert.Equal(new[] { (5000 + reward).ToString() }, Coins(screen));

        // The map view can show the balance in more than one label, so Distinct checks that they
        // all agree on two rewards.
        screen = game.Play("tap btnNext\ntap btnGetFreeCoins");
        Assert.Contains("[MapView]", screen);
        Assert.Equal(new[] { (5000 + 2 * reward).ToString() }, Coins(screen).Distinct());

        // From the map, btnGetCoins opens the shop, whose one label shows three rewards.
        screen = game.Play("tap btnGetCoins\ntap btnGetFreeCoins");
        Assert.Contains("[ShopView]", screen);
        Assert.Equal(new[] { (5000 + 3 * reward).ToString() }, Coins(screen));
        Assert.Equal(5000 + 3 * reward, game.Player.Coins);
    }

    [Fact]
    public void MapAndModeSelectThenPlayLoadsThatMap()
    {
        using var game = new TestGame();
        game.Player.Score0 = 11;
        game.Player.Score1 = 22;
        game.Player.Score2 = 33;
        string screen = game.Play("tap btnPlay\nwait 1\ntap btnNext");
        Assert.Contains("btnMap0, btnMap1", Panel(screen, "MapView"));

        var maps = MapManager.Instance.mapList;
        // Each map tap makes that map current; map 1 is left selected for play.
        game.Do("tap btnMap1");
        Assert.Same(maps[1], MapManager.Instance.currentMap);
        game.Do("tap btnMap0");
        Assert.Same(maps[0], MapManager.Instance.currentMap);
        game.Do("tap btnMap1");

        screen = Panel(game.Do("tap btnNext"), "MapView");
        Assert.Contains("txtTypeScore0: 11, txtTypeScore1: 22, txtTypeScore2: 33", screen);
        Assert.Contains("btnType0, btnType1, btnType2, btnType3, btnPlay", screen);
        // Tapping each mode from 3 down to 0 sets the map's type to the matching Map.Type value.
        // Ending on type 0 leaves police set, and tapping type 1 clears it.
        for (int i = 3; i >= 0; i--)
        {
            game.Do("tap btnType" + i);
            Assert.Equal((Map.Type)i, MapManager.Instance.currentMap.type);
        }
        Assert.True(GameMgr.Instance.police);
        game.Do("tap btnType1");
        Assert.False(GameMgr.Instance.police);

        // Play logs an SDK load, and 1.5 s later the screen starts with the scene for map 1.
        Assert.Contains("> [SDK] load game", game.Do("tap btnPlay"));
        Assert.StartsWith("== Play1\n", game.Do("wait 1.5"));
    }

    [Fact]
    public void LockedMapUnlocksForItsPriceOnlyWithEnoughCoins()
    {
        using var game = new TestGame();
        Map map1 = MapManager.Instance.mapList[1];
        // Map 1 is locked by hand before the map view opens, so it shows a lock button and the
        // price 3000; map 0 shows none.
        map1.Locked = true;
        string screen = Panel(game.Play("tap btnPlay\nwait 1\ntap btnNext"), "MapView");
        Assert.Contains("btnMap1, btnLocked1", screen);
        Assert.DoesNotContain("btnLocked0", screen);
        Assert.Contains("txtMapPrice1: 3000", screen);

        // 2999 is one below the price: the unlock is refused, nothing changes and map 0 stays
        // current.
        game.Player.Coins = 2999;
        screen = game.Do("tap btnLocked1");
        Assert.Contains("txtMessage: NOT Enough Coins", Panel(screen, "TipView"));
        Assert.True(map1.Locked);
        Assert.Equal(2999, game.Player.Coins);
        Assert.Same(MapManager.Instance.mapList[0], MapManager.Instance.currentMap);

        // With 5000 the unlock takes 3000, leaves 2000, makes map 1 current and removes its lock
        // button.
        game.Player.Coins = 5000;
        screen = Panel(game.Do("tap btnLocked1"), "MapView");
        Assert.False(map1.Locked);
        Assert.Same(map1, MapManager.Instance.currentMap);
        Assert.Equal(2000, game.Player.Coins);
        Assert.Contains("txtPlayerCoins: 2000", screen);
        Assert.DoesNotContain("btnLocked1", screen);
    }

    [Fact]
    public void ShopTradesCoinsForTickets()
    {
        using var game = new TestGame();
        game.Do("tap btnShop");

        // Item 0 trades 1000 coins for one ticket: 5000 coins and 3 tickets become 4000 and 4.
        string shop = Panel(game.Do("tap btnShopItem0"), "ShopView");
        Assert.Contains("txtPlayerCoins: 4000, txtPlayerTickets: 4", shop);

        // Item 4 costs more than 4000, so it is refused with no change. At 10500 it trades 10000
        // coins for 10 tickets.
        string screen = game.Do("tap btnShopItem4");
        Assert.Contains("txtMessage: NOT Enough Coins", Panel(screen, "TipView"));
        Assert.Contains("txtPlayerCoins: 4000, txtPlayerTickets: 4", Panel(screen, "ShopView"));

        game.Player.Coins = 10500;
        shop = Panel(game.Do("tap btnShopItem4"), "ShopView");
        Assert.Contains("txtPlayerCoins: 500, txtPlayerTickets: 14", shop);
        Assert.Equal(500, game.Player.Coins);
        Assert.Equal(14, game.Player.Tickets);
    }

    [Fact]
    public void TipShowsThenHidesAndANewTipReplacesIt()
    {
        using var game = new TestGame();
        game.Play("tap btnPlay\nwait 1\ntap btnNextCar");
        // Buying car 1 with 5000 coins fails and raises the first tip.
        string screen = game.Do("tap btnBuyCar");
        Assert.Contains("txtMessage: NOT Enough Coins", Panel(screen, "TipView"));

        // A second tip a second later replaces the text and shows for its own full time.
        screen = game.Play("wait 1\ntap btnGetFreeCoins");
        Assert.Contains("txtMessage: Got " + GameManager.FreeCoinsReward + " Coins.", Panel(screen, "TipView"));
        // Two seconds after the first tip the second is still shown, so the first tip's timer did
        // not hide it. One more second and it is gone.
        Assert.Contains("[TipView]", game.Do("wait 1"));
        Assert.DoesNotContain("[TipView]", game.Do("wait 1"));
    }

    [Fact]
    public void LevelManagerPagesLevelsAndSetsOnlyReachedOnes()
    {
        using var game = new TestGame();
        // LevelManager is made once per process, from the player's level at that moment.
        game.Player.level = 3;
        LevelManager levels = LevelManager.Instance;

        var page = levels.PageLevels();
        Assert.Equal(Enumerable.Range(1, 10), page.Select(l => l.Index));
        // Page one holds levels 1 to 10, and each is locked exactly when it is above the player's
        // level 3.
        Assert.Equal(page.Select(l => l.Index > 3), page.Select(l => l.Lock));

        // SetLevel(0) is accepted and curLevel reads 3. SetLevel(4) is above the reached level, so
        // it is refused and curLevel is unchanged. SetLevel(2) is accepted and sets 2.
        Assert.True(levels.SetLevel(0));
        Assert.Equal(3, game.Player.curLevel);
        Assert.False(levels.SetLevel(4));
        Assert.Equal(3, game.Player.curLevel);
        Assert.True(levels.SetLevel(2));
        Assert.Equal(2, game.Player.curLevel);
    }
}
