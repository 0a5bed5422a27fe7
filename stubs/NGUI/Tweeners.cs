// Stand-in for NGUI's tweeners: while enabled each moves its value from `from` to `to` over its
// duration on the stand-in clock, once, looping or ping-pong.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public enum Style { Once, Loop, PingPong }

    public Style style = Style.Once;
    public float duration = 1f;
    public float delay;
    public bool ignoreTimeScale = true;
    float mFactor, mDelayLeft = -1f;
    bool mForward = true;

    void Update()
    {
        if (mDelayLeft < 0f) mDelayLeft = delay;
        float dt = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
        if (mDelayLeft > 0f) { mDelayLeft -= dt; return; }
        // The factor moves linearly with time here: this stub applies no easing method or
        // animation curve before sampling and raises no finish callback, whereas NGUI's UITweener
        // does both.
        mFactor += (mForward ? 1f : -1f) * (duration > 0f ? dt / duration : 1f);
        if (mFactor > 1f || mFactor < 0f)
        {
            if (style == Style.Loop) mFactor -= Mathf.Abs(mFactor) >= 1f ? 1f : 0f;
            else if (style == Style.PingPong) { mForward = !mForward; mFactor = mFactor > 1f ? 2f - mFactor : -mFactor; }
            else { mFactor = Mathf.Clamp01(mFactor); Sample(mFactor); enabled = false; return; }
        }
        Sample(mFactor);
    }

    public void ResetToBeginning() { mFactor = 0f; mForward = true; mDelayLeft = -1f; Sample(0f); }
    protected abstract void Sample(float factor);
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one, to = Vector3.one;
    protected override void Sample(float f) { transform.localScale = Vector3.LerpUnclamped(from, to, f); }
}

public class TweenPosition : UITweener
{
    public Vector3 from, to;
    protected override void Sample(float f) { transform.localPosition = Vector3.LerpUnclamped(from, to, f); }
}

public class TweenRotation : UITweener
{
    public Vector3 from, to;
    protected override void Sample(float f) { transform.localEulerAngles = Vector3.LerpUnclamped(from, to, f); }
}

public class TweenAlpha : UITweener
{
    public float from = 1f, to = 1f;
    protected override void Sample(float f)
    {
        UIRect rect = GetComponent<UIRect>();
        if (rect != null) rect.alpha = Mathf.Lerp(from, to, f);
    }
}
