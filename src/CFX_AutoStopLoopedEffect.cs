using UnityEngine;

[RequireComponent (typeof (ParticleSystem))]
public class CFX_AutoStopLoopedEffect : MonoBehaviour
{
	public float effectDuration = 2.5f;
	
	// Private variables
	float d;
	
	
	
	void OnEnable ()
	{
		// The countdown restarts each time the object is enabled.
		d = effectDuration;
	}
	
	
	// Update is called once per frame
	void Update ()
	{
		if (d > 0)
		{
			d -= Time.deltaTime;
			
			if (d <= 0)	// Time is up!
			{
				// Passing true stops child particle systems as well.
				GetComponent<ParticleSystem>().Stop(true);
				
				CFX_Demo_Translate ct = gameObject.GetComponent<CFX_Demo_Translate> ();
				if (ct != null)	ct.enabled = false;
			}
		}
	}
}
