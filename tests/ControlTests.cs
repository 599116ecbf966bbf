/*
 * Drives the GUI controls with simulated input. Mouse and Finger overwrite the static Input
 * fields, then advance the scene by one 0.02-second step, so each call is one frame whose press,
 * release or touch phase the components read during that step. Each test builds its objects
 * inactive with Make, fills their fields, activates them and runs a step before any input. The
 * touch parts clear Master.InputKeyboard first. Buttons, the flaps and brake sliders, the camera
 * drag and a slide-panel control are checked by the state they leave behind.
 */
using UnityEngine;
using Xunit;

public class ControlTests : GameTest
{
    /// <summary>
    /// Counts OnClick calls, so a test can tell how many clicks the base button logic fired.
    /// </summary>
    class CountingButton : GUIButtonBase
    {
        public int Clicks;
        protected override void OnClick() { Clicks++; }
    }

    /// <summary>
    /// All three values are rewritten on every call, so a press set here is cleared by the next
    /// Mouse call. A full click takes two calls: down=true, then up=true.
    /// </summary>
    static void Mouse(float x, float y, bool down, bool up)
    {
        Input.mousePosition = new Vector3(x, y, 0);
        Input.mouseButtonDown = down;
        Input.mouseButtonUp = up;
        Run(0.02f);
    }

    /// <summary>
    /// Replaces the whole touch array with one touch, so a finger not passed again is gone in the
    /// next frame. The id tells fingers apart.
    /// </summary>
    static void Finger(float x, float y, TouchPhase phase, int id = 0)
    {
        Input.touches = new Touch[] { new Touch { position = new Vector2(x, y), phase = phase, fingerId = id } };
        Run(0.02f);
    }

    [Fact]
    public void ScreenButtonClicksWhenPressedAndReleasedOnIt()
    {
        CountingButton button = Make<CountingButton>("button");
        button.gameObject.AddComponent<GUITexture>();
        button.textureNormal = new Texture2D(128, 64);
        button.textureOn = new Texture2D(128, 64);
        button.Scale = 0.1f;
        button.transform.localPosition = new Vector3(0, 0.5f, 0);
        // Activated only after its textures, scale and position are set, and one step runs before
        // any input arrives.
        button.gameObject.active = true;
        Run(0.02f);

        Mouse(96, 540, true, false);
        // While the press is held, the button shows textureOn.
        Assert.Same(button.textureOn, button.GetComponent<GUITexture>().texture);
        Mouse(96, 540, false, true);
        Assert.Equal(1, button.Clicks);
        // Pressing on the button but releasing at (900, 900), off it, must not add a second click.
        Mouse(96, 540, true, false);
        Mouse(900, 900, false, true);
        Assert.Equal(1, button.Clicks);

        Master.InputKeyboard = false;
        // A touch that begins and ends on the button counts as the second click.
        Finger(96, 540, TouchPhase.Began);
        Finger(96, 540, TouchPhase.Ended);
        Assert.Equal(2, button.Clicks);
    }

    [Fact]
    public void FlapsSliderSnapsToQuarterStepsAndEasesTheAngle()
    {
        InputManager input = Make<InputManager>("input");
        // An input flaps value of 25 is expected to read back on the slider as 0.75 after three
        // seconds; the later steps pair 0.25 with 10.
        input.Flaps = 25f;
        input.gameObject.active = true;
        GUITexture guide = Make<GUITexture>("guide");
        guide.gameObject.active = true;
        GUIFlapsSlider flaps = Make<GUIFlapsSlider>("flaps");
        flaps.gameObject.AddComponent<GUITexture>().texture = new Texture2D(64, 256);
        flaps.Guide = guide.transform;
        flaps.OffsetY = 0.2f;
        flaps.RangeY = 0.5f;
        flaps.Scale = 0.5f;
        flaps.gameObject.active = true;
        Run(3);
        float x = flaps.transform.position.x * Screen.width;
        Assert.Equal(0.75f, flaps.Flaps);
        Assert.Equal(25f, input.Flaps);

        // Pressing at 0.325 of the height and releasing higher, at 0.6, yields the lower step
        // 0.25, so the slider value falls as the pointer moves up the screen.
        Mouse(x, 0.325f * Screen.height, true, false);
        Mouse(x, 0.6f * Screen.height, false, true);
        Assert.Equal(0.25f, flaps.Flaps);
        // The input value is eased rather than set at once, hence the three-second run before 10
        // is checked.
        Run(3);
        Assert.Equal(10f, input.Flaps);

        // 0.8 lies below the top band, which starts halfway between 0.75 and 1.
        Mouse(x, 0.575f * Screen.height, true, false);
        Mouse(x, 0.3f * Screen.height, false, true);
        Assert.Equal(0.75f, flaps.Flaps);
        Run(3);
        Assert.Equal(25f, input.Flaps);

        // A cancelled touch lets go, so another finger can take the slider.
        Master.InputKeyboard = false;
        Finger(x, 0.325f * Screen.height, TouchPhase.Began);
        Finger(x, 0.325f * Screen.height, TouchPhase.Canceled);
        Finger(x, 0.325f * Screen.height, TouchPhase.Began, 1);
        // Finger 1 dragging to 0.6 gives 0.25, the same value the mouse release gave.
        Finger(x, 0.6f * Screen.height, TouchPhase.Moved, 1);
        Assert.Equal(0.25f, flaps.Flaps);
    }

    [Fact]
    public void BrakeSliderBrakesWhileDraggedOrHeldAndReleasesToZero()
    {
        Play<Level_F18_CarrierLanding>();
        GUITextureGear gear = Scene.Part("gear", S.Gui).AddComponent<GUITextureGear>();
        gear.gameObject.AddComponent<GUITexture>().texture = new Texture2D(64, 64);
        GUIBrakeSlider brake = Make<GUIBrakeSlider>("brake");
        brake.gameObject.AddComponent<GUITexture>().texture = new Texture2D(64, 128);
        brake.transform.parent = S.GUIControls.transform;
        brake.Guide = gear.transform;
        brake.OffsetY = 0.2f;
        brake.RangeY = 0.5f;
        brake.Scale = 0.3f;
        brake.gameObject.active = true;
        Run(0.02f);
        float x = brake.transform.position.x * Screen.width;

        // Holding z for a second drives the active InputManager's Airbrake to 1 and marks the gear
        // icon's brake as moving; clearing the key brings Airbrake back to 0.
        Input.keysHeld.Add("z");
        Run(1);
        Assert.Equal(1f, InputManager.ActiveInputManager.Airbrake);
        Assert.True(gear.MovingBrake);
        Input.keysHeld.Clear();
        Run(1);
        Assert.Equal(0f, InputManager.ActiveInputManager.Airbrake);

        Mouse(x, 0.7f * Screen.height, true, false);
        // Dragging from 0.7 down to 0.45 of the height without releasing reads 0.75; the release
        // then snaps the brake to 0 and stops the gear icon's brake movement.
        Mouse(x, 0.45f * Screen.height, false, false);
        Assert.Equal(0.75f, brake.AirBrake);
        Mouse(x, 0.45f * Screen.height, false, true);
        Assert.Equal(0f, brake.AirBrake);
        Assert.False(gear.MovingBrake);

        // With the panel's controls disabled, the held z key no longer moves Airbrake.
        S.GUIControls.GetComponent<GUISlidePanelControls>().ControlsDisabled = true;
        Input.keysHeld.Add("z");
        Run(1);
        Assert.Equal(0f, InputManager.ActiveInputManager.Airbrake);
    }

    [Fact]
    public void CameraDragInTheCentreTurnsTheCameraAndReleaseCentresIt()
    {
        Play<Level_F18_CarrierLanding>();
        CameraSmooth camera = GameObject.Find("CameraGroup").GetComponent<CameraSmooth>();
        // This is the camera offset from the aircraft at rest. The drag must move the camera more
        // than 5 units from it, and the release must bring it back within 0.01.
        Vector3 behind = camera.transform.position - S.AircraftGo.transform.position;

        Mouse(960, 540, true, false);
        // A drag from the centre to x 1440 gives AngleX -0.25.
        Mouse(1440, 540, false, false);
        Assert.Equal(-0.25f, camera.AngleX);
        Assert.True(Vector3.Distance(behind, camera.transform.position - S.AircraftGo.transform.position) > 5);
        Mouse(1440, 540, false, true);
        Assert.Equal(0f, camera.AngleX);
        Assert.True(Vector3.Distance(behind, camera.transform.position - S.AircraftGo.transform.position) < 0.01f);

        // A drag that starts at (100, 100), away from the centre, leaves the angle at 0.
        Mouse(100, 100, true, false);
        Mouse(1440, 540, false, false);
        Assert.Equal(0f, camera.AngleX);

        Master.InputKeyboard = false;
        Finger(960, 540, TouchPhase.Began);
        Finger(1440, 540, TouchPhase.Moved);
        // A touch drag that ends Canceled leaves the angle at 0.
        Finger(1440, 540, TouchPhase.Canceled);
        Assert.Equal(0f, camera.AngleX);
    }

    [Fact]
    public void ControlShowsItsEnabledStateAndFocusMovesThePanel()
    {
        GUISlidePanelControls panel = Make<GUISlidePanelControls>("panel");
        panel.gameObject.active = true;
        AnControl control = Make<AnControl>("control");
        GUITexture icon = Scene.Part("icon", control.gameObject).AddComponent<GUITexture>();
        control.slidePanel = panel;
        control.transform.parent = panel.transform;
        // Starting disabled, the icon shows at alpha 0.2; setting ControlEnabled brings it to 1
        // immediately, with no step run in between.
        control.StartEnabled = false;
        control.transform.localPosition = new Vector3(0.3f, 0.4f, 0);
        control.transform.localScale = new Vector3(0.2f, 0.2f, 1);
        control.gameObject.active = true;
        Run(0.02f);

        Assert.Equal(0.2f, icon.color.a);
        control.ControlEnabled = true;
        Assert.Equal(1f, icon.color.a);
        control.GotFocus();
        // A second GotFocus keeps the control focused. The expected panel offset (-0.2, -0.3) is
        // the negated control position (0.3, 0.4) shifted by half its 0.2 scale.
        control.GotFocus();
        Assert.True(control.Focused);
        Assert.Equal(new Vector3(-0.2f, -0.3f, 0), panel.transform.localPosition);
    }
}
