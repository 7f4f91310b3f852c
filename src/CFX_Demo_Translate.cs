using UnityEngine;

public class CFX_Demo_Translate : MonoBehaviour
{
	// Settable in the inspector
	public bool gravity = false;
	public float speed = 30;
	public Vector3 rotation = Vector3.forward;
	public Vector3 axis = Vector3.forward;
	
	// Private variables
	Vector3 dir;

	// Use this for initialization
	void Start ()
	{
		dir = new Vector3 (Random.Range (0.0f, 360.0f), Random.Range (0.0f, 360.0f), Random.Range (0.0f, 360.0f));
		// rotation scales each random angle, so forward leaves only z random.
		dir.Scale(rotation);
		transform.localEulerAngles = dir;
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Moves along axis in the object's own space each frame.
		transform.Translate (axis * speed * Time.deltaTime, Space.Self);
	}
}
