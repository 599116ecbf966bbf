using UnityEngine;

/// <summary>
/// The pilot's throttle, flaps (degrees) and airbrake, as the controls set them.
/// </summary>
public class InputManager : MonoBehaviour
{
    public static InputManager ActiveInputManager;

    public float Potenza = 0;
    public float Flaps = 0;
    public float Airbrake = 0;

    void Awake()
    {
        ActiveInputManager = this;
    }
}
