/*
 * Draws a hint line through a list of RectTransforms and lets other code recolor it. Awake sizes
 * the line to the list. Start normally places each vertex at a RectTransform's world position, in
 * list order. When QC.instance.isQC is set, Start collects those objects into VHint instead.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SetPosHint : MonoBehaviour {

    public static SetPosHint instance;
    public List<RectTransform> PosHint;
    [SerializeField]
    private LineRenderer mLine;
    public List<GameObject> VHint;

    private void Awake()
    {
        instance = this;
        mLine = GetComponent<LineRenderer>();
        mLine.positionCount = PosHint.Count;
    }

    // Use this for initialization
    void Start () {
        if (!QC.instance.isQC)
        {
            int i = 0;
            foreach (RectTransform vtrf in PosHint)
            {
                mLine.SetPosition(i++, vtrf.position);
            }
        }
        else
        {
            // In this branch the line positions stay unset, and VHint gets the objects only when
            // there are more than three.
            if (PosHint.Count > 3)
            {
                foreach (RectTransform vtrf in PosHint)
                {
                    VHint.Add(vtrf.gameObject);
                }
            }
        }
	}

    public void SetColor(Color32 _color)
    {
        mLine.startColor = _color;
        mLine.endColor = mLine.startColor;
    }
}
