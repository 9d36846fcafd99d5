/*
 * Sets up a dot from its object name and tag, then keeps its collider, color and tag in step each
 * frame. Awake reads substrings of the name, and Start caches the collider, the image color and
 * the tag. Each collision records the other object's DotController as targetDot, which Update
 * checks to turn this dot's collider off or on.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SaveNamePass : MonoBehaviour {

    public static SaveNamePass instance;
    public string SecondTag;
    CircleCollider2D mcircleCollider2D;
    GameObject targetObj;
    DotController targetDot;
    string keyColor;
    private Image mImg;
    public Color32 mColor;
    [SerializeField]
    Image ObjColor;
    [SerializeField]
    Image ObjColor1;
    string mTag;

    private void Awake()
    {
        instance = this;
        // Names containing "Again Dot" start with SecondTag "2" and all others with "1"; Update
        // later overwrites it with the current tag.
        if (name.IndexOf("Again Dot") == -1)      
            SecondTag = "1";       
        else
            SecondTag = "2";

        if (name.IndexOf("Red") != -1)
        {
            keyColor = "Red ";
        } else if (name.IndexOf("Green") != -1)
        {
            keyColor = "Green ";
        }
        else if (name.IndexOf("Blue") != -1)
        {
            keyColor = "Blue ";
        }
        else if (name.IndexOf("Yellow") != -1)
        {
            keyColor = "Yellow ";
        }
        else if (name.IndexOf("Orange") != -1)
        {
            keyColor = "Orange ";
        }
        else
            keyColor = "   ";
    }

    // Use this for initialization
    void Start()
    {
        mcircleCollider2D = GetComponent<CircleCollider2D>();
        mImg = GetComponent<Image>();
        mColor = mImg.color;
        mTag = tag;
    }

    // Update is called once per frame
    void Update()
    {
        if(targetDot != null && targetDot.DotComplete.Count > 0)
        {
            // Runs only after a collision has set targetDot and its DotComplete is non-empty. The
            // collider turns off only for a tag "0" dot that is the newest DotComplete entry.
            // Otherwise it turns back on, except for names containing "Slide Dot".
            if (targetDot.DotComplete[targetDot.DotComplete.Count - 1].name == name && tag == "0")
            {
                mcircleCollider2D.enabled = false;
            }
            else if(name.IndexOf("Slide Dot") == -1)
            {
                mcircleCollider2D.enabled = true;
            }
        }
        if (SecondTag != tag)
        {
            SecondTag = tag;
        }
        // mTag and mColor are the tag and color captured in Start, so whenever the tag returns to
        // its starting value, the starting color is restored.
        if(mTag == tag && mImg.color != mColor)
        {
            mImg.color = mColor;
        }
        if (name.IndexOf("White Dot") != -1)
        {
             // The tag must be numeric here, because int.Parse throws otherwise; a White Dot
             // tagged "3" is clamped back to "1".
             if (int.Parse(tag) > 1)
                tag = "1";
        }
    }

    void OnCollisionEnter2D(Collision2D Collision)
    {
        targetObj = Collision.gameObject;
        targetDot = targetObj.GetComponent<DotController>();
    }
    IEnumerator Wait(GameObject Obj)
    {
        yield return new WaitForSeconds(0.1f);
        if (SecondTag != tag)
        {
            targetObj = Obj;
            targetDot = targetObj.GetComponent<DotController>();
        }
    }
}
