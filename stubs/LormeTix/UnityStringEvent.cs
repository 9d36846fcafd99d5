// Stand-in for the LormeTix SDK's UnityStringEvent: a UnityEvent carrying a string (the purchase callback).
using UnityEngine.Events;

namespace LormeTix.Bridge
{
    public class UnityStringEvent : UnityEvent<string>
    {
    }
}
