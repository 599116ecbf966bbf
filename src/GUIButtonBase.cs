/*
 * Base for screen-space GUITexture buttons. Start sizes the texture for phone or tablet, aligns it
 * and sizes its hit area. Each frame, Update follows a press by touch or mouse, swapping textureOn
 * and textureNormal, and calls Click when the press is released over the button. The clicked flag
 * carries a press from the frame it starts to the frame it ends, and subclasses act by overriding
 * OnClick.
 */
using UnityEngine;

public class GUIButtonBase : MonoBehaviour {
	public float Scale = 1.0f;
	public float TabletScale = 1.0f;
	public Texture textureNormal;
	public Texture textureOn;
	public eAnControlAlign Align;
  	public eAnControlScaleType ScaleType = eAnControlScaleType.SCALEBYWIDTH;
	public float Offset;
	public Vector2 OverrideClickArea = Vector2.zero;

	private Rect buttonRect;
	private bool clicked = false;
	private float scale = 1;
	
	void OnEnable()	{
		GetComponent<GUITexture>().enabled = true;
	}
	
	void OnDisable() {
		GetComponent<GUITexture>().enabled = false;
	}
	
	void Start() {
		if (Master.IsTablet) {
			scale = TabletScale;
		} else {
			scale = Scale;
		}
		if (ScaleType == eAnControlScaleType.SCALEBYWIDTH) {
      		// Width is `scale` of the screen and height follows the texture aspect. For example,
      		// 0.1 on 1920x1080 with a 128x64 texture gives y ≈ 0.0889, i.e. 192x96 pixels.
      		transform.localScale = new Vector3(scale, scale * Screen.width / Screen.height * textureNormal.height / textureNormal.width, 1.0f);
		} else if(ScaleType == eAnControlScaleType.SCALEBYHEIGHT) {
			transform.localScale = new Vector3(scale * Screen.height / Screen.width * textureNormal.width / textureNormal.height, scale ,1.0f);
		}
        float rectWidth = Screen.width * transform.localScale.x;
        float rectHeight = Screen.height * transform.localScale.y;
		if (OverrideClickArea != Vector2.zero) {
			if (OverrideClickArea.x > 0) {
				rectWidth = Screen.width * OverrideClickArea.x;
			}
			if (OverrideClickArea.y > 0) {
				rectHeight = Screen.height * OverrideClickArea.y;
			}
		}
        if (Align == eAnControlAlign.LEFT) {
            // Offset is in screen-height units and is converted to an x fraction by height/width,
            // so the gap is the same in pixels on either axis. Other Align values keep the scene's
            // x.
            transform.localPosition = new Vector3(transform.localScale.x / 2f + Offset * Screen.height / Screen.width, transform.localPosition.y, transform.localPosition.z);
        } else if (Align == eAnControlAlign.RIGHT) {
            transform.localPosition = new Vector3(1f - (transform.localScale.x / 2f + Offset * Screen.height / Screen.width), transform.localPosition.y, transform.localPosition.z);
        }
		buttonRect = new Rect(Screen.width * transform.position.x - rectWidth / 2, Screen.height * transform.position.y - rectHeight / 2, rectWidth, rectHeight);
	}
	
	/// <summary>
	/// Empty hook that subclasses override; Click calls it, so code can trigger the button without
	/// input.
	/// </summary>
	protected virtual void OnClick() {
	}

	public virtual void Click() {
		OnClick();
	}

	protected virtual void Update() {
		if (!Master.InputKeyboard) {
		    if (!clicked) {
		        if (Input.touchCount > 0) {
		            // Built from the current position each frame, so the hit area follows the
		            // button if it moves.
		            Rect rect = new Rect(Screen.width * transform.position.x - buttonRect.width / 2, Screen.height * transform.position.y - buttonRect.height / 2, buttonRect.width, buttonRect.height);
		            foreach (Touch touch in Input.touches) {
		                if (rect.Contains(touch.position) && touch.phase == TouchPhase.Began) {
		                    transform.GetComponent<GUITexture>().texture = textureOn;
		                    clicked = true;
		                }
		            }
		        }
		    } else {
		        // The texture is reset first and re-set to textureOn for each touch still inside.
		        // An Ended touch inside fires Click, while lifting every touch elsewhere only
		        // clears clicked.
		        if (Input.touchCount > 0) {
		            transform.GetComponent<GUITexture>().texture = textureNormal;
		            Rect rect = new Rect(Screen.width * transform.position.x - buttonRect.width / 2, Screen.height * transform.position.y - buttonRect.height / 2, buttonRect.width, buttonRect.height);
		            foreach (Touch touch in Input.touches) {
		                if (rect.Contains(touch.position)) {
		                    if (touch.phase == TouchPhase.Ended) {
		                        clicked = false;
		                        Click();
		                    } else {
		                        transform.GetComponent<GUITexture>().texture = textureOn;
		                    }
		                }
		            }
		        } else {
		            transform.GetComponent<GUITexture>().texture = textureNormal;
		            clicked = false;
		        }
		    }
		} else {
			if (!clicked) {
		        if (Input.GetMouseButtonDown(0)) {
		            Rect rect = new Rect(Screen.width * transform.position.x - buttonRect.width / 2, Screen.height * transform.position.y - buttonRect.height / 2, buttonRect.width, buttonRect.height);
		            if (rect.Contains(Input.mousePosition)) {
		                transform.GetComponent<GUITexture>().texture = textureOn;
		                clicked = true;
		            }
		        }
		    } else {
		        // The button shows pressed only while the pointer is over it. Releasing there
		        // calls Click, and releasing elsewhere just cancels the press.
		        transform.GetComponent<GUITexture>().texture = textureNormal;
		        Rect rect = new Rect(Screen.width * transform.position.x - buttonRect.width / 2, Screen.height * transform.position.y - buttonRect.height / 2, buttonRect.width, buttonRect.height);
		        if (rect.Contains(Input.mousePosition)) {
		            transform.GetComponent<GUITexture>().texture = textureOn;
		        }
		        if (Input.GetMouseButtonUp(0)) {
		            transform.GetComponent<GUITexture>().texture = textureNormal;
		            clicked = false;
		            if (rect.Contains(Input.mousePosition)) {
		                Click();
		            }
		        }
		    }
		}
    }
}
