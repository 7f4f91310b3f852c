using UnityEngine;

public class CFX_Demo_RandomDirectionTranslate : MonoBehaviour
{
	// Settable in the inspector
	public bool gravity = false;
	public float speed = 30;
	public Vector3 baseDir = Vector3.zero;
	public Vector3 axis = Vector3.forward;
	
	// Private variables
	Vector3 dir;

	// Use this for initialization
	void Start ()
	{
		// All components start positive before normalizing. axis then masks each component, so
		// forward keeps only z.
		dir = new Vector3 (Random.Range (0.0f, 360.0f), Random.Range (0.0f, 360.0f), Random.Range (0.0f, 360.0f));
		dir.Normalize();
		dir.Scale(axis);
		// baseDir is added after scaling, so it is not masked by axis.
		dir += baseDir;
	}
	
	// Update is called once per frame
	void Update ()
	{
		transform.Translate (dir * speed * Time.deltaTime);
		
		// Translate with no Space argument moves in local space, gravity included.
		if (gravity)	transform.Translate (Physics.gravity * Time.deltaTime);
	}
}
