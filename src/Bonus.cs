using System.Collections;
using UnityEngine;

/// <summary>
/// The slot machine on the bonus panel. A spin lasts 2 seconds, then pays a random coin prize.
/// </summary>
public class Bonus : MonoBehaviour
{
    static readonly int[] prizes = { 100, 200, 300, 500, 1000, 2000 };

    public bool IsOK = true;

    public void StartBonusGame()
    {
        IsOK = false;
        // Runs on the presenter, so closing the bonus panel mid-spin still pays the ticket's prize.
        CarsViewPresenter.Instance.StartCoroutine(Spin());
    }

    IEnumerator Spin()
    {
        yield return new WaitForSeconds(2f);
        int coins = prizes[Random.Range(0, prizes.Length)];
        PlayerManager.Instance.AddCoins(coins);
        CarsViewPresenter.Instance.UpdateCoin();
        TipViewPresenter.Instance.UpdateTipMessage("Got " + coins + " Coins");
        IsOK = true;
    }
}
