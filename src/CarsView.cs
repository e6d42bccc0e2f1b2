/*
 * Runs the car garage screen. Button presses are matched by object name and either forwarded as
 * ViewEvent messages through OnSendMessage or used to swap panels by activating and deactivating
 * images. Awake attaches a CarsViewPresenter, and Start caches the resting positions that later
 * tweens slide back to, so Lock, OnBtnShowUp and ShowPanel depend on Start having run. ShowCar
 * keeps one display copy of the selected car under CarPos. For the seven-day sign-in, ShowSign and
 * CalculateTime fill the shared h, m, s and dayNum fields; UpdateSignTime then counts them down
 * once a second until OnBtnSign stops it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DG.Tweening;


public class CarsView : ViewMono
{
    /// <summary>
    /// Each constant must equal the GameObject name of its button, because HandButton switches on
    /// btn.name.
    /// </summary>
    public const string btnBack = "btnBack";
    public const string btnNext = "btnNext";
    public const string btnNextCar = "btnNextCar";
    public const string btnPreCar = "btnPreCar";
    public const string btnBuyCar = "btnBuyCar";
    public const string btnColorClose = "btnColorClose";
    public const string btnUpSpeed = "btnUpSpeed";
    public const string btnUpBrake = "btnUpBrake";
    public const string btnUpFuel = "btnUpFuel";
    public const string btnUpAcc = "btnUpAcc";
    public const string btnColor = "btnColor";
    public const string btnUp = "btnUp";
    public const string btnShare = "btnShare";
    public const string btnRank = "btnRank";
    public const string btnLevel = "btnLevel";
    public const string btnSet = "btnSet";
    public const string btnTG = "btnTG";
    public const string btnBonus = "btnBonus";
    public const string btnBonusStart = "btnBonusStart";
    public const string btnBonusBack = "btnBonusBack";


    /// <summary>
    /// Colour swatch buttons; the colour each one applies is read from its own Image colour at
    /// click time.
    /// </summary>
    public const string btnColor1 = "btnColor1";
    public const string btnColor2 = "btnColor2";
    public const string btnColor3 = "btnColor3";
    public const string btnColor4 = "btnColor4";
    public const string btnColor5 = "btnColor5";
    public const string btnColor6 = "btnColor6";
    public const string btnColor7 = "btnColor7";
    public const string btnColor8 = "btnColor8";
    public const string btnColor9 = "btnColor9";
    public const string btnColor10 = "btnColor10";
    public const string btnApplyColor = "btnApplyColor";

    public const string btnRate = "btnRate";

    /// <summary>
    /// Parent of the display car. It is hidden whenever the sign-in or bonus panel covers the
    /// screen.
    /// </summary>
    public Transform CarPos;
    public Bonus bonus;

    /// <summary>
    /// Keys into TextDict; each value must match the name of a text object in the scene.
    /// </summary>
    string txtPlayerCoins = "txtPlayerCoins";
    string txtPlayerTickets = "txtPlayerTickets";

    string txtAccUpCoins = "txtAccUpCoins";
    string txtLevelAcc = "txtLevelAcc";
    string txtCurrentAcc = "txtCurrentAcc";
    string txtNextAcc = "txtNextAcc";

    string txtLevelFuel = "txtLevelFuel";
    string txtNextFuel = "txtNextFuel";
    string txtCurrentFuel = "txtCurrentFuel";
    string txtFuelUpCoins = "txtFuelUpCoins";

    string txtLevelBrake = "txtLevelBrake";
    string txtCurrentBrake = "txtCurrentBrake";
    string txtNextBrake = "txtNextBrake";
    string txtBrakeUpCoins = "txtBrakeUpCoins";

    string txtCurrentSpeed = "txtCurrentSpeed";
    string txtNextSpeed = "txtNextSpeed";
    string txtLevelSpeed = "txtLevelSpeed";
    string txtSpeedUpCoins = "txtSpeedUpCoins";



    string txtMaxFuel = "txtMaxFuel";
    string txtCarCoin = "txtCarCoin";
    string txtMaxSpeed = "txtMaxSpeed";
    string txtBrake = "txtBrake";
    string txtAcc = "txtAcc";

    /// <summary>
    /// Keys into ImgDict; imgUp, imgColor and imgBonus are the three overlay panels that the back
    /// button closes one layer at a time.
    /// </summary>
    string imgCarInfo = "imgCarInfo";
    string imgBonus = "imgBonus";
    string imgSpeed = "imgSpeed";
    string imgBrake = "imgBrake";
    string imgFuel = "imgFuel";
    string imgAcc = "imgAcc";
    string imgUp = "imgUp";
    string imgColor = "imgColor";

    /// <summary>
    /// Shown in place of the current value, next value and upgrade cost once a stat has reached its
    /// top level.
    /// </summary>
    string Max = "Max";
    /// <summary>
    /// At most one display car exists at a time, because ShowCar calls DestroyCar before creating a
    /// new one.
    /// </summary>
    [HideInInspector]
    public GameObject CurrCarObj;
    [SerializeField]
    GameObject objLock;
    [SerializeField]
    GameObject objUnLocked;

    /// <summary>
    /// Resting local positions captured in Start; the intro animations place each element at an
    /// offset and tween it back to these values.
    /// </summary>
    Vector3 btnBuyCarPos;
    RectTransform btnBuyCarRct;

    Vector3 imgUpPos;
    RectTransform imgUpRct;

    Vector3 imgCarInfoPos;
    RectTransform imgCarInfoRct;
    /// <summary>
    /// Position the car info panel moves to while the upgrade panel is open, read from the
    /// placeholder image imgCarInfoToPos.
    /// </summary>
    Vector3 imgCarInfoToUpPos;
    RectTransform btnNextRct;
    Vector3 btnNextPos;

    protected override void Awake()
    {
        base.Awake();
        gameObject.AddComponent<CarsViewPresenter>();

        // Resets timeScale to 1. UpdateSignTime waits with WaitForSeconds, which uses scaled time,
        // so a timeScale of 0 would freeze the countdown.
        Time.timeScale = 1;
    }
    void Start()
    {
        imgUpRct = ImgDict[imgUp].GetComponent<RectTransform>();
        imgUpPos = imgUpRct.localPosition;

        imgCarInfoRct = ImgDict[imgCarInfo].GetComponent<RectTransform>();
        imgCarInfoPos = imgCarInfoRct.localPosition;
        imgCarInfoToUpPos = ImgDict["imgCarInfoToPos"].GetComponent<RectTransform>().localPosition;

        btnBuyCarRct = ButtonDict[btnBuyCar].GetComponent<RectTransform>();
        btnBuyCarPos = btnBuyCarRct.localPosition;

        btnNextRct = ButtonDict[btnNext].GetComponent<RectTransform>();
        btnNextPos = btnNextRct.localPosition;
    }

    /// <summary>
    /// Write-only property that switches between the locked state (buy controls) and the unlocked
    /// state (upgrade and colour controls).
    /// </summary>
    public bool Lock
    {
        set
        {
            // A locked car cannot be taken forward, so Next is disabled while value is true.
            ButtonDict[btnNext].interactable = !value;
            // Returns early when the requested state is already showing, so the buy-button slide
            // does not replay on every UpdateInfo. Example: value true, objLock active,
            // objUnLocked inactive → return.
            if (objLock.activeSelf == value && objUnLocked.activeSelf != value)
            {
                return;
            }
            if (value)
            {
                // Places the buy button 200 units below its rest position, then tweens it back up
                // over 0.3 s.
                btnBuyCarRct.localPosition = new Vector3(btnBuyCarPos.x, btnBuyCarPos.y - 200, btnBuyCarPos.z);
                UIAnimation.Instance.TransfromPosition(btnBuyCarRct, btnBuyCarRct.localPosition, btnBuyCarPos, 0.3f);
                objLock.SetActive(true);
                objUnLocked.SetActive(false);
            }
            else
            {

                objUnLocked.SetActive(true);
                objLock.SetActive(false);
            }

        }
    }

    /// <summary>
    /// The base class gets the first chance to handle the button. Any name it does not claim falls
    /// through to the switch, and the method returns true even for names that match no case.
    /// </summary>
    protected override bool HandButton(GameObject btn)
    {
        if (base.HandButton(btn))
        {
            return true;
        }
        switch (btn.name)
        {
            // Back closes the topmost overlay in a fixed order: bonus, then colour, then upgrade.
            // It sends ViewEvent.Back only when none of them is open, so if several are active the
            // bonus panel is closed first.
            case btnBack:
                if (ImgDict[imgBonus].gameObject.activeSelf)
                {
                    ImgDict[imgBonus].gameObject.SetActive(false);
                    CarPos.gameObject.SetActive(true);
                    ButtonDict[btnNext].gameObject.SetActive(true);
                }
                else if (ImgDict[imgColor].gameObject.activeSelf)
                {
                    // Sends ColorRest before closing. Because imgColor is active here,
                    // OnBtnShowColor takes its hide branch and also restores the Pre/Next car
                    // buttons.
                    OnSendMessage(ViewEvent.ColorRest, null);
                    OnBtnShowColor();
                    ImgDict[imgCarInfo].gameObject.SetActive(true);
                    objUnLocked.gameObject.SetActive(true);

                    ButtonDict[btnNext].gameObject.SetActive(true);
                    ButtonDict[btnPreCar].gameObject.SetActive(true);
                    ButtonDict[btnNextCar].gameObject.SetActive(true);
                }
                else if (ImgDict[imgUp].gameObject.activeSelf)
                {
                    objUnLocked.gameObject.SetActive(true);

                    ButtonDict[btnNext].gameObject.SetActive(true);
                    ImgDict[imgUp].gameObject.SetActive(false);
                    ButtonDict[btnPreCar].gameObject.SetActive(true);
                    ButtonDict[btnNextCar].gameObject.SetActive(true);
                    // Slides the car info panel back from the upgrade-side position to its cached
                    // rest position.
                    UIAnimation.Instance.TransfromPosition(imgCarInfoRct, imgCarInfoRct.localPosition, imgCarInfoPos, 0.2f);
                }
                else
                {
                    OnSendMessage(ViewEvent.Back, null);
                }
                break;
            case btnNext:
                OnSendMessage(ViewEvent.Next, null);
                break;
            case btnNextCar:
                OnSendMessage(ViewEvent.NextCar, null);
                break;
            case btnPreCar:
                OnSendMessage(ViewEvent.PreCar, null);
                break;
            case btnBuyCar:
                OnSendMessage(ViewEvent.BuyCar, null);
                break;
            case "btnGetFreeCoins":
                // freeType is set before the FreeCoins message is sent.
                GameMgr.Instance.freeType = Free.FreeCar;
                OnSendMessage(ViewEvent.FreeCoins, null);
                break;
            case btnColorClose:
                // OnBtnShowColor toggles the colour panel; while that panel is open, this hides it
                // and restores the Pre/Next car buttons.
                OnSendMessage(ViewEvent.ColorRest, null);
                OnBtnShowColor();
                ImgDict[imgCarInfo].gameObject.SetActive(true);
                objUnLocked.gameObject.SetActive(true);
                ButtonDict[btnNext].gameObject.SetActive(true);
                break;
            case btnUpSpeed:
                // The Upgrade payload selects the stat: 0 speed, 1 brake, 2 fuel, 3 acceleration.
                OnSendMessage(ViewEvent.Upgrade, 0);
                break;
            case btnUpBrake:
                OnSendMessage(ViewEvent.Upgrade, 1);
                break;
            case btnUpFuel:
                OnSendMessage(ViewEvent.Upgrade, 2);
                break;
            case btnUpAcc:
                OnSendMessage(ViewEvent.Upgrade, 3);
                break;
            case btnColor:
                ImgDict[imgCarInfo].gameObject.SetActive(false);
                ButtonDict[btnPreCar].gameObject.SetActive(false);
                ButtonDict[btnNextCar].gameObject.SetActive(false);
                objUnLocked.gameObject.SetActive(false);
                // Apply stays disabled until SelectColor runs, so a colour cannot be applied
                // before one is picked.
                ButtonDict[btnApplyColor].interactable = false;
                OnSendMessage(ViewEvent.ShowColor, null);
                break;
            case btnUp:
                OnBtnShowUp();
                break;
            case btnColor1:
                // Recolouring a swatch's Image in the scene changes the colour sent, because the
                // colour is read from it at click time.
                SelectColor(ButtonDict[btnColor1].GetComponent<Image>().color);
                break;
            case btnColor2:
                SelectColor(ButtonDict[btnColor2].GetComponent<Image>().color);
                break;
            case btnColor3:
                SelectColor(ButtonDict[btnColor3].GetComponent<Image>().color);
                break;
            case btnColor4:
                SelectColor(ButtonDict[btnColor4].GetComponent<Image>().color);
                break;
            case btnColor5:
                SelectColor(ButtonDict[btnColor5].GetComponent<Image>().color);
                break;
            case btnColor6:
                SelectColor(ButtonDict[btnColor6].GetComponent<Image>().color);
                break;
            case btnColor7:
                SelectColor(ButtonDict[btnColor7].GetComponent<Image>().color);
                break;
            case btnColor8:
                SelectColor(ButtonDict[btnColor8].GetComponent<Image>().color);
                break;
            case btnColor9:
                SelectColor(ButtonDict[btnColor9].GetComponent<Image>().color);
                break;
            case btnColor10:
                SelectColor(ButtonDict[btnColor10].GetComponent<Image>().color);
                break;
            // Swatches 11–13 are matched by literal names because they have no constants.
            case "btnColor11":
                SelectColor(ButtonDict["btnColor11"].GetComponent<Image>().color);
                break;
            case "btnColor12":
                SelectColor(ButtonDict["btnColor12"].GetComponent<Image>().color);
                break;
            case "btnColor13":
                SelectColor(ButtonDict["btnColor13"].GetComponent<Image>().color);
                break;
            case btnApplyColor:
                OnSendMessage(ViewEvent.ApplyColor, null);
                break;
            case btnRate:
                OnSendMessage(ViewEvent.Rate, null);
                break;
            case btnShare:
                OnSendMessage(ViewEvent.Share, null);
                break;
            case btnRank:
                OnSendMessage(ViewEvent.Rank, null);
                break;
            case btnLevel:
                OnSendMessage(ViewEvent.Level, null);
                break;
            case btnSet:
                OnSendMessage(ViewEvent.Set, null);
                break;
            case btnTG:
                OnSendMessage(ViewEvent.Game2, null);
                break;
            case "btnGetCoins":
                OnSendMessage(ViewEvent.OpenShop, null);
                break;
            case "btnGetTicket":
                OnSendMessage(ViewEvent.OpenShop, null);
                break;
            case "btnShowSign":
                OnSendMessage(ViewEvent.ShowSign, null);
                break;
            // Each sign-in button sends its day index and closes the sign panel through OnBtnSign.
            // For day 0 the message is sent before the panel closes; for days 1–6 it is sent
            // after.
            case "btnSign0":
                OnSendMessage(ViewEvent.Sign, 0);
                OnBtnSign();
                break;
            case "btnSign1":
                OnBtnSign();
                OnSendMessage(ViewEvent.Sign, 1);
                break;
            case "btnSign2":
                OnBtnSign();
                OnSendMessage(ViewEvent.Sign, 2);
                break;
            case "btnSign3":
                OnBtnSign();
                OnSendMessage(ViewEvent.Sign, 3);
                break;
            case "btnSign4":
                OnBtnSign();
                OnSendMessage(ViewEvent.Sign, 4);
                break;
            case "btnSign5":
                OnBtnSign();
                OnSendMessage(ViewEvent.Sign, 5);
                break;
            case "btnSign6":
                OnBtnSign();
                OnSendMessage(ViewEvent.Sign, 6);
                break;
            case "btnSignClose":
                OnBtnSign();
                break;
            case btnBonus:
                // Opens the bonus panel and hides the car; btnBack's first branch reverses this.
                ShowBonus(true);
                break;
            case btnBonusStart:
                OnSendMessage(ViewEvent.Bonus, null);
                break;
        }
        return true;
    }

    public void UpdatePlayerCoin(int coin)
    {
        TextDict[txtPlayerCoins].text = coin.ToString();
    }
    public void UpdatePlayerTickets(int tickets)
    {
        TextDict[txtPlayerTickets].text = tickets.ToString();
        // The ticket count is written to two separate labels.
        TextDict["txtTickets"].text = tickets.ToString();

    }
    /// <summary>
    /// Replaces the display car with a fresh copy of the prefab at playShare[id]; id must be a
    /// valid index. The AudioListener is disabled so the copy does not add a second listener to the
    /// scene, and the Rigidbody is made kinematic so physics cannot move it. The copy is parented
    /// without keeping world position, then reset to unit scale at CarPos's origin.
    /// </summary>
    public void ShowCar(int id)
    {
        DestroyCar();
        CurrCarObj = Instantiate(GameContext.gameContext.playShare[id].gameObject);
        CurrCarObj.GetComponent<AudioListener>().enabled = false;
        CurrCarObj.GetComponent<Rigidbody>().isKinematic = true;
        CurrCarObj.transform.SetParent(CarPos, false);
        CurrCarObj.transform.localScale = Vector3.one;
        CurrCarObj.transform.localPosition = Vector3.zero;
    }
    /// <summary>
    /// These checks only avoid redundant SetActive calls on CarPos.
    /// </summary>
    public void ActiveDown()
    {
        if (!CarPos.gameObject.activeSelf)
        {
            CarPos.gameObject.SetActive(true);
        }
    }
    public void DisActiveDown()
    {
        if (CarPos.gameObject.activeSelf)
        {
            CarPos.gameObject.SetActive(false);
        }
    }
    public void UpdateInfo(Car car)
    {
        UpdateTextCarInfo(car);

        // Fill bars divide by fixed ceilings (201, 21, 11, 10); Image clamps fillAmount to the 0–1
        // range. Example: CurrentMaxSpeed 100 → 100/201 ≈ 0.50.
        ImgDict[imgSpeed].fillAmount = (car.CurrentMaxSpeed) / 201f;
        ImgDict[imgBrake].fillAmount = (car.CurrentBrake) / 21f;
        ImgDict[imgFuel].fillAmount = (car.CurrentFuel) / 11f;
        ImgDict[imgAcc].fillAmount = (car.CurrentAcc) / 10f;
        // Refreshing the info also closes the upgrade and colour panels and shows the info panel.
        // Lock is applied last so its slide animation starts from this state.
        ImgDict[imgUp].gameObject.SetActive(false);
        ImgDict[imgColor].gameObject.SetActive(false);
        ImgDict[imgCarInfo].gameObject.SetActive(true);

        Lock = car.Locked;
    }
    public void UpdateTextCarInfo(Car car)
    {
        // The summary labels always show current values; only the upgrade rows switch to Max.
        TextDict[txtCarCoin].text = car.price.ToString();

        TextDict[txtMaxSpeed].text = car.CurrentMaxSpeed.ToString();
        TextDict[txtMaxFuel].text = car.CurrentFuel.ToString();
        TextDict[txtBrake].text = car.CurrentBrake.ToString();
        TextDict[txtAcc].text = car.CurrentAcc.ToString();

        // Levels are stored zero-based and shown one-based. Example: SpeedLevel 0 → "1".
        TextDict[txtLevelSpeed].text = (car.SpeedLevel + 1).ToString();
        TextDict[txtLevelBrake].text = (car.BrakeLevel + 1).ToString();
        TextDict[txtLevelFuel].text = (car.FuelLevel + 1).ToString();
        TextDict[txtLevelAcc].text = (car.AccLevel + 1).ToString();
        // When a stat is at its top level, its current value, next value and cost all read Max.
        if (!car.SpeedMax)
        {
            TextDict[txtCurrentSpeed].text = car.CurrentMaxSpeed.ToString();
            TextDict[txtNextSpeed].text = car.NextMaxSpeed.ToString();
            TextDict[txtSpeedUpCoins].text = car.NextSpeedCoins.ToString();
        }
        else
        {
            TextDict[txtCurrentSpeed].text = Max;
            TextDict[txtNextSpeed].text = Max;
            TextDict[txtSpeedUpCoins].text = Max;
        }
        if (!car.BrakeMax)
        {
            TextDict[txtCurrentBrake].text = car.CurrentBrake.ToString();
            TextDict[txtNextBrake].text = car.NextBrake.ToString();
            TextDict[txtBrakeUpCoins].text = car.NextBrakeCoins.ToString();
        }
        else
        {
            TextDict[txtCurrentBrake].text = Max;
            TextDict[txtNextBrake].text = Max;
            TextDict[txtBrakeUpCoins].text = Max;
        }
        if (!car.FuelMax)
        {
            TextDict[txtCurrentFuel].text = car.CurrentFuel.ToString();
            TextDict[txtNextFuel].text = car.NextFuel.ToString();
            TextDict[txtFuelUpCoins].text = car.NextFuelCoins.ToString();
        }
        else
        {
            TextDict[txtCurrentFuel].text = Max;
            TextDict[txtNextFuel].text = Max;
            TextDict[txtFuelUpCoins].text = Max;
        }
        if (!car.AccMax)
        {
            TextDict[txtCurrentAcc].text = car.CurrentAcc.ToString();
            TextDict[txtNextAcc].text = car.NextAcc.ToString();
            TextDict[txtAccUpCoins].text = car.NextAccCoins.ToString();
        }
        else
        {
            TextDict[txtCurrentAcc].text = Max;
            TextDict[txtNextAcc].text = Max;
            TextDict[txtAccUpCoins].text = Max;
        }
    }
    public void DestroyCar()
    {
        // Destroy takes effect at the end of the frame, but the field is cleared at once so later
        // calls see that no car is present.
        if (null != CurrCarObj)
        {
            Destroy(CurrCarObj);
            CurrCarObj = null;
        }
    }

    public override void ShowPanel()
    {
        base.ShowPanel();
        // CarPos is re-enabled before the Next button slides in from 100 units to the right over
        // 0.2 s.
        ActiveDown();
        Vector3 posMove = new Vector3(btnNextPos.x + 100, btnNextPos.y, btnNextPos.z);
        UIAnimation.Instance.TransfromPosition(btnNextRct, posMove, btnNextPos, 0.2f);
    }
    public override void HidePanel()
    {

        // The display car is removed and CarPos hidden before the base hides the panel.
        DestroyCar();
        DisActiveDown();

        base.HidePanel();
    }
    void OnBtnShowUp()
    {
        // Hides the navigation buttons and raises the upgrade panel from 200 units below its rest
        // position. At the same time the car info panel moves to imgCarInfoToUpPos; btnBack moves
        // it back.
        objUnLocked.gameObject.SetActive(false);
        ButtonDict[btnNext].gameObject.SetActive(false);
        ButtonDict[btnPreCar].gameObject.SetActive(false);
        ButtonDict[btnNextCar].gameObject.SetActive(false);
        ImgDict[imgUp].gameObject.SetActive(true);
        imgUpRct.localPosition = new Vector3(imgUpPos.x, imgUpPos.y - 200, imgUpPos.z);
        UIAnimation.Instance.TransfromPosition(imgUpRct, imgUpRct.localPosition, imgUpPos, 0.3f);
        UIAnimation.Instance.TransfromPosition(imgCarInfoRct, imgCarInfoPos, imgCarInfoToUpPos, 0.3f);
    }
    public void OnBtnShowColor()
    {
        // Works as a toggle. Opening the panel hides navigation and disables Apply; closing it
        // restores only the Pre/Next car buttons.
        if (ImgDict[imgColor].gameObject.activeSelf)
        {
            ImgDict[imgColor].gameObject.SetActive(false);
            ButtonDict[btnPreCar].gameObject.SetActive(true);
            ButtonDict[btnNextCar].gameObject.SetActive(true);
        }
        else
        {
            ImgDict[imgColor].gameObject.SetActive(true);
            ButtonDict[btnPreCar].gameObject.SetActive(false);
            ButtonDict[btnNextCar].gameObject.SetActive(false);
            ButtonDict[btnNext].gameObject.SetActive(false);
            ButtonDict[btnApplyColor].interactable = false;
        }
    }
    //签到点击界面
    public void OnBtnSign()
    {
        // StopCoroutine with a string stops only coroutines started by name, which is how
        // StartUpdateSignTime starts UpdateSignTime.
        CarPos.gameObject.SetActive(true);
        ImgDict["imgSign"].gameObject.SetActive(false);
        StopCoroutine("UpdateSignTime");
    }
    //开始签到倒计时
    public void StartUpdateSignTime()
    {
        // Started by name so that OnBtnSign can stop it by the same name.
        StartCoroutine("UpdateSignTime");
    }
    //打开签到界面
    public void ShowSign(int num, bool b, DateTime last)
    {
        // num is the count of days already claimed. Slots below num show their claimed marker and
        // the rest show their countdown text; all claim buttons start hidden. Example: num 2 →
        // slots 0 and 1 marked, slots 2–6 show text. Day 0's button is shown directly when nothing
        // has been claimed.
        CarPos.gameObject.SetActive(false);
        ImgDict["imgSign"].gameObject.SetActive(true);
        for (int i = 0; i < 7; i++)
        {
            ButtonDict["btnSign" + i].gameObject.SetActive(false);
            TextDict["txtSign" + i].gameObject.SetActive(false);

            if (i < num)
            {
                ImgDict["imgGetSign" + i].gameObject.SetActive(true);
            }
            else
            {
                TextDict["txtSign" + i].gameObject.SetActive(true);
            }
        }
        if (num == 0)
        {
            ButtonDict["btnSign" + 0].gameObject.SetActive(true);
        }
        CalculateTime(last, num);
    }
    //更新签到状态
    public void CalculateTime(DateTime last, int num)
    {

        // dayNum is stored even when num > 6, which is the case where all seven days have been
        // claimed and there is nothing left to count down.
        dayNum = num;
        if (num > 6)
        {
            return;
        }
        now = DateTime.Now;
        // If at least one whole day has passed since the last claim, slot num becomes claimable
        // right away. Otherwise h, m and s are set to the time left until last's clock time comes
        // round again.
        if ((now - last).Days >= 1)
        {
            ButtonDict["btnSign" + num].gameObject.SetActive(true);
            TextDict["txtSign" + num].gameObject.SetActive(false);
        }
        else
        {

            // Hours are computed first; the minute and second steps below then borrow from them.
            // Example: last 10:30:20, now 14:45:50 → h = 24−14+10 = 20.
            if (now.Hour > last.Hour)
            {
                h = 24 - now.Hour + last.Hour;
            }
            else if (now.Hour < last.Hour)
            {
                h = last.Hour - now.Hour;
            }
            else
            {
                // Same hour: if now's minutes and seconds are earlier than last's, the target
                // falls within this hour (h 0); otherwise a full 24 hours remain.
                h = now.Minute * 60 + now.Second < last.Minute * 60 + last.Second ? 0 : 24;
            }

            // Borrows an hour when now's minute is past last's. Example continued: m = 60−45+30 =
            // 45, h = 19.
            if (now.Minute > last.Minute)
            {
                m = 60 - now.Minute + last.Minute;
                h--;
            }
            else
            {
                m = last.Minute - now.Minute;
            }

            // Borrows a minute, and an hour if the minutes were 0. Example continued: s = 60−50+20
            // = 30, m = 44, giving 19:44:30, the exact gap to 10:30:20 the next day.
            if (now.Second > last.Second)
            {
                s = 60 - now.Second + last.Second;
                m--;
                if (m < 0)
                {
                    m = 59;
                    h--;
                }
            }
            else
            {
                s = last.Second - now.Second;
            }
        }

    }

    /// <summary>
    /// Countdown state written by CalculateTime and decremented by UpdateSignTime; dayNum is the
    /// index of the next day to claim.
    /// </summary>
    DateTime now;
    int h;
    int m;
    int s;
    int dayNum;
    public IEnumerator UpdateSignTime()
    {
        // Runs until stopped by name; WaitForSeconds uses scaled time.
        while (true)
        {
            for (int i = dayNum; i < 7; i++)
            {
                // Each later slot shows 24 more hours than the one before it. Example: dayNum 2,
                // 19:44:30 → slot 2 "19:44:30", slot 3 "43:44:30". "00" pads to two digits, but
                // hours past 99 print in full.
                TextDict["txtSign" + i].text = (24 * (i - dayNum) + h).ToString("00") + ":" + m.ToString("00") + ":" + s.ToString("00");
            }
            // Decrements with borrow. When h drops below zero the wait is over: the claim button
            // for dayNum is shown, and the labels up to and including dayNum are hidden.
            s--;
            if (s < 0)
            {
                s = 59;
                m--;
                if (m < 0)
                {
                    m = 59;
                    h--;
                    if (h < 0)
                    {
                        if (dayNum < 7)
                        {
                            ButtonDict["btnSign" + dayNum].gameObject.SetActive(true);
                            for (int i = 0; i <= dayNum; i++)
                            {
                                TextDict["txtSign" + i].gameObject.SetActive(false);
                            }
                        }
                    }
                }
            }
            yield return new WaitForSeconds(1f);
        }
    }


    //选择颜色
    void SelectColor(Color secletColor)
    {
        // Enabling Apply here is the only step that re-enables it after the colour panel opens;
        // the colour itself travels as the ChangeColor payload.
        ButtonDict[btnApplyColor].interactable = true;
        OnSendMessage(ViewEvent.ChangeColor, secletColor);
    }

    //显示老虎机界面
    void ShowBonus(bool isShow)
    {
        // Shows or hides the bonus panel, with CarPos always in the opposite state.
        if (isShow)
        {
            CarPos.gameObject.SetActive(false);
            ImgDict[imgBonus].gameObject.SetActive(true);
        }
        else
        {
            CarPos.gameObject.SetActive(true);
            ImgDict[imgBonus].gameObject.SetActive(false);
        }
    }
}
