// Stand-ins for the platform and ad SDK: GameManager (store, leaderboards, achievements, rate,
// share, rewarded video), GameInterface (the game's callback for rewards) and Ads (interstitials).
// Each call prints what it would do, with its arguments, through Debug.Log.
using UnityEngine;

public static class GameManager
{
    /// <summary>Coins a rewarded video watched to the end pays.</summary>
    public const int FreeCoinsReward = 500;

    internal static GameInterface gameInterface;

    public static void SetPackage(string package)
    {
        Debug.Log("[SDK] package " + package);
    }

    public static void GameStart()
    {
        Debug.Log("[SDK] game start");
    }

    public static void GameOver()
    {
        Debug.Log("[SDK] game over");
    }

    public static void GamePause()
    {
        Debug.Log("[SDK] game pause");
    }

    public static void LoadGame()
    {
        Debug.Log("[SDK] load game");
    }

    public static void ExitGame()
    {
        Debug.Log("[SDK] exit game");
    }

    public static void ExitMenu()
    {
        Debug.Log("[SDK] exit to menu");
    }

    /// <summary>A rewarded video watched to the end: pays FreeCoinsReward to the registered game.</summary>
    public static void GetFreeCoint()
    {
        Debug.Log("[SDK] rewarded video watched: " + FreeCoinsReward + " coins");
        gameInterface.AddCoins(FreeCoinsReward);
    }

    public static void RateGame()
    {
        Debug.Log("[SDK] rate game");
    }

    public static void ShareOther()
    {
        Debug.Log("[SDK] share game");
    }

    public static void ShowLeaderboardsRequested(int score, int board)
    {
        Debug.Log("[SDK] leaderboard " + board + ": score " + score);
    }

    public static void ShowAchievementsRequested(int score)
    {
        Debug.Log("[SDK] achievements: score " + score);
    }

    public static void OpenDownload(string package)
    {
        Debug.Log("[SDK] open store page " + package);
    }
}

public abstract class GameInterface
{
    /// <summary>Registers gi as the game's callback for rewards.</summary>
    public void SetInterface(GameInterface gi)
    {
        GameManager.gameInterface = gi;
    }

    public abstract void AddCoins(int coins);
}

public class Ads
{
    public static Ads ads = new Ads();

    public void showAdMobInterstitialOnly()
    {
        Debug.Log("[Ads] interstitial shown");
    }
}
