/*
 * Moves a ship around a square of corners 1000 units out on x and z from its starting point. Start
 * records that point and the first corner, and FixedUpdate, only while playing, switches corners
 * on arrival, turns gradually toward the current one and moves forward.
 */
using UnityEngine; 

public class Battleship : MonoBehaviour 
{ 
    private Vector3 initialPosition=Vector3.zero;
    private Vector3 nextPosition = Vector3.zero; 
    public Transform MainTransform;

    /// <summary>
    /// Corner index; case 0 re-targets the first corner, still in range, so the next step advances
    /// to case 1.
    /// </summary>
    private int side;
    public float Speed = 10.0f; 

    void Start()
    { 
        if (Master.GameState==eGameState.MENU) enabled = false;
        else
        {
            initialPosition = MainTransform.position;
            nextPosition = new Vector3(initialPosition.x-1000, 0, initialPosition.z+1000);
        }
    } 

    void FixedUpdate() 
    { 
        if (Master.GameState != eGameState.PLAYING) return;

        // Within 50 units counts as arrival.
        if (Vector3.Distance(MainTransform.position, nextPosition) < 50)
        {
            switch(side)
            {
                case 0:
                    nextPosition = new Vector3(initialPosition.x - 1000, 0, initialPosition.z + 1000);
                    side = 1;
                    break;
                case 1:
                    nextPosition = new Vector3(initialPosition.x + 1000, 0, initialPosition.z + 1000);
                    side = 2;
                    break;
                case 2:
                    nextPosition = new Vector3(initialPosition.x + 1000, 0, initialPosition.z - 1000);
                    side = 3;
                    break;
                case 3:
                    nextPosition = new Vector3(initialPosition.x - 1000, 0, initialPosition.z - 1000);
                    side = 0;
                    break;
            }
        }

        var targetDir = nextPosition - MainTransform.position; 
        var rotation = Quaternion.LookRotation(targetDir); 
        // For example, a 0.02 s step slerps 0.2% of the remaining angle.
        MainTransform.rotation = Quaternion.Slerp(MainTransform.rotation, rotation, Time.deltaTime / 10);//turn speed

        // Moves along local z, the facing direction, so the path curves.
        MainTransform.Translate(0, 0, Speed * Time.deltaTime);
    } 
}
