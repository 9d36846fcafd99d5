/*
 * Mirrors a dot's own image color onto an indicator image and arrow while its tag is "0", and
 * clears them while its tag is "1". Start records the image's starting color so that tag "1" can
 * restore it. SlideDot.FixRotation fills MeshAnimTruot.
 */
using UnityEngine;
using UnityEngine.UI;

public class SetWhiteDotColor : MonoBehaviour {
    
    [SerializeField]
    private Image ImgColor;
    [SerializeField]
    private SpriteRenderer SprArrow;
    Color originColor = Color.white;
    private Image mColor;
    public MeshRenderer MeshAnimTruot;
    SlideDot Slidedot;
    void Start()
    {
        mColor = GetComponent<Image>();
        originColor = mColor.color;
        GetComponent<CircleCollider2D>().radius = 1;
    }
    // Update is called once per frame
    void Update () {
		if(tag == "0" && ImgColor.color != mColor.color)
        {
            ImgColor.color = mColor.color;
            if (SprArrow != null)
            {
                SprArrow.color = ImgColor.color;
                if(Slidedot == null)
                {
                    Slidedot = gameObject.GetComponent<SlideDot>();
                }
            }
        }
        else if(tag == "1" )
        {
            // The check lets the reset run only when something differs, so the colors are written
            // once per change rather than every frame.
            if(ImgColor.color != Color.clear || mColor.color != originColor)
            {
                ImgColor.color = Color.clear;
                mColor.color = originColor;
                if (SprArrow != null)
                {
                    SprArrow.color = Color.white;
                    if (Slidedot == null)
                    {
                        Slidedot = gameObject.GetComponent<SlideDot>();
                    }
                }
            }
            
        }
	}
}
