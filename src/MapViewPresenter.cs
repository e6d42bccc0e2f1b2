/*
 * Drives map and mode selection, which is opened from car selection. ShowScene fills every map
 * slot with its lock state and price and highlights the current map. Next moves to the mode page,
 * where SelectedType writes the chosen mode onto MapManager.currentMap. LoadScene then loads the
 * scene named after the map's Id. The GameMgr police flag is cleared by ShowPanel and by each mode
 * choice, and set again only for mode One.
 */
using UnityEngine;
using UnityEngine.UI;
using DoozyUI;
using System.Collections;
using UnityEngine.SceneManagement;

public class MapViewPresenter : ViewPresenterMono<MapViewPresenter, MapView>
{
    protected override void Execute(ViewEvent ve, object o)
    {
        switch (ve)
        {
            case ViewEvent.Next:
                ShowType();//开启第二个div
                break;
            case ViewEvent.LoadScene:
                GameManager.LoadGame();
                // Police is set for mode One here as well, so a map left at mode One without a
                // SelectedType click still starts with it after ShowPanel cleared it.
                if(MapManager.Instance.currentMap.type==Map.Type.One)
                {
                    GameMgr.Instance.police = true;
                }
                StartCoroutine(Load());
                break;
            case ViewEvent.Back:
                HidePanel();
                ViewPresenterMono<CarsViewPresenter, CarsView>.Instance.ShowPanel();
                break;
            case ViewEvent.SelectedMap:
                SelectedMap((int)o);
                break;
            case ViewEvent.SelectedType:
                SelectedType((int)o);
                break;
            case ViewEvent.Locked:
                UnLockedMap((int)o);
                break;
            case ViewEvent.FreeCoins:
                GameManager.GetFreeCoint();
                break;
            case ViewEvent.OpenShop:
                ViewPresenterMono<ShopViewPresenter, ShopView>.Instance.ShowPanel();
                HidePanel();
                break;
        }
        SoundManager.Instance.PlayAudio("click");
    }

    /// <summary>
    /// Buys map i for its Price. Success also makes it the current map and refreshes its lock icon
    /// and the coin label, while failure only shows the tip. An index outside mapList throws before
    /// any coins are taken.
    /// </summary>
    void UnLockedMap(int i)
    {
            if (PlayerManager.Instance.GetCoins(MapManager.Instance.mapList[i].Price))
            {
                MapManager.Instance.currentMap = MapManager.Instance.mapList[i];
                MapManager.Instance.currentMap.Locked = false;
                ViewComponent.UpdateImgLocked(i, MapManager.Instance.mapList[i].Locked);
                ViewComponent.UpdatePlayCoins(PlayerManager.Instance.player.Coins);
            }
            else
            {
                ViewPresenterMono<TipViewPresenter, TipView>.Instance.UpdateTipMessage("NOT Enough Coins");
            } 
    }

    void SelectedMap(int i)
    {
        // A locked map cannot be selected, and currentMap and the highlight stay as they were.
        if(MapManager.Instance.mapList[i].Locked)
        {
            ViewPresenterMono<TipViewPresenter, TipView>.Instance.UpdateTipMessage("UnLocked");
        }
        else
        {
            MapManager.Instance.currentMap = MapManager.Instance.mapList[i];
            ViewComponent.SetMapBgPos(i);

        }
    }

    void SelectedType(int i)
    {
        ViewComponent.SetMapBg2Pos(i);
        // Cleared before the switch so only index 0 (mode One) leaves it true. An index outside 0
        // to 3 still moves the highlight and clears police, but keeps the map's current type.
        GameMgr.Instance.police = false;
        switch (i)
        {
            case 0:
                MapManager.Instance.currentMap.type = Map.Type.One;
                GameMgr.Instance.police = true;
                break;
            case 1:
                MapManager.Instance.currentMap.type = Map.Type.Two;
                break;
            case 2:
                MapManager.Instance.currentMap.type = Map.Type.Timer;
                break;
            case 3:
                MapManager.Instance.currentMap.type = Map.Type.No;
                break;
            default:
                break;
        }
    }

    public override void ShowPanel()
    {
        base.ShowPanel();
        UpdateCoins();
        UpdateTickets();
        // Clears the police flag every time the screen opens. SelectedType or LoadScene sets it
        // again.
        GameMgr.Instance.police = false;
    }

    public void ShowScene()
    {
       
        ViewComponent.UpdatePlayCoins(PlayerManager.Instance.player.Coins);
        for (int i = 0; i < MapManager.Instance.mapList.Count; i++)
        {
            ViewComponent.UpdateImgLocked(i, MapManager.Instance.mapList[i].Locked);
            ViewComponent.UpdateTextPrice(i, MapManager.Instance.mapList[i].Price);
        }
        ViewComponent.ShowImgScene();
        // The current map's Id doubles as the highlight index, which SelectedMap fills with list
        // positions, so Ids have to match positions in mapList.
        ViewComponent.SetMapBgPos(MapManager.Instance.currentMap.Id);
        
    }

    public void ShowType()
    {
        ViewComponent.UpdateTextScore(0, PlayerManager.Instance.player.Score0);
        ViewComponent.UpdateTextScore(1, PlayerManager.Instance.player.Score1);
        ViewComponent.UpdateTextScore(2, PlayerManager.Instance.player.Score2);
        ViewComponent.ShowImgType();
        // The mode highlight is placed at the integer value of the current map's type.
        ViewComponent.SetMapBg2Pos((int)MapManager.Instance.currentMap.type);
    }

    public void UpdateCoins()
    {
        ViewComponent.UpdatePlayCoins(PlayerManager.Instance.player.Coins);
    }
    public void UpdateTickets()
    {
        ViewComponent.UpdatePlayerTickets(PlayerManager.Instance.player.Tickets);
    }

    /// <summary>
    /// Waits 0.2 s, shows the loading overlay, waits another second, then loads "Play" plus the map
    /// Id, so a map with Id 2 loads the scene "Play2".
    /// </summary>
    IEnumerator Load()
    {
        yield return new WaitForSeconds(0.2f);
        ViewComponent.load.gameObject.SetActive(true);
        yield return new WaitForSeconds(1.0f);
        SceneManager.LoadScene("Play" + MapManager.Instance.currentMap.Id);
    }
}
