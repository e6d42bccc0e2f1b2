/*
 * Runs the shop screen. Clicks on btnShopItem0 through btnShopItem9 send a Shop event with the
 * item index, back sends Back, and the free coins button sets the reward to FreeCar before sending
 * FreeCoins. Awake caches the ticket and coin texts in public fields for outside use, and the car
 * at CarPos is hidden while the shop is shown.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopView : ViewMono
{
    public Transform CarPos;
    [HideInInspector]
    public Text txtPlayerTickets;
    [HideInInspector]
    public Text txtPlayerCoins;
    protected override void Awake()
    {
        base.Awake();
        // Read after base.Awake has filled TextDict; a missing name throws KeyNotFoundException.
        txtPlayerTickets = TextDict["txtPlayerTickets"];
        txtPlayerCoins = TextDict["txtPlayerCoins"];
        this.gameObject.AddComponent<ShopViewPresenter>();
    }

    public override void ShowPanel()
    {
        base.ShowPanel();
        CarPos.gameObject.SetActive(false);
    }
    public override void HidePanel()
    {
        base.HidePanel();
        CarPos.gameObject.SetActive(true);
    }

    protected override bool HandButton(GameObject btn)
    {
        switch (btn.name)
        {
            case "btnBack":
                OnSendMessage(ViewEvent.Back);
                break;
            // Each item button passes its own digit, so btnShopItem3 sends 3.
            case "btnShopItem0":
                OnSendMessage(ViewEvent.Shop, 0);
                break;
            case "btnShopItem1":
                OnSendMessage(ViewEvent.Shop, 1);
                break;
            case "btnShopItem2":
                OnSendMessage(ViewEvent.Shop, 2);
                break;
            case "btnShopItem3":
                OnSendMessage(ViewEvent.Shop, 3);
                break;
            case "btnShopItem4":
                OnSendMessage(ViewEvent.Shop, 4);
                break;
            case "btnShopItem5":
                OnSendMessage(ViewEvent.Shop, 5);
                break;
            case "btnShopItem6":
                OnSendMessage(ViewEvent.Shop, 6);
                break;
            case "btnShopItem7":
                OnSendMessage(ViewEvent.Shop, 7);
                break;
            case "btnShopItem8":
                OnSendMessage(ViewEvent.Shop, 8);
                break;
            case "btnShopItem9":
                OnSendMessage(ViewEvent.Shop, 9);
                break;
            case "btnGetFreeCoins":
                GameMgr.Instance.freeType = Free.FreeCar;
                OnSendMessage(ViewEvent.FreeCoins);
                break;
        }
        return true;
    }
}
