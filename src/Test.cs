/*
 * Runs a looping tutorial. Each time the tut tween finishes, this object follows a named iTween
 * path, and its position is fed to TouchPos as the touch. After that, the next objTut entry is
 * activated and the tut tween slides one step further. index picks the path: 0 uses "thuong", 1
 * uses "cheo" and 2 uses "again". After the "again" path, the sequence winds back to the start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Test : MonoBehaviour {

    [SerializeField]
    private GameObject tut;
    [SerializeField]
    private List<GameObject> objTut;
    TweenPosition TwpTut;
    public int index = -1;
    public int indexMove = 1;

    private void Awake()
    {
        
    }
    void Start () {
        TwpTut = tut.GetComponent<TweenPosition>();
        TwpTut.AddOnFinished(() => {
            OnFinishedTut();
        });
    }
    void OnFinishedTut()
    {
        gameObject.transform.position = new Vector3(5, 5, 0);
        GameSetting.instance.isMoved = true;
        index++;
        if(index == 0)
        {
            StartCoroutine(Next(index, "thuong"));
        }
        else if(index == 1)
        {
            StartCoroutine(Next(index, "cheo"));
        }
        else if(index == 2)
        {
            // With x = 1.5 and wholeStep false, MoveTut tweens from 2000 to 2500.
            StartCoroutine(Next(index-0.5f, "again"));
            // After this reset, Next later reads index -1 and activates objTut[0]. MoveTut then
            // lowers index to -2, so the following finish only brings it back to -1 and reaches
            // the 2500 check.
            index = -1;
        }
        // After the 2500 step, MoveTut(-1, true) tweens from -1000 back to 0, and the next finish
        // raises index to 0, so the "thuong" path starts again.
        if(TwpTut.to.x == 2500)
            MoveTut(-1, true);
    }
    // Update is called once per frame
    void Update () {
        if (Input.GetKeyDown(KeyCode.B))
        {
            if (objTut[0].activeInHierarchy)
                iTween.MoveTo(gameObject, iTween.Hash("path", iTweenPath.GetPath("New Path 1"), "time", 3, "easeType", iTween.EaseType.linear));
            else if (objTut[1].activeInHierarchy)
                iTween.MoveTo(gameObject, iTween.Hash("path", iTweenPath.GetPath("New Path 2"), "time", 3, "easeType", iTween.EaseType.linear));
            else if (objTut[2].activeInHierarchy)
                iTween.MoveTo(gameObject, iTween.Hash("path", iTweenPath.GetPath("New Path 3"), "time", 4, "easeType", iTween.EaseType.linear));
        }

        if (TouchPos.instance.isTutorial)
        {
            // TouchPos stops reading input while isTutorial is set, so these values are not
            // overwritten.
            TouchPos.instance.touchPos = transform.position;
            TouchPos.instance.firstTouchPos = transform.position;
        }
    }
    IEnumerator Next(float x, string key)
    {
        yield return new WaitForSeconds(0.5f);
        GameSetting.instance.isMoved = false;
        TouchPos.instance.isTutorial = true;
        iTween.MoveTo(gameObject, iTween.Hash("path", iTweenPath.GetPath(key), "time", 3, "easeType", iTween.EaseType.easeInOutQuad));
        yield return new WaitForSeconds(4f);
        TouchPos.instance.isTutorial = false;
        // index is read after both waits, not when Next was started.
        objTut[index + 1].SetActive(true);
        MoveTut(x, key != "again");
    }
    void MoveTut(float x, bool wholeStep)
    {
        // Each step is 1000 units. For example, x = 0 with wholeStep true goes from 0 to 1000.
        // With wholeStep false it starts half a step further.
        TwpTut.to = Vector3.right * 1000 * (x + 1);
        TwpTut.from = Vector3.right * 1000 * (wholeStep ? x : x + 0.5f);
        TwpTut.PlayForward();
        TwpTut.ResetToBeginning();
        if(TwpTut.to.x == 2500)
            index--;
    }
}
