/*
 * Drives the map selection screen. Clicks on the world map buttons and instance type buttons
 * become SelectedMap or SelectedType events carrying the index 0 to 3, and the play, next, back,
 * lock, coin and shop buttons become their own events. Methods called from outside move the
 * highlight backgrounds onto the chosen button, write coin, ticket, price and score text, show or
 * hide lock buttons, and swap between the imgScene and imgType pages. The car container is hidden
 * while this panel is up and shown again when it is hidden.
 */
using UnityEngine;
using UnityEngine.UI;

public class MapView : ViewMono
{

    public GameObject load;
    /// <summary>
    /// 世界地图 btMapPojo
    /// </summary>
    public const string btnMap0 = "btnMap0";
    public const string btnMap1 = "btnMap1";
    public const string btnMap2 = "btnMap2";
    public const string btnMap3 = "btnMap3";
    /// <summary>
    ///  副本地图 btnMapPojo
    /// </summary>
    public const string btnType0 = "btnType0";
    public const string btnType1 = "btnType1";
    public const string btnType2 = "btnType2";
    public const string btnType3 = "btnType3";
    /// <summary>
    /// play,back,next
    /// </summary>
    public const string btnPlay = "btnPlay";
    public const string btnNext = "btnNext";
    public const string btnBack = "btnBack";
    /// <summary>
    /// 返回全地图返回按钮
    /// </summary>
    public const string btnBack1 = "btnBack1";
    /// <summary>
    /// 没有买地图的锁
    /// </summary>
    public const string btnLocked0 = "btnLocked0";
    /// <summary>
    /// 有钱点击打开地图
    /// </summary>
    public const string btnLocked1 = "btnLocked1";
    /// <summary>
    /// 获得免费coins
    /// </summary>
    public const string btnGetFreeCoins = "btnGetFreeCoins";
    /// <summary>
    /// 车
    /// </summary>
    public GameObject carContatiner;
    protected override void Awake()
    {
        base.Awake();
        this.gameObject.AddComponent<MapViewPresenter>();
    }
    public override void ShowPanel()
    {
        base.ShowPanel();
        // ShowPanel and HidePanel set the car container to opposite states, so it is visible only
        // while this panel is not.
        carContatiner.SetActive(false);
    }
    public override void HidePanel()
    {
        base.HidePanel();
        carContatiner.SetActive(true);
    }
    protected override bool HandButton(GameObject btn)
    {
        if (base.HandButton(btn))
        {
            return true;
        }
        switch (btn.name)
        {
            case btnMap0:
                OnSendMessage(ViewEvent.SelectedMap, 0);
                break;
            case btnMap1:
                OnSendMessage(ViewEvent.SelectedMap, 1);
                break;
            case btnMap2:
                OnSendMessage(ViewEvent.SelectedMap, 2);
                break;
            case btnMap3:
                OnSendMessage(ViewEvent.SelectedMap, 3);
                break;
            case btnType0:
                OnSendMessage(ViewEvent.SelectedType, 0);
                break;
            case btnType1:
                OnSendMessage(ViewEvent.SelectedType, 1);
                break;
            case btnType2:
                OnSendMessage(ViewEvent.SelectedType, 2);
                break;
            case btnType3:
                OnSendMessage(ViewEvent.SelectedType, 3);
                break;
            case btnPlay:
                OnSendMessage(ViewEvent.LoadScene);
                break;
            case btnNext:
                OnSendMessage(ViewEvent.Next);
                break;
            case btnBack:
                OnSendMessage(ViewEvent.Back);
                break;
            // Handled locally with no event: it only returns from the type page to the scene page.
            case btnBack1:
                ShowImgScene();
                break;
            case btnLocked0:
                OnSendMessage(ViewEvent.Locked, 0);
                break;
            case btnLocked1:
                OnSendMessage(ViewEvent.Locked, 1);
                break;
            case btnGetFreeCoins:
                // freeType is set on the shared GameMgr before the event, so it holds FreeCar when
                // FreeCoins is handled; OverView and PauseView set FreeLife or FreeMap for their
                // own buttons.
                GameMgr.Instance.freeType = Free.FreeCar;
                OnSendMessage(ViewEvent.FreeCoins);
                break;
            // Unlike the other cases, this name has no constant.
            case "btnGetCoins":
                OnSendMessage(ViewEvent.OpenShop);
                break;
        }
        return true;
    }
    /// <summary>
    /// 背景底的位置
    /// </summary>
    /// <param name="i"></param>
    public void SetMapBgPos(int i)
    {
        // Moves imgMapbg onto the world position of btnMap{i}; i = 2 looks up btnMap2, and an i
        // with no matching button throws KeyNotFoundException.
        ImgDict["imgMapbg"].rectTransform.position = ButtonDict["btnMap" + i].GetComponent<RectTransform>().position;
    }
    public void SetMapBg2Pos(int i)
    {
        // Same as SetMapBgPos, but places imgMapbg2 over btnType{i}.
        ImgDict["imgMapbg2"].rectTransform.position = ButtonDict["btnType" + i].GetComponent<RectTransform>().position;
    }
    public void UpdatePlayCoins(int coins)
    {
        TextDict["txtPlayerCoins"].text = coins.ToString();
    }

    public void UpdatePlayerTickets(int tickets)
    {
        TextDict["txtPlayerTickets"].text = tickets.ToString();
    }
    /// <summary>
    /// true关闭显示,false打开显示
    /// </summary>
    /// <param name="id"></param>
    /// <param name="b"></param>
    public void UpdateImgLocked(int id, bool b)
    {
        // b goes straight to SetActive, so true makes btnLocked{id} visible and false hides it.
        ButtonDict["btnLocked" + id].gameObject.SetActive(b);
    }
    public void UpdateTextPrice(int id, int price)
    {
        // id picks txtMapPrice{id}; a missing text throws KeyNotFoundException, and the same holds
        // for txtTypeScore{id} below.
        TextDict["txtMapPrice" + id].text = price.ToString();
    }
    public void UpdateTextScore(int id, int score)
    {
        TextDict["txtTypeScore" + id].text = score.ToString();
    }
    /// <summary>
    /// ShowImgType and ShowImgScene each activate one of the two pages and deactivate the other.
    /// </summary>
    public void ShowImgType()
    {
        ImgDict["imgType"].gameObject.SetActive(true);
        ImgDict["imgScene"].gameObject.SetActive(false);
    }

    public void ShowImgScene()
    {
        ImgDict["imgScene"].gameObject.SetActive(true);
        ImgDict["imgType"].gameObject.SetActive(false);
    }
}
