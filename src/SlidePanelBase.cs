using UnityEngine;

/// <summary>
/// A panel of controls that slides to show one page at a time: SetPage moves it by the offset
/// that brings the page on screen.
/// </summary>
public class SlidePanelBase : MonoBehaviour
{
	public virtual void SetPage(float x, float y)
	{
		transform.localPosition += new Vector3(x, y, 0);
	}
}
