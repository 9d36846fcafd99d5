/*
 * Keeps a LineRenderer's start and end colors equal to a hint Image's color, writing them only
 * when the start color differs.
 */
using UnityEngine;
using UnityEngine.UI;

public class SetColorHint : MonoBehaviour {

    [SerializeField]
    Image colorHint;
    LineRenderer mline;
    void Start()
    {
        mline = GetComponent<LineRenderer>();
    }

    void Update () {
		if(colorHint != null)
        {
            if(mline.startColor != colorHint.color)
            {
                mline.startColor = colorHint.color;
                mline.endColor = colorHint.color;
            }
        }    
	}
}
