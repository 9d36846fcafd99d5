/*
 * Remembers two colors for an Image and picks which one to show from the object's tag. Other code
 * sets Color_str and isSetColor. The next Update then stores the image's color and that string in
 * slot 0 or slot 1, by tag. Tag "2" resets everything to white. Tag "1" shows the slot whose
 * string RemoveColor does not match.
 */
using UnityEngine;
using UnityEngine.UI;

public class SaveColor : MonoBehaviour {

    public static SaveColor instance;
    public Color32 Color0;
    public Color32 Color1;
    public string RemoveColor = "";
    public bool isSetColor;
    public string Color_str = "";
    private string Color0_str = "";
    private string Color1_str = ""; 
    private Image mImg;

    private void Awake()
    {
        instance = this;
    }
    // Use this for initialization
    void Start () {
        mImg = GetComponent<Image>();        
    }
    
    // Update is called once per frame
    void Update () {
        if (isSetColor)
        {
            isSetColor = false;
            if(tag == "1")
            {
                Color1 = GetComponent<Image>().color;
                Color1_str = Color_str;
            }
            else if(tag == "0")
            {
                Color0 = GetComponent<Image>().color;
                Color0_str = Color_str;
            }
        }
        if(mImg.color != Color.white && tag == "2")
        {
            mImg.color = Color.white;
            Color0 = Color.white;
            Color1 = Color.white;
        }
        // This branch runs only while the image differs from Color1, so once Color1 is shown, a
        // later match with Color1_str no longer switches to Color0.
        if (mImg.color != Color1 && tag == "1")
        {
            if(RemoveColor == Color0_str)
            {
                mImg.color = Color1;
                return;
            }
            if(RemoveColor == Color1_str)
            {
                mImg.color = Color0;
                return;
            }
        }
    }
}
