/*
 * Fades a HUD icon up to full opacity while the gear or brake is moving, and back down to 0.1
 * alpha only once both have stopped. Start sizes the icon and anchors it to the screen. The
 * setters change only the target alpha, and Update eases CurrentAlpha toward it each frame.
 * ForceShow overrides the fade with full opacity.
 */
using UnityEngine;

[ExecuteInEditMode]
public class GUITextureGear : MonoBehaviour {

    public eAnControlAlign Align;
    public eAnControlScaleType ScaleType = eAnControlScaleType.SCALEBYWIDTH;
    public float Scale = 1f;
    public float TabletScale = 1f;

    public bool ForceShow = false;

    public float TimeIn = 0.1f;
    public float TimeOut = 0.4f;

    public float CurrentAlpha = 0.1f;

    private float targetA = 0.1f;
    private bool movingGear = false;
    public bool MovingGear {
        get {
            return movingGear;
        }
        set {
            movingGear = value;
            // Clearing gear motion keeps the icon bright while the brake is still moving.
            if (movingGear)
                targetA = 1f;
            else if (!movingBrake)
                targetA = 0.1f;
        }
    }

    private bool movingBrake = false;
    public bool MovingBrake {
        get {
            return movingBrake;
        }
        set {
            movingBrake = value;
            if (movingBrake)
                targetA = 1f;
            else if (!movingGear)
                targetA = 0.1f;
        }
    }
    public Texture GearUp;

    private float scale = 1f;
    protected virtual void Start() {
        if (Master.IsTablet)
            scale = TabletScale;
        else
            scale = Scale;

        if (ScaleType == eAnControlScaleType.SCALEBYWIDTH) {
            // Height is corrected for screen and texture aspect so the icon keeps its pixel shape:
            // scale 0.1 on 1920x1080 with a square texture gives 0.1 by about 0.178.
            transform.localScale = new Vector3(scale, 
                (scale * Screen.width / Screen.height * GetComponent<GUITexture>().texture.height / GetComponent<GUITexture>().texture.width), 1f);
        }
        else if (ScaleType == eAnControlScaleType.SCALEBYHEIGHT) {
            transform.localScale = new Vector3((scale * Screen.height / Screen.width * GetComponent<GUITexture>().texture.width / GetComponent<GUITexture>().texture.height), 
                scale, 1f);
        }

        if (Align == eAnControlAlign.LEFT) {
            // Offsetting by half the size puts the icon's lower-left corner at the origin, while
            // RIGHT puts its right edge at 1.
            transform.localPosition = new Vector3(transform.localScale.x / 2, transform.localScale.y / 2, transform.localPosition.z);
        }
        else if (Align == eAnControlAlign.RIGHT) {
            transform.localPosition = new Vector3(1 - transform.localScale.x / 2, transform.localScale.y / 2,
                transform.localPosition.z);
        }
    }

    private void Update() {
        if (ForceShow) {
            Color c = GetComponent<GUITexture>().color;
            c.a = 1f;
            CurrentAlpha = 1f;
            GetComponent<GUITexture>().color = c;
        }
        else {
            if (CurrentAlpha != targetA) {
                float _timeToFade = (targetA > CurrentAlpha) ? TimeIn : TimeOut;
                // Each frame closes deltaTime over the fade time of the remaining gap, so TimeIn
                // 0.1 at 0.02 seconds per frame closes 20% of it.
                CurrentAlpha = Mathf.Lerp(CurrentAlpha, targetA, Time.deltaTime / _timeToFade);
                // Lerp only approaches the target, so the alpha snaps to it once within 0.01.
                if (Mathf.Abs(CurrentAlpha - targetA) < 0.01f) {
                    CurrentAlpha = targetA;
                }

                Color c = GetComponent<GUITexture>().color;
                c.a = CurrentAlpha;
                GetComponent<GUITexture>().color = c;
            }
        }
    }
}
