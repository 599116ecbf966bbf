using UnityEngine;

[ExecuteInEditMode]
public class AnControl: AnElement
{
	// Query which control gets focused when a tab event is called
	public int TabOrder = 0;
	
	// Query whether this control has focus
	[HideInInspector]
	public bool Focused = false;
	
	// Is this control on a slide panel?
	public SlidePanelBase slidePanel;
	
	// Default to Enabled
	public bool StartEnabled = true;
	public float EnabledAlpha = 1.0f;
	public float DisabledAlpha = 0.2f;
	
	// Default to Enabled.
	protected bool controlEnabled = true;

	// Wire this control up
	protected override void Start()
	{
		// Base setup runs first, before Platform is read.
		base.Start();
		
		// Don't plot these controls on iOS - check editor and runtime platforms
		if (Platform == eAnPlatform.IOS)
			gameObject.SetActiveRecursively(false);
		
		// Only a disabled start needs applying here, since textures keep their own alpha when
		// enabled.
		if (!StartEnabled)
			ControlEnabled = StartEnabled;
	}

	// Changes texture of children
	public bool ControlEnabled
	{
		get {
			return controlEnabled;
		}
		set {
			controlEnabled = value;
			// Change the transparency of the child textures
			foreach (GUITexture tex in GetComponentsInChildren<GUITexture>())
			{
				// Change transparency
				Color col = tex.color;
				// Only alpha changes; each texture keeps its own RGB.
				if (value)
					tex.color = new Color (col.r, col.g, col.b, EnabledAlpha);
				else
					tex.color = new Color (col.r, col.g, col.b, DisabledAlpha);
			}
		}
	}
	
	// Set us back the way we were
	protected virtual void OnEnable()
	{
		// Reapplies the stored state so child textures get their enabled or disabled alpha again
		// each time this object is enabled.
		ControlEnabled = controlEnabled;
	}
	
	protected virtual void OnDisable() {}
		
	// Override these functions to add custom functionality
	public virtual void GotFocus()
	{
		// Make the slide panel change to this page automatically
		// We use position for checking line of sight. If not in line of sight then reset to what it should be
		if(slidePanel != null)
		{
			// SetPage receives the negated position plus half the world scale on each axis, e.g. x
			// 0.3 and scale 0.2 gives -0.3 + 0.1 = -0.2.
			slidePanel.SetPage((-transform.position.x + (transform.lossyScale.x / 2.0f)), (-transform.position.y + (transform.lossyScale.y / 2.0f)));
		}

		Focused = true;
	}
	
	public virtual void LostFocus()
	{
		Focused = false;
	}
}
