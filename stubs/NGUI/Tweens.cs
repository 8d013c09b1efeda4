// Stand-in for NGUI's tweens (UITweener, TweenAlpha, TweenScale, TweenPosition, TweenRotation): an enabled
// tween waits its delay and duration in game time, then sets its end value and disables itself;
// ResetToBeginning sets the start value.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public float delay;
    public float duration = 1f;
    public bool ignoreTimeScale = true;
    float elapsed;

    protected abstract void SetValue(bool atEnd);

    void OnEnable()
    {
        elapsed = 0f;
    }

    void Update()
    {
        elapsed += ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
        // This stub sets only the end value once delay plus duration has passed; NGUI's tweens
        // interpolate the value on every frame in between.
        if (elapsed >= delay + duration)
        {
            SetValue(true);
            enabled = false;
        }
    }

    public void PlayForward()
    {
        elapsed = 0f;
        enabled = true;
    }

    public void ResetToBeginning()
    {
        elapsed = 0f;
        SetValue(false);
    }
}

public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    protected override void SetValue(bool atEnd)
    {
        UIRect rect = GetComponent<UIRect>();
        if (rect != null)
            rect.alpha = atEnd ? to : from;
    }

    public static TweenAlpha Begin(GameObject go, float duration, float alpha)
    {
        TweenAlpha tween = go.GetComponent<TweenAlpha>() ?? go.AddComponent<TweenAlpha>();
        UIRect rect = go.GetComponent<UIRect>();
        tween.from = rect != null ? rect.alpha : 1f;
        tween.to = alpha;
        tween.duration = duration;
        tween.PlayForward();
        return tween;
    }
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;

    protected override void SetValue(bool atEnd)
    {
        transform.localScale = atEnd ? to : from;
    }
}

public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void SetValue(bool atEnd)
    {
        transform.localPosition = atEnd ? to : from;
    }
}

public class TweenRotation : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void SetValue(bool atEnd)
    {
        transform.localRotation = Quaternion.Euler(atEnd ? to : from);
    }
}
