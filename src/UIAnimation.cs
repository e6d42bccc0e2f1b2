using System.Collections;
using UnityEngine;

public class UIAnimation : MonoBehaviour
{
    public static UIAnimation Instance;

    Coroutine tip;

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Moves rt.localPosition from "from" to "to" over duration seconds, after delay seconds.
    /// </summary>
    public void TransfromPosition(RectTransform rt, Vector3 from, Vector3 to, float duration, float delay = 0)
    {
        StartCoroutine(Move(rt, from, to, duration, delay));
    }

    IEnumerator Move(RectTransform rt, Vector3 from, Vector3 to, float duration, float delay)
    {
        if (delay > 0)
        {
            yield return new WaitForSeconds(delay);
        }
        float t = 0;
        while (t < duration)
        {
            rt.localPosition = Vector3.Lerp(from, to, t / duration);
            yield return null;
            t += Time.deltaTime;
        }
        rt.localPosition = to;
    }

    /// <summary>
    /// Pops the tip up and hides it after 1.5 seconds; a new tip starts again.
    /// </summary>
    public void TipViewAni(RectTransform rt)
    {
        if (tip != null)
        {
            StopCoroutine(tip);
        }
        tip = StartCoroutine(Tip(rt));
    }

    IEnumerator Tip(RectTransform rt)
    {
        float t = 0;
        while (t < 0.2f)
        {
            rt.localScale = Vector3.one * (0.5f + 2.5f * t);
            yield return null;
            t += Time.deltaTime;
        }
        rt.localScale = Vector3.one;
        yield return new WaitForSeconds(1.3f);
        rt.gameObject.SetActive(false);
    }
}
