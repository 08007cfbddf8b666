// Replacement for NGUI (outside plug-in, not served by any registry): TweenAlpha. It fades the widget or panel on its object.
using UnityEngine;

public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    UIRect mRect;
    float mAlpha = 1f;

    public float value
    {
        get
        {
            if (mRect == null) mRect = GetComponent<UIRect>();
            return mRect != null ? mRect.alpha : mAlpha;
        }
        set
        {
            if (mRect == null) mRect = GetComponent<UIRect>();
            mAlpha = value;
            if (mRect != null) mRect.alpha = value;
        }
    }

    protected override void OnUpdate(float factor)
    {
        value = Mathf.Lerp(from, to, factor);
    }
}
