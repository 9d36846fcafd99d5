// Stand-in for NGUI's TweenRotation: turns the object's local Euler angles (degrees) from one set to another.
using UnityEngine;

public class TweenRotation : UITweener
{
    public Vector3 from = Vector3.zero;
    public Vector3 to = Vector3.zero;

    protected override void OnUpdate(float factor)
    {
        transform.localEulerAngles = Vector3.Lerp(from, to, factor);
    }
}
