/*
 * Tracks the current and starting world positions of a single touch or a held left mouse button,
 * for other code to read. While isTutorial is set, input is ignored so that other code can write
 * the positions itself. On release, both positions are set to (99, 99) and Selected is cleared.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class TouchPos : MonoBehaviour {
    /// <summary>
    ///  Dùng để lưu vị trí trraneen của màn hình
    /// </summary>
    public static TouchPos instance;
    [HideInInspector]
    public bool Selected;
    [HideInInspector]
    public bool isMove;
    public bool isTutorial;
    public Vector2 touchPos;
    public Vector2 firstTouchPos;
    private bool isPressed = false;
    private void Awake()
    {
        instance = this;
    }
    void Update () {
        if (!isTutorial)
        {
            // Only exactly one touch takes this branch; with none or several, the mouse check
            // below runs instead.
            if (Input.touchCount == 1)
            {
                Touch touch = Input.GetTouch(0);

                switch (touch.phase)
                {
                    case TouchPhase.Began:
                        // ScreenToWorldPoint returns a Vector3, and storing it in a Vector2 drops
                        // z.
                        touchPos = Camera.main.ScreenToWorldPoint(touch.position);
                        firstTouchPos = touchPos;
                        break;
                    case TouchPhase.Moved:
                        touchPos = Camera.main.ScreenToWorldPoint(touch.position);
                        break;
                    case TouchPhase.Ended:
                        touchPos = new Vector2(99, 99);
                        firstTouchPos = touchPos;
                        Selected = false;
                        break;
                }
            }
            else if(Input.GetMouseButton(0)) {
                // isPressed marks that the press has already begun, so firstTouchPos is taken only on
                // the first held frame.
                if (!isPressed)
                {
                    isPressed = true;
                    touchPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                    firstTouchPos = touchPos;
                }
                else
                {
                    touchPos = Camera.main.ScreenToWorldPoint(Input.mousePosition); 
                }
            }
            else
            {
                // The x != 99 check makes the release reset run once, on the first frame with no
                // press, and it also clears isPressed for the next mouse press.
                if (touchPos.x != 99)
                {
                    isPressed = false;
                    touchPos = new Vector2(99, 99);
                    firstTouchPos = touchPos;
                    Selected = false;
                }
            }
          
        }
    }
}
