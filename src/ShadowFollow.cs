/*
 * Keeps a projector shadow under the active aircraft, turning it with the aircraft's yaw and
 * narrowing it as the aircraft rolls.
 */
using UnityEngine;


	public class ShadowFollow : MonoBehaviour
	{
	    private Transform shadowTarget;
        private Projector projector;
	    public Vector3 Offset = Vector3.zero;

	    private void Awake()
	    {
	        this.projector = this.gameObject.GetComponent<Projector>();
	    }

	    private void Start()
	    {
	        this.shadowTarget = Level.ActiveLevel.ActiveAircraftGo.transform;
	    }


	    private void LateUpdate()
	    {
	        // The offset is applied along the projector's own axes, taken from last frame's
	        // rotation, because the rotation is set afterwards.
	        this.transform.position = this.shadowTarget.position + (this.transform.forward * Offset.z +
	            this.transform.up * Offset.y + this.transform.right * Offset.x);

	        this.transform.eulerAngles = new Vector3(90f, this.shadowTarget.eulerAngles.y, 0f);

            // |cos(roll)| gives 1 at 0°, 0.5 at 60° and 0 at 90°, so the shadow narrows as the
            // wings turn edge-on.
            this.projector.aspectRatio = Mathf.Abs(Mathf.Cos(this.shadowTarget.eulerAngles.z * Mathf.Deg2Rad));
	    }
	}
