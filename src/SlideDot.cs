/*
 * Controls a dot that returns play to an earlier dot when clicked. After a 0.5 second delay,
 * collisions record the touching dot's DotController. Unless this dot's tag is "0", they also
 * record the newest entry in its DotComplete as the return point. On a slide click, Update passes
 * that point to the controller or flags a jump return.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SlideDot : MonoBehaviour {
    [Tooltip("Vị trí trượt tới")]
    public GameObject SlideTo;
    public GameObject target;
    public GameObject combackTo;
    public DotController targetDotController;
    public int rotationValue;
    public int valueOfBitMap;
    public Transform TrfArrow;
    [SerializeField]
    GameObject ObjAnim;
    CircleCollider2D mcircle;
    public GameObject objAnim;
    bool isEndScaleMap;
    void Start () {
        mcircle = GetComponent<CircleCollider2D>();
        StartCoroutine(WaitScaleMap());

    }
	
	// Update is called once per frame
	void Update () {
		// Clearing the click flag here means one click triggers one return.
		if(GameController.instance.isClickSlide && GameController.instance.DotClick == gameObject)
        {
            GameController.instance.isClickSlide = false;
            // If the newest completed dot's name contains "Jump Dot", only JumpComeBack is set;
            // otherwise ComeBackTo runs with the dot saved at collision time.
            if (targetDotController.DotComplete[targetDotController.DotComplete.Count - 1].name.IndexOf("Jump Dot") != -1)
            {                
                targetDotController.JumpComeBack = true;
            }
            else
            {
                targetDotController.ComeBackTo(combackTo, true);
            }
            
        }
        // A dot whose tag is not "0" and whose collider was switched off elsewhere is reset to tag
        // "1" with its collider back on.
        if(tag != "0" && !mcircle.enabled)
        {
            tag = "1";
            mcircle.enabled = true;
        }
    }
    public void FixRotation()
    {
        objAnim = Instantiate(ObjAnim, transform);
        // The dot turns by minus rotationValue degrees around z, while the child turns by plus the
        // same angle locally. At 90, for example, the two cancel, so the animation stays unrotated
        // in world space.
        gameObject.transform.eulerAngles = Vector3.back * rotationValue;
        objAnim.transform.localScale = new Vector3(34, 46, 42);
        objAnim.transform.localEulerAngles = Vector3.forward * rotationValue;
        gameObject.GetComponent<SetWhiteDotColor>().MeshAnimTruot = objAnim.GetComponent<MeshRenderer>();
        // Offsets exist for the isCheo angles 0, 60, 120, 180, 240 and 300, and otherwise for 0,
        // 90, 180 and 270; any other value leaves the position as instantiated.
        if (MakeLevel.instance.isCheo)
        {
            if (rotationValue == 120)
            {
                objAnim.transform.localPosition = new Vector3(19.7f, 13, 0);
            }
            else if (rotationValue == 240)
            {
                objAnim.transform.localPosition = new Vector3(-21.6f, 11.5f, 0);
            }
            else if (rotationValue == 180)
            {
                objAnim.transform.localPosition = new Vector3(0, 26.8f, 0);
            }
            else if (rotationValue == 0)
            {
                objAnim.transform.localPosition = new Vector3(0, -20, 0);
            }
            else if (rotationValue == 60)
            {
                objAnim.transform.localPosition = new Vector3(20.4f, -11.8f, 0);
            }
            else if (rotationValue == 300)
            {
                objAnim.transform.localPosition = new Vector3(-21.9f, -12.6f, 0);
            }
        }
        else
        {
            if (rotationValue == 0)
            {
                objAnim.transform.localPosition = new Vector3(0, -25.2f, 0);
            }
            else if (rotationValue == 90)
            {
                objAnim.transform.localPosition = new Vector3(26, 0, 0);
            }
            else if (rotationValue == 180)
            {
                objAnim.transform.localPosition = new Vector3(0, 23, 0);
            }
            else if (rotationValue == 270)
            {
                objAnim.transform.localPosition = new Vector3(-27, 0, 0);
            }
        }
    }
    void OnCollisionEnter2D(Collision2D Collision)
    {
        if (isEndScaleMap)
        {
            target = Collision.gameObject;
            targetDotController = target.GetComponent<DotController>();
            // Reads the last DotComplete entry, so the touching dot's list must be non-empty at
            // this point.
            if (tag != "0")
                combackTo = targetDotController.DotComplete[targetDotController.DotComplete.Count - 1];
        }

    }    
    /// <summary>
    /// Collisions in the first 0.5 seconds are ignored, because isEndScaleMap stays false until
    /// this wait ends.
    /// </summary>
    IEnumerator WaitScaleMap()
    {
        yield return new WaitForSeconds(0.5f);
        isEndScaleMap = true;
    }
}
