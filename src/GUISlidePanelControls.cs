using UnityEngine;

/// <summary>
/// The slide panel holding the flight controls; disabling it disables the sliders on it.
/// </summary>
public class GUISlidePanelControls : SlidePanelBase
{
	private bool controlsDisabled = false;

	public bool ControlsDisabled
	{
		get { return controlsDisabled; }
		set
		{
			controlsDisabled = value;
			foreach (GUIBrakeSlider slider in GetComponentsInChildren<GUIBrakeSlider>())
				slider.ControlsDisabled = value;
			foreach (GUIFlapsSlider slider in GetComponentsInChildren<GUIFlapsSlider>())
				slider.ControlsDisabled = value;
		}
	}
}
