/*
 * Scales the object in proportion to the camera aspect, relative to its Awake scale, and rescales
 * whenever the aspect changes.
 */
using UnityEngine;

public class ScaleMap : MonoBehaviour {

    public float _aspec;
    [SerializeField]
    bool isFixPosY;
    public Vector3 mScale;

    void Awake () {
        mScale = transform.localScale;
        _aspec = Camera.main.aspect;
        _scale_BG();
    }
	
	// Update is called once per frame
	void Update () {
        if (_aspec != Camera.main.aspect)
        {
            _aspec = Camera.main.aspect;
            _scale_BG();
        }
    }

    private void _scale_BG()
    {
        // Starting from the saved scale keeps changes from compounding; aspect 0.75 gives a factor
        // of about 1.33.
        transform.localScale = mScale * (_aspec / 0.5625f);
    }
}
