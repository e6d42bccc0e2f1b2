/*
 * Builds in code the objects the game's scenes need. Register makes four car prefabs and one AI
 * car prefab through Host.Prefab, then registers Garage and two race scenes that share the Play
 * builder. Each builder starts with Common, then makes its views through View<T>: an always active
 * manager object carrying the view, whose non-public ViewObject field is set by reflection to a
 * child named "panel". Buttons, texts, images and dropdowns are created under that panel with the
 * exact names the views and Driver look up, and the order of views in a scene decides which one
 * starts first.
 */
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// What the Unity editor would hold: the car prefabs and the scenes "Garage", "Play0", "Play1",
/// with the children the views look up by name and the serialized fields set before Awake.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Index is the car id; every scene's GameContext gets this array, and GamePlay instantiates
    /// entry car.id.
    /// </summary>
    static PlayShare[] cars;
    /// <summary>
    /// The one prefab handed to each race scene's PoolW.
    /// </summary>
    static GameObject aiCar;

    /// <summary>Makes the prefabs and registers the scenes in build order (after each Host.Reset).</summary>
    public static void Register()
    {
        // Four prefabs, matching the four rows of GameData's car tables and carPrice; a fresh
        // array on every Register.
        cars = new PlayShare[4];
        for (int i = 0; i < cars.Length; i++)
        {
            // Copied so each closure keeps its own id even if Host.Prefab calls it later;
            // capturing i would see its final value.
            int id = i;
            cars[i] = Host.Prefab(() => Car(id)).GetComponent<PlayShare>();
        }
        // An AI car is only a named box; Driver counts objects by this name.
        aiCar = Host.Prefab(() => Box(new GameObject("AICar")).gameObject);
        Host.RegisterScene("Garage", Garage);
        Host.RegisterScene("Play0", Play);
        Host.RegisterScene("Play1", Play);
    }

    static GameObject Car(int id)
    {
        // Same "Car" + id naming as the Car class.
        var car = new GameObject("Car" + id);
        Transform t = car.transform;
        // Each prefab gets its own Material; GamePlay paints "_DiffuseColor" on the player's copy.
        car.AddComponent<PlayShare>().bodyMaterial = new Material();
        var control = car.AddComponent<LineCarControl>();
        control.rigi = car.AddComponent<Rigidbody>();
        // Kinematic until GameMgr.InitPlayer starts a run, so the garage's display cars stay put.
        control.rigi.isKinematic = true;
        // Colliding with this box is what LineCarControl.OnCollisionEnter turns into the end of a
        // run.
        control.collider = Box(car);
        car.AddComponent<AudioListener>();
        control.Body = Obj("Body", t);
        control.backCamera = Obj("backCamera", t);
        control.cameraFollow1 = Obj("cameraFollow1", t).transform;
        control.cameraFollow2 = Obj("cameraFollow2", t).transform;
        control.cameraFollow3 = Obj("cameraFollow3", t).transform;
        control.cameraContnier = Obj("cameraContnier", t).transform;
        // The Camera sits under cameraContnier; Driver names the holder above cameraContnier.
        Obj("Camera", control.cameraContnier);
        // Rear light and boost flame start hidden; braking and boosting switch them on.
        control.rearLight = Obj("rearLight", t, false);
        control.flame = Obj("flame", t, false);
        // The boost sound has its own source, apart from the engine's.
        control.fullAudioSource = Obj("boost", t).AddComponent<AudioSource>();
        GameObject engine = Obj("engine", t);
        control.lineCarAudio = engine.AddComponent<LineCarAudio>();
        control.lineCarAudio.source = engine.AddComponent<AudioSource>();
        return car;
    }

    static BoxCollider Box(GameObject go)
    {
        var box = go.AddComponent<BoxCollider>();
        // Width 2, height 1.5 and length 4.5 along z, the road's direction.
        box.size = new Vector3(2, 1.5f, 4.5f);
        return box;
    }

    /// <summary>Every scene starts with the GameContext, then the sound and UI animation managers.</summary>
    static void Common()
    {
        // GameContext is made first in every scene and shares the prefab array.
        new GameObject("GameContext").AddComponent<GameContext>().playShare = cars;
        var sound = new GameObject("SoundManager");
        var manager = sound.AddComponent<SoundManager>();
        sound.AddComponent<UIAnimation>();
        // Music and effects get separate sources under the SoundManager.
        manager.musicAudioCSource = Obj("music", sound.transform).AddComponent<AudioSource>();
        manager.effectAudioSource = Obj("effect", sound.transform).AddComponent<AudioSource>();
    }

    static void Garage()
    {
        Common();
        // CarPos is made under "Cars", so carPos.parent is the object MapView later gets as
        // carContatiner.
        Transform carPos = Obj("CarPos", Obj("Cars", null).transform).transform;
        Transform menuCarPoint = Obj("MenuCarPoint", null).transform;

        // Before the menu, so that CarsView.Start has run when MenuView.Start shows the cars.
        var carsView = View<CarsView>(out Transform p);
        carsView.CarPos = carPos;
        // Each name must match what CarsView looks up; other panels reuse names such as btnBack
        // and are told apart by which is active.
        Btns(p, "btnBack", "btnNext", "btnPreCar", "btnNextCar", "btnShare", "btnRank", "btnLevel", "btnSet", "btnTG",
            "btnRate", "btnBonus", "btnGetFreeCoins", "btnGetCoins", "btnGetTicket", "btnShowSign");
        Txts(p, "txtPlayerCoins", "txtPlayerTickets");
        Transform info = Img(p, "imgCarInfo");
        Txts(info, "txtMaxSpeed", "txtBrake", "txtMaxFuel", "txtAcc", "txtCarCoin");
        Imgs(info, "imgSpeed", "imgBrake", "imgFuel", "imgAcc");
        Img(p, "imgCarInfoToPos");
        GameObject locked = Obj("objLock", p);
        Btn(locked.transform, "btnBuyCar");
        GameObject unlocked = Obj("objUnLocked", p);
        Btns(unlocked.transform, "btnUp", "btnColor");
        // objLock and objUnLocked are non-public on CarsView, so they are set by reflection.
        Set(typeof(CarsView), carsView, "objLock", locked);
        Set(typeof(CarsView), carsView, "objUnLocked", unlocked);
        // The upgrade panel starts hidden; for "Speed" this makes btnUpSpeed, txtLevelSpeed,
        // txtCurrentSpeed, txtNextSpeed and txtSpeedUpCoins.
        Transform up = Img(p, "imgUp", false);
        foreach (string stat in new[] { "Speed", "Brake", "Fuel", "Acc" })
        {
            Btn(up, "btnUp" + stat);
            Txts(up, "txtLevel" + stat, "txtCurrent" + stat, "txtNext" + stat, "txt" + stat + "UpCoins");
        }
        Transform paint = Img(p, "imgColor", false);
        Btns(paint, "btnApplyColor", "btnColorClose");
        // Thirteen swatches become btnColor1 to btnColor13, each button tinted by an Image;
        // btnColor under objUnLocked stays a separate name.
        Color[] colors = { Color.red, Color.green, Color.blue, Color.yellow, Color.cyan, Color.magenta, Color.black,
            Color.gray, Color.white, new Color(1, 0.5f, 0), new Color(0.5f, 0, 1), new Color(0.5f, 0.25f, 0), new Color(1, 0.75f, 0.8f) };
        for (int i = 0; i < colors.Length; i++)
            Btn(paint, "btnColor" + (i + 1)).gameObject.AddComponent<Image>().color = colors[i];
        Transform sign = Img(p, "imgSign", false);
        Btn(sign, "btnSignClose");
        // Seven daily rewards, numbered 0 to 6, each with a hidden "got" image.
        for (int i = 0; i < 7; i++)
        {
            Btn(sign, "btnSign" + i);
            Txt(sign, "txtSign" + i);
            Img(sign, "imgGetSign" + i, false);
        }
        Transform bonus = Img(p, "imgBonus", false);
        // The Bonus script sits on the hidden bonus panel and is handed to CarsView.
        carsView.bonus = bonus.gameObject.AddComponent<Bonus>();
        Btn(bonus, "btnBonusStart");
        Txt(bonus, "txtTickets");

        // p is reused for each new view's panel.
        var menu = View<MenuView>(out p);
        menu.CarsCarPoint = carPos;
        menu.MenuCarPoint = menuCarPoint;
        Btns(p, "btnPlay", "btnShop", "btnMore", "btnExit", "btnGame1");

        var map = View<MapView>(out p);
        map.carContatiner = carPos.parent.gameObject;
        // Each loader view gets its own hidden "Loading" object.
        map.load = Load(p);
        Btns(p, "btnBack", "btnGetFreeCoins", "btnGetCoins");
        Txts(p, "txtPlayerCoins", "txtPlayerTickets");
        Transform scene = Img(p, "imgScene");
        Img(scene, "imgMapbg");
        // Two maps, matching the two entries of GameData.mapPrice.
        for (int i = 0; i < 2; i++)
        {
            Btns(scene, "btnMap" + i, "btnLocked" + i);
            Txt(scene, "txtMapPrice" + i);
        }
        Btn(scene, "btnNext");
        Transform type = Img(p, "imgType", false);
        Img(type, "imgMapbg2");
        // btnType0 to btnType3 match Map.Type's four values; the three score texts match Player's
        // Score0 to Score2.
        for (int i = 0; i < 4; i++)
            Btn(type, "btnType" + i);
        Txts(type, "txtTypeScore0", "txtTypeScore1", "txtTypeScore2");
        Btns(type, "btnPlay", "btnBack1");

        View<ShopView>(out p).CarPos = carPos;
        Btns(p, "btnBack", "btnGetFreeCoins");
        // The shop gets ten item buttons, btnShopItem0 to btnShopItem9.
        for (int i = 0; i < 10; i++)
            Btn(p, "btnShopItem" + i);
        Txts(p, "txtPlayerCoins", "txtPlayerTickets");

        View<ShareView>(out p).MenuCarPoint = menuCarPoint.gameObject;
        Btns(p, "btnLeft", "btnRight", "btnClose", "btnYes", "btnNo");
        Txt(p, "txtTitle");

        View<SetView>(out p);
        // The sound icon is a child of its button.
        Img(Btn(p, "btnSound").transform, "imgSound");
        Btn(p, "btnClose");

        // The tip view is the last view in both Garage and Play.
        View<TipView>(out p);
        Txt(p, "txtMessage");
    }

    static void Play()
    {
        Common();
        // InputSystem and PoolW sit on the GamePlay root, which is also the road start.
        var root = new GameObject("GamePlay");
        var play = root.AddComponent<GamePlay>();
        root.AddComponent<InputSystem>();
        root.AddComponent<PoolW>().aiCars = new[] { aiCar };
        play.CameraFollow3 = Obj("CameraFollow3", root.transform).transform;
        // Offset (0, 3, 8) read by the race scene.
        play.follow = new Vector3(0, 3, 8);
        play.spawnParent = new GameObject("SpawnParent").AddComponent<SpawnParent>();
        play.triggerScoreCar = new GameObject("TriggerScoreCar");

        View<GameView>(out Transform p);
        // InputSystem shows only one control set from these names at a time.
        Btns(p, "btnSteerLeft", "btnSteerRight", "btnFull", "btnBrakeW", "btnThrottleW", "btnBrakeG", "btnThrottleG",
            "btnThrottleA", "btnBrakeA", "btnHorn", "btnCamera", "btnPause");
        Img(p, "imgFull");

        // The info panel starts shown; every other panel starts hidden.
        View<GameInfoView>(out p, true);
        Txt(Img(p, "imgHighSpeed"), "txtHighSpeed");
        // The time text starts at "60".
        Txt(Img(p, "imgTime"), "txtTime", "60");
        Img(Img(p, "imgSpeedBG"), "imgSpeed");
        Txt(p, "txtScore", "0");
        Txt(p, "txtPassScore", "+1");

        var pause = View<PauseView>(out p);
        pause.load = Load(p);
        Btns(Img(p, "imgPause"), "btnResume", "btnMenu", "btnRestart", "btnShowSet", "btnTG", "btnLevel", "btnRank", "btnGetFreeCoins");
        Transform set = Img(p, "imgSet", false);
        Img(Btn(set, "btnMirrors").transform, "imgMirrors");
        Img(Btn(set, "btnSound").transform, "imgSound");
        Btn(set, "btnCloseSet");
        pause.dropCamera = Drop(set, "dropCamera", "view 0", "view 1", "view 2", "view 3");
        // Options keep InputSystem's control order: 0 tilt, 1 buttons, 2 wheel.
        pause.dropControl = Drop(set, "dropControl", "tilt", "buttons", "wheel");

        var over = View<OverView>(out p);
        over.load = Load(p);
        Img(p, "imgBroken");
        // The crash choice panel starts hidden.
        Btns(Img(p, "imgCrashed", false), "btnFree", "btnCancel");
        Transform end = Img(p, "imgOver", false);
        Btns(end, "btnRestart", "btnMenu", "btnRank", "btnLevel", "btnTG", "btnRate", "btnShare", "btnGetFreeCoins");
        Txts(end, "txtScore", "txtCoins", "txtHightScore", "txtDistance", "txtMiss", "txtHighSpeed");

        View<TipView>(out p);
        Txt(p, "txtMessage");
    }

    /// <summary>A manager object (always active) with the view; its ViewObject is the panel child.</summary>
    static T View<T>(out Transform panel, bool shown = false) where T : ViewMono, new()
    {
        // The manager object carries the view type's name, which Screen prints.
        var go = new GameObject(typeof(T).Name);
        T view = go.AddComponent<T>();
        panel = Obj("panel", go.transform, shown).transform;
        // The field is declared on ViewMono, so it is looked up there; a non-public lookup on T
        // would not reach a base class's private field.
        Set(typeof(ViewMono), view, "ViewObject", panel.gameObject);
        return view;
    }

    static void Set(Type type, object target, string field, object value)
    {
        // If no such field exists on exactly that type, GetField yields null and SetValue throws
        // NullReferenceException.
        type.GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
    }

    static GameObject Obj(string name, Transform parent, bool active = true)
    {
        var go = new GameObject(name);
        // false keeps local position values; a null parent makes a root object.
        go.transform.SetParent(parent, false);
        // Objects made inactive stay hidden until a view shows them.
        go.SetActive(active);
        return go;
    }

    static GameObject Load(Transform panel)
    {
        // Starts hidden with the text "Loading".
        GameObject load = Obj("load", panel, false);
        load.AddComponent<Text>().text = "Loading";
        return load;
    }

    static Button Btn(Transform parent, string name)
    {
        return Obj(name, parent).AddComponent<Button>();
    }

    static void Btns(Transform parent, params string[] names)
    {
        foreach (string name in names)
            Btn(parent, name);
    }

    static Dropdown Drop(Transform parent, string name, params string[] options)
    {
        var dropdown = Obj(name, parent).AddComponent<Dropdown>();
        // Options are added in order, so a dropdown value is its position in this list.
        foreach (string option in options)
            dropdown.options.Add(new Dropdown.OptionData(option));
        return dropdown;
    }

    static void Txt(Transform parent, string name, string text = "")
    {
        // Text starts empty unless a starting text is given.
        Obj(name, parent).AddComponent<Text>().text = text;
    }

    static void Txts(Transform parent, params string[] names)
    {
        foreach (string name in names)
            Txt(parent, name);
    }

    static Transform Img(Transform parent, string name, bool active = true)
    {
        GameObject go = Obj(name, parent, active);
        // Driver lists an Image only when its name has the ViewMono.IMG prefix.
        go.AddComponent<Image>();
        return go.transform;
    }

    static void Imgs(Transform parent, params string[] names)
    {
        foreach (string name in names)
            Img(parent, name);
    }
}
