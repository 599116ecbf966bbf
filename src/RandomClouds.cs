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
		
		// The loop runs Quantity + 1 times because of the <= bound.
		for(int i=0;i<=Quantity;i++){
			float x = (float)rand.NextDouble()* HalfSideWidth * 2.0f;
			float z = (float)rand.NextDouble()* HalfSideWidth * 2.0f;
			float y = Random.Range(HeightMin, HeightMax);
			// Each emit moves the emitter itself, so offsets pile up: every cloud is placed
			// relative to the previous one, not the start point.
			transform.position = new Vector3(transform.position.x + x - HalfSideWidth,  y,  transform.position.z + z - HalfSideWidth);
			
			pe.Emit();
		}
	}
}
