/*
 * Turns a drag that starts in the central box of the screen into camera angles on the CameraSmooth
 * component on the same object, and zeroes them when the drag ends. Nothing runs unless Master
 * reports a playing, unpaused game. Touch input follows one finger by its id, while the left mouse
 * button plays that role when Master.InputKeyboard is set. The dragging flag and finger id carry
 * the drag across frames.
 */
using UnityEngine;

public class CameraTouch : MonoBehaviour
{
    protected Rect rectBoundingBox;

    protected bool dragging = false;
    protected int fingerId = -1;

    // Use this for initialization
    void Start()
    {
        // The box is the middle fifth of the screen, e.g. 1000x500 gives x 400..600 and y
        // 200..300; it is sized once here, from the screen size at start.
        rectBoundingBox = new Rect(0.4f*Screen.width, 0.4f*Screen.height, 0.2f*Screen.width, 0.2f*Screen.height);
    }

    protected virtual void Update()
    {
        if(Master.GameState != eGameState.PLAYING || Master.Paused )
        {
            return;
        }

        if ( !Master.InputKeyboard)
        {
            foreach (var touch in Input.touches)
            {
                switch (touch.phase)
                {
                    case TouchPhase.Began:
                        if (!rectBoundingBox.Contains(touch.position))
                        {
                            break;
                        }
                        // Only the first finger to begin inside the box is tracked; other touches
                        // are ignored until it lifts.
                        if (!dragging)
                        {
                            fingerId = touch.fingerId;
                            dragging = true;                        
                        }
                   break;
                    case TouchPhase.Moved:
                        if (dragging && touch.fingerId == fingerId)
                        {
                            // The offset from the screen centre is scaled by screen size, e.g. a
                            // touch at (750,250) on 1000x500 gives AngleX -0.25 and AngleY 0.
                            var newAngle = new Vector2(Screen.width / 2,Screen.height/ 2) - touch.position;
                            
                            GetComponent<CameraSmooth>().AngleX = newAngle.x / Screen.width;
                            GetComponent<CameraSmooth>().AngleY = newAngle.y / Screen.height;
                        }
                    break;
                    case TouchPhase.Ended:
                    case TouchPhase.Canceled:
                        // Resetting the id to -1 frees the slot so a new touch can start a drag.
                        if (dragging && touch.fingerId == fingerId)
                        {
                            GetComponent<CameraSmooth>().AngleX = 0;
                            GetComponent<CameraSmooth>().AngleY = 0;
                            dragging = false;
                            fingerId = -1;
                        }
                    break;
                }
            }
        }
        else
        {
            if(!dragging)
            {
                if (Input.GetMouseButtonDown(0))
                {
                    if (!rectBoundingBox.Contains(Input.mousePosition))
                    {
                        return;
                    }
                    dragging = true;
                }
            }
            else
            {
                if (Input.GetMouseButtonUp(0))
                {
                    GetComponent<CameraSmooth>().AngleX = 0;
                    GetComponent<CameraSmooth>().AngleY = 0;
                    dragging = false;
                    return;
                }
                // The mouse position is a Vector3, so the centre gets z 0 to match.
                var newAngle = new Vector3(Screen.width / 2, Screen.height / 2,0) -  Input.mousePosition;
                GetComponent<CameraSmooth>().AngleX = newAngle.x / Screen.width;
                GetComponent<CameraSmooth>().AngleY = newAngle.y / Screen.height;
            }
        }
    }
}
