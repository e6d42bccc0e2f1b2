/*
 * Runs the in-race HUD. Awake attaches a GameInfoViewPresenter. Start records the scene positions
 * of three HUD images as layout slots, then shows the timer image only on Timer maps. Whenever the
 * high-speed or timer image is shown or hidden, UpdateUIPos repacks the visible images into the
 * top slots so no gap is left.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameInfoView : ViewMono
{
    /// <summary>
    /// Slot positions are taken from the scene layout in Start, before any image has been moved.
    /// </summary>
    Vector3 onePos;
    Vector3 twoPos;
    Vector3 threePos;
    protected override void Awake()
    {
        base.Awake();
        gameObject.AddComponent<GameInfoViewPresenter>();
    }
    public void Start()
    {
        onePos = ImgDict["imgHighSpeed"].transform.position;
        twoPos = ImgDict["imgTime"].transform.position;
        threePos = ImgDict["imgSpeedBG"].transform.position;
        ShowTimeOrDisantce(MapManager.Instance.currentMap.type == Map.Type.Timer);
    }
    public Color ImgTimeBgColor
    {
        set
        {
            ImgDict["imgTime"].color = value;
        }
    }

    public int Score
    {
        set
        {
            TextDict["txtScore"].text = value.ToString();
            // Turning the object off and on again re-runs its components' OnEnable each time the
            // score is set.
            TextDict["txtPassScore"].gameObject.SetActive(false);
            TextDict["txtPassScore"].gameObject.SetActive(true);
        }
    }

    //显示最高时速
    public void ShowOrHideHighSpeed(bool b)
    {
        if (b)
        {
            if (!ImgDict["imgHighSpeed"].gameObject.activeSelf)
            {
                ImgDict["imgHighSpeed"].gameObject.SetActive(b);
            }
        }
        else if (ImgDict["imgHighSpeed"].gameObject.activeSelf)
        {
            ImgDict["imgHighSpeed"].gameObject.SetActive(b);
        }
        UpdateUIPos();
    }
    //显示时间界面
    public void ShowTimeOrDisantce(bool b)
    {
        ImgDict["imgTime"].gameObject.SetActive(b);
        UpdateUIPos();
    }

    public void UpdateUIPos()
    {
        // Visible images fill the slots from the first one down. Example: high speed hidden and
        // timer shown → timer takes slot one and the speed background takes slot two.
        if (ImgDict["imgHighSpeed"].gameObject.activeSelf && ImgDict["imgTime"].gameObject.activeSelf)
        {
            ImgDict["imgHighSpeed"].transform.position = onePos;
            ImgDict["imgTime"].transform.position = twoPos;
            ImgDict["imgSpeedBG"].transform.position = threePos;
        }
        else if (ImgDict["imgHighSpeed"].gameObject.activeSelf && !ImgDict["imgTime"].gameObject.activeSelf)
        {
            ImgDict["imgHighSpeed"].transform.position = onePos;
            ImgDict["imgSpeedBG"].transform.position = twoPos;
        }

        else if (!ImgDict["imgHighSpeed"].gameObject.activeSelf && ImgDict["imgTime"].gameObject.activeSelf)
        {
            ImgDict["imgTime"].transform.position = onePos;
            ImgDict["imgSpeedBG"].transform.position = twoPos;
        }
        else if (!ImgDict["imgHighSpeed"].gameObject.activeSelf && !ImgDict["imgTime"].gameObject.activeSelf)
        {
            ImgDict["imgSpeedBG"].transform.position = onePos;
        }
    }

}
