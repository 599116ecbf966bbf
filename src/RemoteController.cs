using UnityEngine;

public class RemoteController : MonoBehaviour {

	// Use this for initialization
    private void Start()
    {
        // Entering this scene puts the game straight into the playing state.
        Master.GameState = eGameState.PLAYING;
    }
	
	// Update is called once per frame
	private void Update () {

	}
}
