// Stand-in for NGUI's TweenAlpha: fades the alpha of the widget on the same object from one value to another.
using UnityEngine;

public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    /// <summary>
    /// Sets the alpha of the UILabel/UISprite/UI2DSprite on this object if there is one.
    /// </summary>
    public float value
    {
        set
        {
            UIWidget widget = GetComponent<UIWidget>();
            if (widget != null)
            {
                widget.color.a = value;
            }
        }
    }

    protected override void OnUpdate(float factor)
    {
        value = Mathf.Lerp(from, to, factor);
    }
}
