using UnityEngine;

public class RandomClouds : MonoBehaviour {

	public float HalfSideWidth = 200.0f;
	public int Quantity = 20;
	
	public float HeightMin = 200.0f;
	public float HeightMax = 200.0f;
	
	
	// Use this for initialization
	private void Start () {
		System.Random rand = new System.Random();
		
		ParticleEmitter pe = this.gameObject.GetComponent<ParticleEmitter>();
		Vector3 start = transform.position;
		
		for(int i=0;i<Quantity;i++){
			float x = (float)rand.NextDouble()* HalfSideWidth * 2.0f;
			float z = (float)rand.NextDouble()* HalfSideWidth * 2.0f;
			float y = Random.Range(HeightMin, HeightMax);
			// Each emit is at the emitter itself, so it is moved around the start point.
			transform.position = new Vector3(start.x + x - HalfSideWidth,  y,  start.z + z - HalfSideWidth);
			
			pe.Emit();
		}
	}
}
