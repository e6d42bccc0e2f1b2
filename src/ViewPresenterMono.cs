/*
 * Generic base that pairs a presenter with a view component on the same GameObject. Awake fetches
 * the view, stores this component as the static Instance, then InitPanel subscribes Execute to the
 * view's OnSendMessage. ShowPanel and HidePanel forward to the view.
 */
using UnityEngine;

public class ViewPresenterMono<T, T2> : MonoBehaviour where T2 : ViewMono
{
    public static T Instance;
    public T2 ViewComponent;

    protected virtual void Awake()
    {
        ViewComponent = gameObject.GetComponent<T2>();
        Instance = GetComponent<T>();
        InitPanel();
    }

    protected virtual void Execute(ViewEvent ve, object o)
    {
    }

    protected virtual void InitPanel()
    {
        ViewComponent.OnSendMessage += Execute;
    }

    public virtual void ShowPanel()
    {
        ViewComponent.ShowPanel();
    }

    public virtual void HidePanel()
    {
        ViewComponent.HidePanel();
    }
}
