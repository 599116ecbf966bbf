/*
 * Drives a vertical flaps slider whose knob snaps to five quarter steps, each tied to a flap angle
 * of 0, 10, 15, 25 or 40. Awake picks tablet or phone sizes, places the texture and sets its click
 * area. Start puts the knob on the step that matches the input manager's angle. Each Update eases
 * the input manager's angle toward FlapsAngle, fades the knob and guide alpha, and reads touch,
 * mouse or gamepad input to set Flaps and FlapsAngle.
 */
using UnityEngine;

public class GUIFlapsSlider : MonoBehaviour {

    /// <summary>
    /// Slider position from 0 to 1; 0 puts the knob at the top, 1 at the bottom.
    /// </summary>
    public float Flaps;
    public Transform Guide;

    public float OffsetY;
    public float RangeY;
    public float TimeIn = 0.1f;
    public float TimeOut = 0.4f;

    public bool ForceShow;
    public bool ControlsDisabled;
    public float HOffset;
    /// <summary>
    /// Values actually used, picked in Awake from the public fields according to the device.
    /// </summary>
    private float hOffset;

    public float Scale = 1.0f;
    public float TabletScale = 1.0f;
    private float scale = 1.0f;

    public Vector2 OverrideClickArea = Vector2.zero;

    private float offsetY, rangeY;
    private Rect buttonRect;

    /// <summary>
    /// Target angle in degrees; Update eases the input manager's angle toward it.
    /// </summary>
    private float FlapsAngle = 0.01f;

    /// <summary>
    /// Alpha shown now and alpha being faded toward; 0.1 is the faded state and 1.0 is full while
    /// in use.
    /// </summary>
    private float currentA = 0.1f;
    private float targetA = 0.1f;

    private bool dragging = false;
    /// <summary>
    /// Finger that owns the drag; the mouse uses 0 and -1 means none.
    /// </summary>
    private int fingerId = -1;

    public void SetPosition()
    {
        // Width is scaled by screen height over width and by texture width over height, so the
        // texture keeps its aspect; e.g. scale 0.2, a 1920x1080 screen and a 64x256 texture give
        // 0.2 * 0.5625 * 0.25 = 0.028.
        transform.localScale = new Vector3((scale * Screen.height / Screen.width) * this.GetComponent<GUITexture>().texture.width / this.GetComponent<GUITexture>().texture.height, scale, 1.0f);
        // Subtracting half the width from 1 puts the texture's right edge on the screen's right
        // edge.
        transform.localPosition = new Vector3(1.0f - transform.localScale.x / 2.0f,
                                              transform.localPosition.y,
                                              transform.localPosition.z);
    }

    protected virtual void Awake()
    {
        if (Master.IsTablet)
        {
            // On tablets, offsets and range are divided by Scale and multiplied by TabletScale, so
            // they scale with the texture.
            hOffset = (HOffset / Scale) * TabletScale;
            rangeY = (RangeY / Scale) * TabletScale;
            offsetY = (OffsetY / Scale) * TabletScale;
            scale = TabletScale;
        }
        else
        {
            hOffset = HOffset;
            rangeY = RangeY;
            offsetY = OffsetY;
            scale = Scale;
        }

        // Must run before the click area is sized, because the area is taken from the new
        // localScale.
        SetPosition();
        float HClickArea = Screen.width * transform.localScale.x;
        float VClickArea = Screen.height * transform.localScale.y;

        // A zero override keeps the texture's own size, and so does a non-positive component on
        // its own axis.
        if (OverrideClickArea != Vector2.zero)
        {
            if (OverrideClickArea.x > 0f)
            {
                HClickArea = Screen.width * OverrideClickArea.x;
            }
            if (OverrideClickArea.y > 0f)
            {
                VClickArea = Screen.height * OverrideClickArea.y;
            }
        }
        buttonRect = new Rect(Screen.width * transform.position.x + hOffset * Screen.height / Screen.width - HClickArea / 2.0f,
                              Screen.height * transform.position.y - VClickArea / 2.0f,
                              HClickArea, VClickArea);

        Color aux = Guide.GetComponent<GUITexture>().color;
        aux.a = targetA;
        Guide.GetComponent<GUITexture>().color = aux;
        GetComponent<GUITexture>().color = aux;
    }

    public virtual void Start()
    {
        // The input manager holds the angle; the slider starts on the step that gives it.
        FlapsAngle = InputManager.ActiveInputManager.Flaps;
        // Stops on the first quarter step whose angle is at least the stored one; e.g. 15 passes 0
        // and 0.25 and stops at 0.5, and any angle above 25 ends at 1.0.
        for (Flaps = 0.0f; Flaps < 1.0f && GetFlapsAngle(Flaps) < FlapsAngle; Flaps += 0.25f) { }
        transform.position = new Vector3(transform.position.x,
                                         (offsetY + (1.0f - Flaps) * rangeY),
                                         transform.position.z);
    }

    protected virtual void Update()
    {
        if (Master.Paused)
        {
            return;
        }

        if (InputManager.ActiveInputManager.Flaps != FlapsAngle)
        {
            // Within one degree the angle snaps to the target, otherwise it eases by a deltaTime
            // fraction of the gap each frame.
            if (Mathf.Abs(InputManager.ActiveInputManager.Flaps - FlapsAngle) < 1.0f)
            {
                InputManager.ActiveInputManager.Flaps = FlapsAngle;
            }
            else
            {
                InputManager.ActiveInputManager.Flaps = Mathf.Lerp(InputManager.ActiveInputManager.Flaps,
                                                                  FlapsAngle, Time.deltaTime);
            }

            transform.position = new Vector3(transform.position.x,
                                             (offsetY + (1.0f - Flaps) * rangeY),
                                             transform.position.z);
        }

        if (ForceShow)
        {
            Color color = Guide.GetComponent<GUITexture>().color;
            color.a = 1.0f;
            // Holding currentA at 1 means that once ForceShow is cleared, the fade starts from
            // full alpha.
            currentA = 1.0f;

            Guide.GetComponent<GUITexture>().color = color;
            GetComponent<GUITexture>().color = color;
        }
        else
        {
            if (currentA != targetA)
            {
                // Fading in uses TimeIn and fading out uses TimeOut; smaller times move faster,
                // since each frame covers deltaTime/time of the gap.
                float time = targetA > currentA ? TimeIn : TimeOut;

                currentA = Mathf.Lerp(currentA, targetA, Time.deltaTime / time);
                // The snap ends the Lerp, which would otherwise only approach the target and never
                // reach it.
                if (Mathf.Abs(currentA - targetA) < 0.01f)
                {
                    currentA = targetA;
                }

                Color color = Guide.GetComponent<GUITexture>().color;
                color.a = currentA;

                Guide.GetComponent<GUITexture>().color = color;
                GetComponent<GUITexture>().color = color;
            }
        }

        // Returning here still leaves the angle easing and the fade above running.
        if (ControlsDisabled)
        {
            return;
        }

        if (!Master.InputKeyboard)
        {
            if (Input.touchCount > 0)
            {
                // Rebuilt from the current position on each frame, because the knob moves up and
                // down.
                Rect touchRect = new Rect(Screen.width * transform.position.x - buttonRect.width / 2.0f,
                                          Screen.height * transform.position.y - buttonRect.height / 2.0f,
                                          buttonRect.width, buttonRect.height);

                foreach (Touch touch in Input.touches)
                {
                    switch (touch.phase)
                    {
                        case TouchPhase.Began:
                            // Once one finger owns the drag, other touches are ignored until that
                            // finger lifts.
                            if (!dragging && touchRect.Contains(touch.position))
                            {
                                targetA = 1.0f;
                                fingerId = touch.fingerId;
                                dragging = true;
                            }
                            break;
                        case TouchPhase.Moved:
                            if (dragging && fingerId == touch.fingerId)
                            {
                                // Touch height as a fraction of the screen, clamped to the track
                                // from offsetY to offsetY + rangeY.
                                float aux = Mathf.Min(touch.position.y / Screen.height, offsetY + rangeY);
                                aux = Mathf.Max(aux, offsetY);

                                // Rounds to three decimals and flips, so the top of the track is
                                // 0; e.g. offsetY 0.2, rangeY 0.5 and a touch at 0.6 give 1 - 0.8
                                // = 0.2, which snaps to 0.25, an angle of 10.
                                Flaps = GetNearestValue(1.0f - Mathf.Round((aux -offsetY) / rangeY * 1000)/1000);
                                FlapsAngle = GetFlapsAngle(Flaps);
                            }
                            break;
                        case TouchPhase.Ended:
                        case TouchPhase.Canceled:
                            if (dragging && fingerId == touch.fingerId)
                            {
                                fingerId = -1;
                                targetA = 0.1f;
                                dragging = false;
                            }
                            break;
                    }
                }
            }
        }
        else // KEYBOARD
        {
            if (!dragging)
            {
                if (Input.GetMouseButtonDown(0))
                {
                    Rect touchRect = new Rect(Screen.width * transform.position.x - buttonRect.width / 2.0f,
                                              Screen.height * transform.position.y - buttonRect.height / 2.0f,
                                              buttonRect.width, buttonRect.height);

                    if (!dragging && touchRect.Contains(Input.mousePosition))
                    {
                        // The mouse has no finger id, so 0 marks an active drag.
                        fingerId = 0;
                        targetA = 1.0f;
                        dragging = true;
                    }
                }
            }
            else
            {
                // Same mapping as for touch, but it follows the mouse on each frame until the
                // button is released.
                float aux = Mathf.Min(Input.mousePosition.y / Screen.height, offsetY + rangeY);
                aux = Mathf.Max(aux, offsetY);

                Flaps = GetNearestValue(1.0f - Mathf.Round((aux -offsetY) / rangeY * 1000)/1000);
                FlapsAngle = GetFlapsAngle(Flaps);

                if (Input.GetMouseButtonUp(0))
                {
                    fingerId = -1;
                    targetA = 0.1f;
                    dragging = false;
                }
            }

            bool forceTargetA = false;

            // Moves 0.03 per frame without snapping, and only while the input manager's Potenza is
            // above 0.95; GetFlapsAngle still maps the value to its band.
            if (Input.GetKey("joystick button 2") && InputManager.ActiveInputManager.Potenza > 0.95f)
            {
                Flaps = Mathf.Max(Flaps - 0.03f, 0.0f);
                FlapsAngle = GetFlapsAngle(Flaps);
                targetA = 1.0f;
                forceTargetA = true;
            }
            // Raises the value only while Potenza is below 0.05.
            if (Input.GetKey("joystick button 0") && InputManager.ActiveInputManager.Potenza < 0.05f)
            {
                Flaps = Mathf.Min(Flaps + 0.03f, 1.0f);
                FlapsAngle = GetFlapsAngle(Flaps);
                targetA = 1.0f;
                forceTargetA = true;
            }

            // With no gamepad button held and no drag, the target returns to faded every frame.
            if (!forceTargetA && !dragging)
            {
                if (targetA != 0.1f)
                {
                    targetA = 0.1f;
                }
            }
        }
    }

    /// <summary>
    /// Snaps to quarter steps; each band starts halfway between two steps.
    /// </summary>
    private float GetNearestValue(float Value)
    {
        // E.g. 0.2 returns 0.25 and 0.9 returns 1.0.
        if (Value < (0.125f))
            return 0.0f;
        if (Value >= (0.125f) && Value < (0.375f))
            return 0.25f;
        if (Value >= (0.375f) && Value < (0.625f))
            return 0.50f;
        if (Value >= (0.625f) && Value < (0.875f))
            return 0.75f;
        return 1.0f;
    }

    /// <summary>
    /// Maps the same bands as GetNearestValue to degrees, so unsnapped gamepad values get an angle
    /// too.
    /// </summary>
    private float GetFlapsAngle(float Value)
    {
        if (Value < (0.125f))
            return 0.00f;
        if (Value >= (0.125f) && Value < (0.375f))
            return 10.0f;
        if (Value >= (0.375f) && Value < (0.625f))
            return 15.0f;
        if (Value >= (0.625f) && Value < (0.875f))
            return 25.0f;
        return 40.0f;
    }
}
