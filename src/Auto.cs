/*
 * Animates an automatic solution once the G key is pressed, moving each dot in turn along its
 * hint's waypoints. Start shows the hints after a short delay and sets isActive, which Update
 * requires. Each frame, Update parks every dot not yet reached on its first waypoint, then steps
 * the current dot toward its current waypoint at a speed that SmoothSpeed ramps up. The fields k
 * and i carry the current dot and waypoint across frames, and every step is mirrored into
 * TouchPos.instance.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Auto : MonoBehaviour
{
    /// <summary>
    /// Dot and Hint are paired by index: Hint[n].VHint holds the waypoints for Dot[n]. Hint needs
    /// at least Dot.Count entries, and each VHint needs at least one element.
    /// </summary>
    public List<GameObject> Dot;
    public List<SetPosHint> Hint;
    /// <summary>
    /// The largest distance the current dot may move in one frame. Only SmoothSpeed writes it.
    /// </summary>
    float speed ;
    bool isActive;
    /// <summary>
    /// Null when no ramp is running, which lets Update start exactly one ramp per waypoint.
    /// </summary>
    Coroutine speedCoroutine;
    bool auto;
    private void Start()
    {
        StartCoroutine(Wait());
    }
    IEnumerator Wait()
    {
        yield return new WaitForSeconds(0.6f);
        foreach (var h in Hint)
        {
            h.gameObject.SetActive(true);
        }
        isActive = true;
    }
    /// <summary>
    /// Each cycle resets speed to 0, then raises it linearly to 1 over time seconds in 100 waits.
    /// For example, with time 0.3, 0.15 s in gives 0.5 units per frame. Lerp clamps at 1, and the
    /// while loop restarts the ramp until Update stops the coroutine.
    /// </summary>
    IEnumerator SmoothSpeed(float time)
    {
        while (true)
        {
            speed = 0;
            float speed_ = 0;
            float timeStart = Time.time;
            for (int i = 0; i < 100; i++)
            {
                if (Time.time - timeStart < time)
                {
                    yield return new WaitForSeconds(time / 100);
                    speed_ = Mathf.Lerp(0, 1, (Time.time - timeStart) / time);
                }


                speed = speed_;
            }
        }
    }
    /// <summary>
    /// The waypoint index within Hint[k].VHint and the index of the dot being moved.
    /// </summary>
    int i;
    int k;

    private void Update() {
        if (isActive)
        {
            // One press latches auto; nothing here clears it.
            if (Input.GetKeyDown(KeyCode.G))
            {
                auto = true;
            }
            if (auto)
            {
                for (int l = (k + 1); l < Dot.Count; l++)
                {
                    Dot[l].transform.position = Hint[l].VHint[0].transform.position;
                }
            }
            if (auto)
            {
                if (k < Dot.Count)
                {
                    if (Dot[k].transform.position != Hint[k].VHint[i].transform.position)
                    {
                        if (speedCoroutine == null)
                        {
                            speedCoroutine = StartCoroutine(SmoothSpeed(0.3f));

                        }
                        Debug.Log(1);
                        Dot[k].GetComponent<DotController>().isSelect = true;
                        // A ramped step shorter than the remaining gap moves by speed. Otherwise
                        // the else branch finishes the move.
                        if (Vector3.Distance(Dot[k].transform.position, Hint[k].VHint[i].transform.position) >= speed)
                        {
                            Debug.Log(2);
                            Debug.Log("k " + k);
                            Debug.Log("i " + i);
                            Debug.Log(Dot[k].transform.position);
                            Debug.Log(Hint[k].VHint[i].transform.position);
                            TouchPos.instance.touchPos = Vector3.MoveTowards(Dot[k].transform.position, Hint[k].VHint[i].transform.position, speed);
                            TouchPos.instance.firstTouchPos = TouchPos.instance.touchPos;
                            Dot[k].transform.position = TouchPos.instance.touchPos;
                        }
                        else
                        {
                            Debug.Log(3);
                            // A maximum step equal to the gap lands exactly on the waypoint, so
                            // next frame's inequality test fails and the waypoint counts as
                            // reached.
                            TouchPos.instance.touchPos = Vector3.MoveTowards(Dot[k].transform.position, Hint[k].VHint[i].transform.position, Vector3.Distance(Dot[k].transform.position, Hint[k].VHint[i].transform.position));
                            TouchPos.instance.firstTouchPos = TouchPos.instance.touchPos;
                            Dot[k].transform.position = TouchPos.instance.touchPos;
                        }
                    }
                    else
                    {
                        // Stopping the ramp on arrival makes the next waypoint start again from
                        // speed 0.
                        if (speedCoroutine != null)
                        {
                            StopCoroutine(speedCoroutine);
                            speedCoroutine = null;
                        }
                        i++;
                        Debug.Log(4);
                        if (i >= Hint[k].VHint.Count)
                        {
                            Debug.Log(5);

                            i = 0;
                            Dot[k].GetComponent<CircleCollider2D>().enabled = false;
                            Dot[k].GetComponent<DotController>().enabled = false;
                            k++;
                            // Once the last dot is done, k stays at Dot.Count, so the k <
                            // Dot.Count guard halts all motion. The controllers are re-enabled,
                            // but the colliders stay off.
                            if (k >= Dot.Count)
                            {
                                Debug.Log(6);
                                foreach (var d in Dot)
                                {
                                    d.GetComponent<DotController>().enabled = true;
                                }
                            }
                        }



                    }
                }

            }


        }
    }
}
