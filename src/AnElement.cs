using UnityEngine;

/// <summary>
/// Base of the on-screen controls: knows the platform it runs on.
/// </summary>
public class AnElement : MonoBehaviour
{
	protected eAnPlatform Platform = eAnPlatform.ANDROID;

	protected virtual void Start()
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer)
			Platform = eAnPlatform.IOS;
		else
			Platform = eAnPlatform.ANDROID;
	}
}
