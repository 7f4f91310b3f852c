using UnityEngine;

public class User : MonoBehaviour {

	public static float horizontal;
	public static float vertical;
	public static float vTarget;
	public static float speed;

	public Handle h;
	public Handle v;
	public Gravity g;

	// Use this for initialization
	void Start () {
	
	}
	
	void FixedUpdate () {
		if (GameState.isPlaying ()) {
			horizontal = h.value;
			speed=v.value;
			// The target is the handle value plus twice gravity, so a drop (g=0.2) with v=1 gives 1.4
			// and a climb (g=-0.2) gives 0.6.
			vTarget = v.value+g.value*2;
			if (vertical>vTarget)
			{
				// vertical moves toward vTarget at 0.27 per second. The clamp stops it from
				// overshooting.
				vertical = Mathf.Clamp(vertical-Time.deltaTime*0.27f,vTarget,vertical);
			}
			else if (vertical<vTarget)
			{
				vertical = Mathf.Clamp(vertical+Time.deltaTime*0.27f,vertical,vTarget);
			}
		}
	}
}
