using UnityEngine;

/// <summary>
/// Plays the carrier landing level: the pilot flies the glide path to the deck with gear and hook
/// down, the engine's part reports the contacts, and the head-up display is printed once a second.
/// </summary>
public static class Program
{
    public static int Main()
    {
        Scene scene = Scene.Build<Level_F18_CarrierLanding>();
        scene.Start();
        Rigidbody body = scene.AircraftGo.GetComponent<Rigidbody>();
        Vector3 touchdown = new Vector3(0, 20, -100);
        bool onDeck = false;
        for (int frame = 1; frame < 3000 && Master.GameState == eGameState.PLAYING; frame++)
        {
            Vector3 position = scene.AircraftGo.transform.position;
            if (!onDeck)
            {
                scene.Aircraft.HookEnabled = true;
                body.velocity = (touchdown - position).normalized * 80;
                if (position.z >= touchdown.z)
                {
                    onDeck = true;
                    body.velocity = new Vector3(0, 0, body.velocity.z);
                    foreach (GameObject wheel in new GameObject[] { scene.Aircraft.goWheelFront, scene.Aircraft.goWheelLeft, scene.Aircraft.goWheelRight })
                        wheel.GetComponent<WheelCollider>().ground = scene.Ponte.GetComponent<Collider>();
                }
            }
            else if (onDeck && scene.Aircraft.WireNumber == 0 && scene.Aircraft.Stato == eAereoState.INPONTE)
                scene.Hook.SendMessage("OnTriggerEnter", GameObject.Find("cavo2").GetComponent<Collider>());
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

    static string Text(string name)
    {
        return GameObject.Find(name).GetComponent<GUIText>().text;
    }

}
