/*
 * Holds the pilot's control values in public fields that Aircraft.FixedUpdate reads through
 * ActiveInputManager, which Awake sets. Update runs only while playing and not paused. It
 * refreshes the stick from the keyboard axes or the accelerometer, ramps the throttle with keys,
 * and toggles the gear and hook on key presses. Level.InitMission and Aircraft.Lancio also write
 * Potenza directly.
 */
using UnityEngine;

/// <summary>
/// The pilot's stick (AsseH, AsseV: -1..1), throttle, flaps (degrees) and airbrake, as the
/// controls set them; the pilot's keys also move the gear and the hook.
/// </summary>
public class InputManager : MonoBehaviour
{
    /// <summary>
    /// The most recently awakened instance replaces any earlier one.
    /// </summary>
    public static InputManager ActiveInputManager;

    public float Potenza = 0;
    public float Flaps = 0;
    public float Airbrake = 0;
    public float AsseH = 0;
    public float AsseV = 0;

    void Awake()
    {
        ActiveInputManager = this;
    }

    void Update()
    {
        if (Master.GameState != eGameState.PLAYING || Master.Paused)
            return;

        if (Master.InputKeyboard)
        {
            AsseH = Input.GetAxis("Horizontal");
            AsseV = Input.GetAxis("Vertical");
        }
        else
        {
            AsseH = Input.acceleration.x;
            AsseV = Input.acceleration.y;
        }

        // The throttle moves 0.5 per second, clamped to 0..1. From the start value of 0.16,
        // holding q reaches 0 after 0.32 s, which is 16 frames of 0.02.
        if (Input.GetKey("joystick button 2") || Input.GetKey("e"))
            Potenza = Mathf.Min(Potenza + 0.5f * Time.deltaTime, 1);
        if (Input.GetKey("joystick button 0") || Input.GetKey("q"))
            Potenza = Mathf.Max(Potenza - 0.5f * Time.deltaTime, 0);

        // This is null until the level's Awake has run.
        if (Level.ActiveLevel == null)
            return;
        Aircraft aircraft = Level.ActiveLevel.ActiveAircraft;
        if (Input.GetKeyDown("g"))
        {
            // Only DOWN and UP respond to the key, so a press is ignored while the gear is moving.
            if (aircraft.LandingGearState == eGearState.DOWN)
                aircraft.SetLandingGearUp();
            else if (aircraft.LandingGearState == eGearState.UP)
                aircraft.SetLandingGearDown();
        }
        if (Input.GetKeyDown("h"))
            aircraft.HookEnabled = !aircraft.HookEnabled;
    }
}
