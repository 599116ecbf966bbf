/*
 * Launch button that shows the XPeria texture while the phone controller is enabled and
 * textureNormal otherwise. Joystick button 1 or a click launches the active aircraft.
 */
using UnityEngine;

[ExecuteInEditMode]
public class GUILaunch : GUIButtonBase {

    public Texture XPeria;

    protected override void Update()
    {
        base.Update();

        if (Master.IsXPeria && Master.XPeria.PhoneControllerEnabled)
        {
            if (this.GetComponent<GUITexture>().texture != this.XPeria)
            {
                this.GetComponent<GUITexture>().texture = this.XPeria;
            }
        }
        else
        {
            // The texture is restored only when XPeria is the one shown, so other textures are
            // left alone.
            if (this.GetComponent<GUITexture>().texture == this.XPeria)
            {
                this.GetComponent<GUITexture>().texture = this.textureNormal;
            }
        }
        // keyboard control
        if (Input.GetKeyDown("joystick button 1"))
        {
            this.Click();
        }
    }

    public override void Click()
    {
        Level.ActiveLevel.ActiveAircraft.Lancio();
        // Disabling stops this Update, so the joystick button cannot launch again until the
        // component is re-enabled.
        this.enabled = false;
    }
}
