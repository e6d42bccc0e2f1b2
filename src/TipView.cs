/*
 * Shows a tip panel whose text is set through UpdateTipMess and which plays a tip animation on its
 * root each time it opens.
 */
using UnityEngine;
using UnityEngine.UI;

public class TipView : ViewMono
{
    public const string txtMessage = "txtMessage";
    protected override void Awake()
    {
        base.Awake();
        this.gameObject.AddComponent<TipViewPresenter>();
    }

    /// <summary>
    /// 刷新信息
    /// </summary>
    /// <param name="message"></param>
    public void UpdateTipMess(string message)
    {
        TextDict[txtMessage].text = message;
    }


    public override void ShowPanel()
    {
        base.ShowPanel();
        UIAnimation.Instance.TipViewAni(ViewObject.GetComponent<RectTransform>());
    }
}
