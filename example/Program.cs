using UnityEngine;

/// <summary>
/// Plays the carrier landing level. The pilot lowers the hook with "h", holds the glide path to
/// the deck with the stick and brings the throttle to idle on the deck; the engine's part reports
/// the contacts (the wheels on the deck, the hook on a wire). The head-up display is printed once
/// a second.
/// </summary>
public static class Program
{
    public static int Main()
    {
        Scene scene = Scene.Build<Level_F18_CarrierLanding>();
        scene.Start();
        Input.keysDown.Add("h");
        float deck = scene.Ponte.transform.position.y;
        // The glide path ends a metre under the middle of the deck, so it meets the deck.
        Vector3 aim = new Vector3(0, deck - 1, 0);
        bool onDeck = false;
        for (int frame = 1; frame < 3000 && Master.GameState == eGameState.PLAYING; frame++)
        {
            Transform aircraft = scene.AircraftGo.transform;
            if (!onDeck)
            {
                float pitch = Degrees(aircraft.forward.y), glide = Degrees((aim - aircraft.position).normalized.y);
                Input.axes["Vertical"] = Mathf.Clamp((glide - pitch) / 2, -1, 1);
                if (aircraft.position.y <= deck)
                {
                    onDeck = true;
                    Input.axes["Vertical"] = 0;
                    Input.keysHeld.Add("q");
                    foreach (GameObject wheel in new GameObject[] { scene.Aircraft.goWheelFront, scene.Aircraft.goWheelLeft, scene.Aircraft.goWheelRight })
                        wheel.GetComponent<WheelCollider>().ground = scene.Ponte.GetComponent<Collider>();
                }
            }
            else
            {
                aircraft.position = new Vector3(aircraft.position.x, deck, aircraft.position.z);
                if (scene.Aircraft.WireNumber == 0 && scene.Aircraft.Stato == eAereoState.INPONTE)
                    scene.Hook.SendMessage("OnTriggerEnter", GameObject.Find("cavo2").GetComponent<Collider>());
            }
            Engine.Frame(0.02f);
            if (frame % 50 == 0 && Master.GameState == eGameState.PLAYING)
                System.Console.WriteLine("{0,5:0}s  speed {1,4} kt  alt {2,6} ft  dist {3,4} nm  target {4}  {5}",
                    Time.time, Text("GUISpeed"), Text("GUIAlt"), Text("GUIDistance"), Text("GUILabelTarget"), scene.Aircraft.Stato);
        }
        System.Console.WriteLine("Wire caught: {0}", scene.Aircraft.WireNumber);
        System.Console.WriteLine("Level: {0}, menu: {1}", Master.GameState, scene.Managers.GetComponentsInChildren<Transform>()[1].name);
        ((Level_Replay)scene.Level).StartReplay();
        Scene.Run(3);
        System.Console.WriteLine("Replay camera: {0}", Text("GUICameraTitle"));
        return Master.GameState == eGameState.WIN ? 0 : 1;
    }

    static float Degrees(float sine)
    {
        return (float)System.Math.Asin(sine) * Mathf.Rad2Deg;
    }

    static string Text(string name)
    {
        return GameObject.Find(name).GetComponent<GUIText>().text;
    }
}
