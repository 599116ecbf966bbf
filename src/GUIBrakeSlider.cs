/*
 * A vertical air-brake slider drawn as a GUITexture at the right screen edge. Dragging it by touch
 * or mouse sets the target AirBrake, and Update eases InputManager's Airbrake toward that target
 * and moves the knob to match. Awake scales offset, range and hit area for tablets, and Start
 * places the knob from the current brake. The Guide's GUITextureGear supplies the alpha this
 * slider copies and is told MovingBrake while a drag or the brake key is held. Releasing any of
 * them sets AirBrake back to 0.
 */
using UnityEngine;

public class GUIBrakeSlider : MonoBehaviour {
	public float Scale = 1.0f;
	public float TabletScale = 1.0f;
	/// <summary>
	/// Target brake value, where 1 puts the knob at offsetY (the bottom) and 0 puts it at offsetY +
	/// rangeY.
	/// </summary>
	public float AirBrake;
	public Transform Guide;
	public float OffsetY;		// normalized value on the screen
	public float RangeY;
	public Vector2 OverrideClickArea = Vector2.zero;
	public bool ControlsDisabled = false;
	
	private float offsetY;
	private float rangeY;
	private Rect buttonRect;
	private bool dragging = false;
	/// <summary>
	/// Set to -1 when idle, to the touch id during a touch drag, to 0 for a mouse drag and to 1
	/// while the joystick or Z key holds the brake.
	/// </summary>
	private int fingerId = -1;
    private float currentA = 0.1f;
	private float scale = 1;

    public void SetPosition() {
        // Keeps the texture's aspect at height `scale`. For example, scale 0.2 on 1920x1080 with a
        // 64x256 texture gives x = 0.2*1080/1920*64/256 = 0.028125, and x is then set to 1 -
        // 0.0140625 so the right edge touches the screen edge.
        transform.localScale = new Vector3(scale * Screen.height / Screen.width * GetComponent<GUITexture>().texture.width / GetComponent<GUITexture>().texture.height, scale, 1);
        transform.localPosition = new Vector3(1f - transform.localScale.x/2f, transform.localPosition.y, transform.localPosition.z);
    }
	
	protected virtual void Awake() {
        if (Master.IsTablet) {
            // Keeps travel proportional to the enlarged knob, e.g. RangeY 0.3, Scale 1 and
            // TabletScale 1.5 give rangeY 0.45.
            rangeY = RangeY / Scale * TabletScale;
            offsetY = OffsetY / Scale * TabletScale;
			scale = TabletScale;
        } else {
            rangeY = RangeY;
            offsetY = OffsetY;
			scale = Scale;
        }
		
		SetPosition();
        float rectWidth = Screen.width * transform.localScale.x;
        float rectHeight = Screen.height * transform.localScale.y;
		// An axis left at 0 keeps the texture's own pixel size for that axis.
		if (OverrideClickArea != Vector2.zero) {
			if (OverrideClickArea.x > 0) {
				rectWidth = Screen.width * OverrideClickArea.x;
			}
			if (OverrideClickArea.y > 0) {
				rectHeight = Screen.height * OverrideClickArea.y;
			}
		}
		// Only the width and height are reused, since Update rebuilds the rectangle around the
		// knob's current position.
		buttonRect = new Rect(Screen.width * transform.position.x - rectWidth / 2, Screen.height * transform.position.y - rectHeight / 2, rectWidth, rectHeight);
		
		Color newColor = GetComponent<GUITexture>().color;
		newColor.a = currentA;
		GetComponent<GUITexture>().color = newColor;
	}
	
	public virtual void Start() {
		AirBrake = InputManager.ActiveInputManager.Airbrake;
		transform.position = new Vector3(transform.position.x, offsetY + (1 - InputManager.ActiveInputManager.Airbrake) * rangeY, transform.position.z);
	}
	
	protected virtual void Update() {
		if (Master.Paused)
			return;
		
		if (InputManager.ActiveInputManager.Airbrake != AirBrake) {
			// The factor deltaTime/0.1 closes about a sixth of the gap per frame at 60 fps. The
			// 0.01 snap below lets the value actually reach the target so this branch stops
			// running.
			InputManager.ActiveInputManager.Airbrake = Mathf.Lerp(InputManager.ActiveInputManager.Airbrake, AirBrake, Time.deltaTime / 0.1f);
			if (Mathf.Abs(InputManager.ActiveInputManager.Airbrake - AirBrake) < 0.01f) {
				InputManager.ActiveInputManager.Airbrake = AirBrake;
			}
			// The knob is drawn through EaseOut of 1 - Airbrake, while drag input is mapped
			// through EaseIn of height.
			transform.position = new Vector3(transform.position.x, offsetY + Easing.EaseOut(1f - InputManager.ActiveInputManager.Airbrake, EasingType.Quadratic) * rangeY, transform.position.z);
		}
        
        // Copies the Guide's alpha only when it changes, so the colour isn't reassigned every
        // frame.
        if (currentA != Guide.GetComponent<GUITextureGear>().CurrentAlpha) {
            currentA = Guide.GetComponent<GUITextureGear>().CurrentAlpha;
			Color newColor = GetComponent<GUITexture>().color;
			newColor.a = currentA;
			GetComponent<GUITexture>().color = newColor;
        }
		if (!ControlsDisabled) {
			if (!Master.InputKeyboard) {
		        // iOS
				if (Input.touchCount > 0) {
		            Rect rect = new Rect(Screen.width * transform.position.x - buttonRect.width / 2f, Screen.height * transform.position.y - buttonRect.height / 2f, buttonRect.width, buttonRect.height);
		            foreach (Touch touch in Input.touches) {
						switch (touch.phase) {
						case TouchPhase.Began:
				            if (!dragging && rect.Contains(touch.position)) {
								Guide.GetComponent<GUITextureGear>().MovingBrake = true;
								fingerId = touch.fingerId;
								dragging = true;
						    }
							break;
						case TouchPhase.Moved:
		            	    if (dragging && fingerId == touch.fingerId) {
								// Clamps the touch height into [offsetY, offsetY + rangeY]. With
								// offsetY 0.2 and rangeY 0.5, a touch at 0.45 of the screen height
								// normalises to 0.5, which is eased, rounded to three decimals and
								// subtracted from 1.
								float finalY = Mathf.Min(touch.position.y / Screen.height, offsetY + rangeY);
				                finalY = Mathf.Max(finalY, offsetY);
								AirBrake = 1f - Mathf.Round(Easing.EaseIn((finalY - offsetY) / rangeY, EasingType.Quadratic) * 1000f) / 1000f;
		           		 	}
							break;
						case TouchPhase.Ended:
						case TouchPhase.Canceled:
		                  	if (dragging && fingerId == touch.fingerId) {
								// The brake is held only while touched, so ending the drag returns
								// the target to 0.
								AirBrake = 0;
								fingerId = -1;
		                		Guide.GetComponent<GUITextureGear>().MovingBrake = false;
		                   		dragging = false;
		           			}
							break;
						}
		            }
		        }
			} else {
			    if (!dragging) {
			        if (Input.GetMouseButtonDown(0)) {
			            Rect rect = new Rect(Screen.width * transform.position.x - buttonRect.width / 2f, Screen.height * transform.position.y - buttonRect.height / 2f, buttonRect.width, buttonRect.height);
			            if (!dragging && rect.Contains(Input.mousePosition)) {
			                fingerId = 0;
							Guide.GetComponent<GUITextureGear>().MovingBrake = true;
			                dragging = true;
			            }
			        }
			    } else {
					// The target follows the pointer every frame of the drag, and on the release
					// frame it is then overwritten with 0.
					float finalY = Mathf.Min(Input.mousePosition.y / Screen.height, offsetY + rangeY);
	                finalY = Mathf.Max(finalY, offsetY);
					AirBrake = 1f - Mathf.Round(Easing.EaseIn((finalY - offsetY) / rangeY, EasingType.Quadratic) * 1000f) / 1000f;
			        if (Input.GetMouseButtonUp(0)) {
						AirBrake = 0;
			            fingerId = -1;
						Guide.GetComponent<GUITextureGear>().MovingBrake = false;
			            dragging = false;
			        }
			    }
				// Because && binds before ||, Z applies the brake even in CombactMode, while
				// joystick button 3 works only outside it.
				if (!Level.ActiveLevel.CombactMode && Input.GetKey("joystick button 3") || Input.GetKey(KeyCode.Z)) {
					Guide.GetComponent<GUITextureGear>().MovingBrake = true;
					fingerId = 1;
					AirBrake = 1;
				} else if (fingerId == 1) {
					AirBrake = 0;
					Guide.GetComponent<GUITextureGear>().MovingBrake = false;
					fingerId = -1;
				}
			}
		}
    }
}
