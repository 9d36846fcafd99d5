/*
 * Stretches a sprite so it exactly fills the main camera's orthographic view, and redoes this
 * whenever the camera aspect changes.
 */
using UnityEngine;

public class ScaleBG : MonoBehaviour {

    float _aspec;
    
    private void Awake()
    {
        _aspec = Camera.main.aspect;        
    }
    void Start () {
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

        SpriteRenderer sprRender = GetComponent<SpriteRenderer>();

        // Bounds include the current scale, so resetting to one first measures the sprite at
        // native size and keeps repeated runs from compounding.
        if(transform.localScale != Vector3.one)
        {
            transform.localScale = Vector3.one;
        }

        float width = sprRender.bounds.size.x;
        float height = sprRender.bounds.size.y;
        float worldScreenHeight = Camera.main.orthographicSize * 2.0f;
        float worldScreenWidth = worldScreenHeight / Screen.height * Screen.width;
        Vector3 scale = transform.localScale;

        // For example, orthographicSize 5 on a 1080 by 1920 screen gives a 5.625 by 10 view, so a
        // 4 by 8 sprite gets scale x 1.40625 and y 1.25.
        scale.y = worldScreenHeight / height;
        scale.x = worldScreenWidth / width;
        transform.localScale = scale;
    }
}
