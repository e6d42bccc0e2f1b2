/// <summary>
/// Runs the shop panel. Showing it hides the map and cars panels and refreshes the coin and ticket
/// labels; hiding it brings the cars panel back. Execute plays the click sound first, then routes
/// the Shop, Back and FreeCoins events. Item 0 trades 1000 coins for 1 ticket and item 4 trades
/// 10000 coins for 10; other indexes do nothing. Tickets are added only when PlayerManager.GetCoins
/// returns true, and otherwise a tip reports that coins are short.
/// </summary>
public class ShopViewPresenter : ViewPresenterMono<ShopViewPresenter, ShopView>
{
    public override void ShowPanel()
    {
        base.ShowPanel();
        MapViewPresenter.Instance.HidePanel();
        CarsViewPresenter.Instance.HidePanel();
        UpdateCoinsTickets();
    }

    public override void HidePanel()
    {
        base.HidePanel();
        CarsViewPresenter.Instance.ShowPanel();
    }

    protected override void Execute(ViewEvent ve, object o)
    {
        SoundManager.Instance.PlayAudio("click");
        switch (ve)
        {
            case ViewEvent.Shop:
                Shop((int)o);
                break;
            case ViewEvent.Back:
                HidePanel();
                break;
            case ViewEvent.FreeCoins:
                GameManager.GetFreeCoint();
                break;
        }
    }

    public void UpdateCoinsTickets()
    {
        ViewComponent.txtPlayerCoins.text = PlayerManager.Instance.player.Coins.ToString();
        ViewComponent.txtPlayerTickets.text = PlayerManager.Instance.player.Tickets.ToString();
    }

    private void Shop(int i)
    {
        switch (i)
        {
            case 0:
                BuyTickets(1, 1000);
                break;
            case 4:
                BuyTickets(10, 10000);
                break;
        }
    }

    private void BuyTickets(int tickets, int coins)
    {
        if (PlayerManager.Instance.GetCoins(coins))
        {
            PlayerManager.Instance.AddTickets(tickets);
            UpdateCoinsTickets();
        }
        else
        {
            TipViewPresenter.Instance.UpdateTipMessage("NOT Enough Coins");
        }
    }
}
