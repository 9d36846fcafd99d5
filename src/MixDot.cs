/*
 * Exposes its most recently awoken instance statically, with inspector-set color and button
 * objects and a DotController.
 */
using UnityEngine;

public class MixDot : MonoBehaviour {
    public static MixDot instance;
    public GameObject ObjColor;
    public GameObject ObjButton;
    public DotController ObjColor_DotCtrll;

    private void Awake()
    {
        instance = this;
    }
}
