/*
 * Drives the race scene the way a player would, through text commands sent to TestGame, and checks
 * two things: the screen text each command returns, and the live objects reached through
 * GameMgr.Instance. Race walks the menu path into a run. SendAICar and Crash place a pooled AI car
 * just ahead of the player to force a collision. Each test builds its own TestGame in a using
 * block, so the host and data folder are reset when it ends. Expected positions, speeds and counts
 * depend on the game time advanced by "wait" and on the seed 7 that TestGame.Restart sets before
 * each start.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>
/// The race jobs, played as a new player would: from the Garage to Play0 through the map and
/// mode screens. Traffic follows the fixed seed of TestGame.
/// </summary>
public class RaceTests
{
    /// <summary>
    /// Looked up on every use, so after a restart or a new run it refers to the car now in play,
    /// not one captured earlier.
    /// </summary>
    static LineCarControl Car => GameMgr.Instance.lineCarControl;
    /// <summary>
    /// Tests compare its z before and after a wait to prove the car moved forward.
    /// </summary>
    static Vector3 At => Car.transform.position;

    /// <summary>Map, mode (Timer: btnType2), Play; from the menu unless the car select shows.</summary>
    static string Race(TestGame game, bool timer = false, bool fromMenu = true)
    {
        // With fromMenu false the first btnPlay and wait are skipped, for callers already on the
        // car select. The two btnNext taps pass the map and mode screens, btnType2 is inserted
        // before the final Play only for timer mode, and only the last screen is returned.
        return game.Play((fromMenu ? "tap btnPlay\nwait 1\n" : "") + "tap btnNext\ntap btnNext\n"
            + (timer ? "tap btnType2\n" : "") + "tap btnPlay\nwait 2");
    }

    /// <summary>Puts a free AI car just ahead of the player's car.</summary>
    static void SendAICar()
    {
        // Placed 3 units ahead on the player's own x, close enough that a collision follows within
        // the waits the callers use.
        GameObject ai = PoolW.Instance.GetAICar();
        ai.transform.position = At + new Vector3(0, 0, 3);
        // Activated only after it is moved, so it never shows at its old pooled position.
        ai.SetActive(true);
    }

    /// <summary>Puts a free AI car on the player's car and waits for the crash screen.</summary>
    static string Crash(TestGame game)
    {
        SendAICar();
        // The crash screen is recognised by its btnFree and btnCancel buttons; if they are not
        // there after 1.5 seconds, the assert fails the test.
        string screen = game.Do("wait 1.5");
        Assert.Contains("buttons: btnFree, btnCancel", screen);
        return screen;
    }

    [Fact]
    public void RunStartsWithTheCurrentCarFullFuelItsControlsMirrorAndTimeOnlyInTimerMode()
    {
        using var game = new TestGame();
        Car car = CarManager.Instance.currentCar;
        // Upgrades and colour are set before Race so the spawned car picks them up; the run then
        // reports MaxSpeed 140 and Fuel 5.
        car.SpeedLevel = 2;
        car.FuelLevel = 1;
        car.color = Color.red;
        string screen = Race(game);
        // The car spawns in the lane at x -1.5 with the red set above.
        Assert.Contains("car Car0(Clone) at (-1.5, 0.0, 0.0) colour RGBA(1.000, 0.000, 0.000, 1.000)", screen);
        Assert.Equal((140f, car.CurrentBrake, car.CurrentAcc, 5f), (Car.MaxSpeed, Car.Brake, Car.Acc, Car.Fuel));
        Assert.Contains("images: imgFull 0.5\n", screen);
        Assert.Contains("buttons: btnSteerLeft, btnSteerRight, btnFull, btnThrottleA, btnBrakeA, btnHorn, btnCamera, btnPause", screen);
        Assert.True(Car.backCamera.activeSelf);
        Assert.DoesNotContain("txtTime", screen);

        // Changed mid-run; leaving through pause and starting again makes the next run read it, so
        // the back camera is then off.
        SetManager.Instance.UseMirrors = false;
        game.Play("tap btnPause\nwait 0.3\ntap btnMenu\nwait 1");
        // fromMenu is false because the pause menu button lands on the car select.
        screen = Race(game, timer: true, fromMenu: false);
        Assert.Contains("txtTime: 60", screen);
        Assert.False(Car.backCamera.activeSelf);
    }

    [Fact]
    public void ThrottleRaisesSpeedToTopSpeedCountingHighSpeedAndBrakeLowersIt()
    {
        using var game = new TestGame();
        Race(game);
        string screen = game.Play("press btnSteerRight\npress btnThrottleA\nwait 4");
        // For the first 4 seconds of throttle no high-speed counter is shown.
        Assert.DoesNotContain("txtHighSpeed", screen);
        float low = Car.CurrentSpeed;
        screen = game.Do("wait 1.5");
        // The counter appears once the speed is at least 80.
        Assert.True(Car.CurrentSpeed > low && Car.CurrentSpeed >= 80);
        Assert.Contains("txtHighSpeed: 0.", screen);
        screen = game.Do("wait 4");
        // Without boost the speed stops at 120.
        Assert.Equal(120f, Car.CurrentSpeed);
        Assert.Contains("imgSpeed 0.48\n", screen);
        // After 4 more seconds the counter has grown from 0.x to 4.x, about the time waited.
        Assert.Contains("txtHighSpeed: 4.", screen);
        // Braking lights the rear light, and once the speed falls below 80 the counter is hidden
        // again.
        screen = game.Play("release btnThrottleA\npress btnBrakeA\nwait 2");
        Assert.True(Car.CurrentSpeed < 80);
        Assert.True(Car.rearLight.activeSelf);
        Assert.DoesNotContain("txtHighSpeed", screen);
    }

    [Fact]
    public void SteerButtonsAndTiltMoveTheCarAcrossTheLanesWithinTheRoad()
    {
        using var game = new TestGame();
        Race(game);
        // x -4.5 and 4.5 are the road edges: 1 second left from -1.5 reaches -4.5, and 2 seconds
        // right ends at 4.5 while the button is still held.
        Assert.Contains("at (-4.5, 0.0, 0.0)", game.Play("press btnSteerLeft\nwait 1"));
        Assert.Contains("at (4.5, 0.0, 0.0)", game.Play("release btnSteerLeft\npress btnSteerRight\nwait 2"));
        // Choosing dropControl 0 in the pause settings switches steering to tilt, which then
        // reaches the same two edges.
        game.Play("release btnSteerRight\ntap btnPause\nwait 0.3\ntap btnShowSet\npick dropControl 0\ntap btnCloseSet\ntap btnResume");
        Assert.Contains("at (-4.5, 0.0, 0.0)", game.Play("tilt -1\nwait 2"));
        Assert.Contains("at (4.5, 0.0, 0.0)", game.Play("tilt 1\nwait 2"));
    }

    [Fact]
    public void BoostAddsTwentySpendsFuelRefillsAndEndsOnceWhenTheFuelIsGone()
    {
        using var game = new TestGame();
        Race(game);
        // The fill is read with the invariant culture so its "." decimal parses in any locale.
        float Bar(string screen) => float.Parse(Regex.Match(screen, @"imgFull ([\d.]+)").Groups[1].Value, CultureInfo.InvariantCulture);
        // While held, the boost lifts MaxSpeed from 120 to 140 and drains the bar from 0.5 to
        // about 0.29 in one second.
        float bar = Bar(game.Play("press btnFull\nwait 1"));
        Assert.Equal(140f, Car.MaxSpeed);
        Assert.True(Car.flame.activeSelf);
        Assert.InRange(bar, 0.28f, 0.3f);
        float refilled = Bar(game.Play("release btnFull\nwait 1"));
        Assert.Equal(120f, Car.MaxSpeed);
        // Refill is slow: between 0.005 and 0.02 in the second after release.
        Assert.InRange(refilled, bar + 0.005f, bar + 0.02f);
        // Holding boost for 4 seconds empties the tank, and the boost ends by itself: MaxSpeed
        // falls back to 120 and the flame goes off.
        string screen = game.Play("press btnFull\nwait 4");
        Assert.Equal(120f, Car.MaxSpeed);
        Assert.False(Car.flame.activeSelf);
        Assert.Contains("imgFull 0\n", screen);
        // Released and pressed again with the tank still empty: no boost, nothing taken twice.
        game.Play("release btnFull\npress btnFull\nrelease btnFull");
        Assert.Equal(120f, Car.MaxSpeed);
        Assert.False(Car.flame.activeSelf);
    }

    [Fact]
    public void HornSoundsAndTheCameraButtonGoesThroughTheFourViews()
    {
        using var game = new TestGame();
        Race(game);
        Assert.Contains("> sound: Car_Horn2", game.Play("press btnHorn\nrelease btnHorn"));
        (int, float, float, float)[] views = { (1, 4, 2, 4), (2, 5, 2, 4), (3, 4, 2, 4), (0, 3, 0, 1.5f) };
        // Indexed by camera index; point 2 belongs to GamePlay, not to the car.
        Transform[] points = { Car.cameraFollow1, Car.cameraFollow2, GamePlay.Instance.CameraFollow3, Car.cameraFollow3 };
        foreach (var view in views)
        {
            game.Play("press btnCamera\nrelease btnCamera");
            Assert.Equal(view, (GameMgr.Instance.currentCameraParentIndex, Car.bodyRotationY, Car.bodyRotationX, Car.bodyRotationZ));
            Assert.Same(points[view.Item1], Car.cameraContnier.parent);
        }
    }

    [Fact]
    public void PassingTrafficScoresWithCoinsAndNearMisses()
    {
        using var game = new TestGame();
        string screen = Race(game);
        // At the start exactly one AI car is active, since Single would throw otherwise; it sits
        // on one of the spawn lanes more than 90 units ahead.
        Assert.Contains("AI cars on the road: 1", screen);
        GameObject ai = Host.SceneObjects.Single(o => o.name.StartsWith("AICar") && o.activeSelf);
        Assert.Contains(ai.transform.position.x, SpawnParent.laneX);
        Assert.True(ai.transform.position.z > At.z + 90);
        // The left lane: two cars passed in the next lane, one two lanes away.
        screen = game.Play("press btnSteerLeft\nwait 1\nrelease btnSteerLeft\npress btnThrottleA\nwait 12");
        Assert.False(GameMgr.Instance.over);
        GameMgr mgr = GameMgr.Instance;
        // score counts all three cars passed, but miss counts only the two passed in the next
        // lane.
        Assert.Equal((3, 2), (mgr.score, mgr.miss));
        Assert.True(mgr.coins > 0);
        Assert.Contains("txtScore: 3", screen);
    }

    [Fact]
    public void CrashShowsTheOverScreenBanksTheCoinsAndKeepsTheBestScore()
    {
        using var game = new TestGame();
        Race(game);
        // The same drive as the passing test; with the fixed seed it ends in a crash within the
        // next 2 seconds.
        game.Play("press btnSteerLeft\nwait 1\nrelease btnSteerLeft\npress btnThrottleA\nwait 12");
        Assert.Contains("[OverView]\n  images: imgBroken\n", game.Do("wait 2"));
        GameMgr mgr = GameMgr.Instance;
        Assert.True(mgr.over && Car.CurrentSpeed == 0 && mgr.score == 3);
        // A second after the over screen appears the game pauses.
        Assert.Contains("== Play0 (paused)", game.Do("wait 1"));
        string screen = game.Do("tap btnCancel");
        // Distance and high-speed time are rounded to one decimal, as the screen shows them.
        string expected = string.Format("txtScore: 3, txtCoins: {0}, txtHightScore: 3, txtDistance: {1}, txtMiss: 2, txtHighSpeed: {2}",
            mgr.coins, Math.Round(mgr.distance, 1), Math.Round(mgr.highSpeedAll, 1));
        Assert.Contains(expected, screen);
        Assert.True(mgr.coins > 0 && mgr.distance > 0.3 && mgr.highSpeedAll > 8);
        // The run's coins are added to the starting 5000, and 3 is stored as the best score.
        Assert.Equal((5000 + mgr.coins, 3), (game.Player.Coins, game.Player.Score0));
    }

    [Fact]
    public void FreeLifeContinuesTheRun()
    {
        using var game = new TestGame();
        Race(game);
        Crash(game);
        string screen = game.Do("tap btnFree");
        // A watched rewarded video clears the over state and unpauses the run.
        Assert.Contains("> [SDK] rewarded video watched", screen);
        Assert.DoesNotContain("[OverView]", screen);
        Assert.DoesNotContain("(paused)", screen);
        Assert.False(GameMgr.Instance.over);
        float z = At.z;
        game.Play("press btnThrottleA\nwait 2");
        Assert.True(At.z > z + 5);
        // Continuing does not bank the run's coins, so the total stays at 5000.
        Assert.Equal(5000, game.Player.Coins);
    }

    [Fact]
    public void FreeLifeTakenAtOnceOnALaterCrashKeepsTheRunGoing()
    {
        using var game = new TestGame();
        Race(game);
        Crash(game);
        game.Play("tap btnFree\npress btnThrottleA\nwait 1");
        SendAICar();
        string screen = game.Do("wait 0.3");
        // On a later crash the over screen shows first without btnFree; the buttons appear a
        // second later.
        Assert.Contains("[OverView]", screen);
        Assert.DoesNotContain("btnFree", screen);
        Assert.Contains("buttons: btnFree, btnCancel", game.Do("wait 1"));
        game.Do("tap btnFree");
        float z = At.z;
        screen = game.Play("press btnThrottleA\nwait 2");
        Assert.DoesNotContain("(paused)", screen);
        Assert.True(At.z > z + 5);
    }

    [Fact]
    public void OverRestartStartsFromZeroAndMenuLeadsToANewRunThatCanCrashAgain()
    {
        using var game = new TestGame();
        Race(game);
        // Driving first gives the restart a distance and position to reset.
        game.Play("press btnThrottleA\nwait 5");
        Crash(game);
        string screen = game.Play("tap btnCancel\ntap btnRestart\nwait 1");
        Assert.Contains("== Play0\n", screen);
        Assert.Contains("txtScore: 0", screen);
        Assert.Contains("at (-1.5, 0.0, 0.0)", screen);
        // Restart puts the time back to 60 even outside timer mode.
        Assert.Equal((0, 60, false), (GameMgr.Instance.score, GameMgr.Instance.time, GameMgr.Instance.over));
        Crash(game);
        screen = game.Play("tap btnCancel\ntap btnMenu\nwait 1");
        Assert.Contains("== Garage\n[CarsView]", screen);
        Race(game, fromMenu: false);
        Crash(game);
    }

    [Fact]
    public void OverScreenButtonsReachTheStandInsAndFreeCoinsAreCredited()
    {
        using var game = new TestGame();
        game.Player.Score0 = 42;
        Race(game);
        Crash(game);
        game.Do("tap btnCancel");
        // The leaderboard and achievements calls report the saved best score of 42.
        Assert.Contains("> [SDK] leaderboard 1: score 42", game.Do("tap btnRank"));
        Assert.Contains("> [SDK] achievements: score 42", game.Do("tap btnLevel"));
        Assert.Contains("> [SDK] rate game", game.Do("tap btnRate"));
        Assert.Contains("> [SDK] share game", game.Do("tap btnShare"));
        Assert.Contains("> [SDK] open store page", game.Do("tap btnTG"));
        Assert.Contains("> [SDK] rewarded video watched: 500 coins", game.Do("tap btnGetFreeCoins"));
        // The 500 reward coins are added to the 5000 start.
        Assert.Equal(5500, game.Player.Coins);
        // The over screen is still shown after all these buttons.
        Assert.Contains("[OverView]", game.Do("wait 1"));
    }

    [Fact]
    public void TimerCountsDownEndsTheRunWithoutCrashAndTheNextTimerRunStartsAt60()
    {
        using var game = new TestGame();
        Race(game, timer: true);
        Assert.Contains("txtTime: 59", game.Do("wait 0.5"));
        // Setting the time directly skips most of the countdown.
        GameMgr.Instance.time = 2;
        string screen = game.Do("wait 2");
        Assert.Contains("== Play0 (paused)", screen);
        Assert.Contains("txtTime: 0", screen);
        Assert.Contains("[OverView]\n  texts: txtScore: 0", screen);
        Assert.DoesNotContain("btnFree", screen);
        // Running out of time ends the run without setting over, and no free life is offered.
        Assert.False(GameMgr.Instance.over);

        screen = game.Play("tap btnMenu\nwait 1");
        Assert.Contains("[CarsView]", screen);
        Race(game, fromMenu: false);
        // The Timer mode is kept for the next run without tapping btnType2 again.
        Assert.Equal(Map.Type.Timer, MapManager.Instance.currentMap.type);
        screen = game.Do("wait 1");
        Assert.Contains("txtTime: 59", screen);
        Assert.DoesNotContain("[OverView]", screen);
    }

    [Fact]
    public void PauseFreezesTimeResumesAndSetsSoundMirrorsCameraControlsRestartsAndGoesToMenu()
    {
        using var game = new TestGame();
        Race(game, timer: true);
        game.Do("press btnThrottleA");
        // The pause view shows only after a short delay, not on the tap itself.
        Assert.DoesNotContain("[PauseView]", game.Do("tap btnPause"));
        string screen = game.Do("wait 0.2");
        Assert.Contains("== Play0 (paused)", screen);
        Assert.Contains("[PauseView]", screen);
        Vector3 at = At;
        // The time shown is captured to check that it does not change while paused.
        string time = screen.Split("txtTime: ")[1].Split('\n')[0];
        screen = game.Do("wait 2");
        Assert.Equal(at, At);
        Assert.Contains("txtTime: " + time, screen);

        Assert.Contains("== Play0\n[GameView]", game.Do("tap btnResume"));
        // The throttle is still held, so the car moves again as soon as the game resumes.
        Assert.True(At.z > at.z);

        game.Play("tap btnPause\nwait 0.3\ntap btnShowSet\ntap btnSound");
        Assert.True(SetManager.Instance.SoundMute);
        game.Do("tap btnMirrors");
        Assert.False(Car.backCamera.activeSelf);
        game.Play("pick dropCamera 3\npick dropControl 0\ntap btnCloseSet");
        Assert.Equal((3, 4f), (GameMgr.Instance.currentCameraParentIndex, Car.bodyRotationY));
        screen = game.Do("tap btnResume");
        // With tilt control the steer buttons are gone and the throttle and brake buttons change
        // to their G variants.
        Assert.Contains("buttons: btnFull, btnBrakeG, btnThrottleG, btnHorn, btnCamera, btnPause", screen);
        // With sound muted the horn plays no sound.
        Assert.DoesNotContain("> sound", game.Play("press btnHorn\nrelease btnHorn"));

        screen = game.Play("tap btnPause\nwait 0.3\ntap btnRestart\nwait 1.5");
        Assert.Contains("at (-1.5, 0.0, 0.0)", screen);
        // A restart from pause brings the timer back to 60.
        Assert.Contains("txtTime: 59", game.Do("wait 1"));
        Assert.Contains("== Garage\n[CarsView]", game.Play("tap btnPause\nwait 0.3\ntap btnMenu\nwait 1"));
    }
}
