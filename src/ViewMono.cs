/*
 * Base class for all the UI views. Awake scans ViewObject and its children, including inactive
 * ones, and indexes by name every Button, Text and Image whose name starts with btn, txt or img,
 * then calls InitPanel for subclass setup. Each indexed button's click is routed to the virtual
 * HandButton, which subclasses extend to turn clicks into ViewEvent messages sent through
 * OnSendMessage. ShowPanel and HidePanel toggle ViewObject.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ViewMono : MonoBehaviour
{
    public const string BTN = "btn";
    public const string IMG = "img";
    public const string TXT = "txt";
    [SerializeField]
    protected GameObject ViewObject;


    public ViewDelegate OnSendMessage;
    /// <summary>
    /// The optional object carries a payload such as an index or a press state; it is null when the
    /// sender passes nothing.
    /// </summary>
    public delegate void ViewDelegate(ViewEvent ve, object o = null);

    public Dictionary<string, Button> ButtonDict = new Dictionary<string, Button>();
    public Dictionary<string, Text> TextDict = new Dictionary<string, Text>();
    public Dictionary<string, Image> ImgDict = new Dictionary<string, Image>();

    protected virtual void Awake()
    {
        InitButton();
        InitText();
        InitImg();
        // Runs last so overrides can read all three dictionaries.
        InitPanel();
    }
    protected virtual void InitPanel()
    {

    }

    /// <summary>
    /// 初始化所有按钮
    /// </summary>
    protected virtual void InitButton()
    {
        var btns = ViewObject.transform.GetComponentsInChildren<Button>(true);
        foreach (var btn in btns)
        {
            // The prefix is matched against the GameObject name, so a button named Play is skipped
            // and never gets a click listener.
            if (btn.name.StartsWith(BTN))
            {
                // A duplicate name only logs an error: both buttons still get click listeners, but
                // the dictionary keeps the last one found.
                if (ButtonDict.ContainsKey(btn.name))
                {
                    Debug.LogError(" Button has key");
                }
                btn.onClick.AddListener(() => { HandButton(btn.gameObject); });
                ButtonDict[btn.name] = btn;
            }
        }
    }
    protected virtual Button GetButton(string key)
    {
        if (ButtonDict.ContainsKey(key))
        {
            return ButtonDict[key];
        }
        return null;
    }
    /// <summary>
    /// 初始化所有的文本
    /// </summary>
    protected virtual void InitText()
    {
        var txts = ViewObject.transform.GetComponentsInChildren<Text>(true);
        foreach (var txt in txts)
        {
            if (txt.name.StartsWith(TXT))
            {
                if (TextDict.ContainsKey(txt.name))
                {
                    Debug.LogError(" TextDict has key:" + txt.name);
                }
                TextDict[txt.name] = txt;
            }
        }
    }
    /// <summary>
    /// 初始化所有的图片
    /// </summary>
    protected virtual void InitImg()
    {
        var imgs = ViewObject.transform.GetComponentsInChildren<Image>(true);
        foreach (var img in imgs)
        {
            if (img.name.StartsWith(IMG))
            {
                if (ImgDict.ContainsKey(img.name))
                {
                    Debug.LogError(" ImgDict has key");
                }
                ImgDict[img.name] = img;
            }
        }
    }
    /// <summary>
    /// 按钮的回调函数
    /// </summary>
    /// <param name="btn"></param>
    protected virtual bool HandButton(GameObject btn)
    {
        // Returning true tells an override to stop because there is no listener to send to; false
        // means it should go on and handle the button.
        if (this.OnSendMessage == null)
            return true;
        return false;
    }
    protected virtual void SetButtonInteractable(string key, bool flag)
    {
        if (ButtonDict.ContainsKey(key))
        {
            ButtonDict[key].interactable = flag;
        }
    }


    protected virtual void SetButtonActive(string key, bool flag)
    {
        // Unknown keys are ignored silently, unlike direct dictionary lookups, which throw.
        if (ButtonDict.ContainsKey(key))
        {
            ButtonDict[key].gameObject.SetActive(flag);
        }
    }
    protected virtual void SetImageState(string key, bool flag)
    {
        if (ImgDict.ContainsKey(key))
        {
            ImgDict[key].gameObject.SetActive(flag);
        }
    }
    /// <summary>
    /// 改变状态
    /// </summary>
    public virtual void ShowPanel()
    {
        if (!ViewObject.activeSelf)
        {
            ViewObject.SetActive(true);
        }
    }
    /// <summary>
    /// 改变状态
    /// </summary>
    public virtual void HidePanel()
    {
        if (ViewObject.activeSelf)
        {
            ViewObject.SetActive(false);
        }
    }


}
