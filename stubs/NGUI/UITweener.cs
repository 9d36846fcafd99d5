// Stand-in for NGUI's UITweener: the base of the Tween* components; runs a factor between 0 and 1 over duration after delay.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// While enabled, the factor moves towards 1 (forward) or 0 (reverse) by Time.deltaTime / duration,
/// once the delay has passed, and each subclass applies it in OnUpdate. A Once tween that reaches
/// its end disables itself and then calls its finished callbacks; PingPong turns
/// back at each end until something disables it.
/// </summary>
public abstract class UITweener : MonoBehaviour
{
    public enum Style
    {
        Once,
        PingPong
    }

    public Style style = Style.Once;
    public float delay = 0f;
    public float duration = 1f;

    private const float Slack = 0.00001f;

    private float factor;
    private bool reversed;
    private bool begun;
    private float delayLeft;
    private List<Action> onFinished;

    /// <summary>
    /// Where the tween is between from (0) and to (1). Setting it applies it at once.
    /// </summary>
    public float tweenFactor
    {
        get { return factor; }
        set
        {
            factor = Mathf.Clamp01(value);
            OnUpdate(factor);
        }
    }

    public void PlayForward()
    {
        reversed = false;
        enabled = true;
    }

    public void PlayReverse()
    {
        reversed = true;
        enabled = true;
    }

    /// <summary>
    /// Goes back to the start of the current direction (from when forward, to when reversed);
    /// the delay is waited again before it moves.
    /// </summary>
    public void ResetToBeginning()
    {
        begun = false;
        tweenFactor = reversed ? 1f : 0f;
    }

    /// <summary>
    /// Adds a callback run each time a Once tween reaches its end.
    /// </summary>
    public void AddOnFinished(Action callback)
    {
        if (onFinished == null)
        {
            onFinished = new List<Action>();
        }
        onFinished.Add(callback);
    }

    protected void Update()
    {
        float dt = Time.deltaTime;
        if (!begun)
        {
            begun = true;
            delayLeft = delay;
        }
        if (delayLeft > 0f)
        {
            delayLeft -= dt;
            if (delayLeft > 0f)
            {
                return;
            }
            dt = -delayLeft;
            delayLeft = 0f;
        }

        float step = duration > 0f ? dt / duration : 1f;
        factor += reversed ? -step : step;

        if (style == Style.Once)
        {
            // A little slack, so float rounding of the summed steps does not cost an extra frame.
            if ((!reversed && factor >= 1f - Slack) || (reversed && factor <= Slack))
            {
                tweenFactor = reversed ? 0f : 1f;
                // Disabled before the callbacks, so a callback may start the tween again.
                enabled = false;
                if (onFinished != null)
                {
                    foreach (Action callback in onFinished.ToArray())
                    {
                        callback();
                    }
                }
                return;
            }
        }
        else
        {
            if (factor > 1f)
            {
                factor = 2f - factor;
                reversed = true;
            }
            else if (factor < 0f)
            {
                factor = -factor;
                reversed = false;
            }
        }
        tweenFactor = factor;
    }

    /// <summary>
    /// Applies the tween at the given factor (0 = from, 1 = to).
    /// </summary>
    protected abstract void OnUpdate(float factor);
}
