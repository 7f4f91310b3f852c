/*
 * All its methods are empty, so calling CheerUp does nothing.
 */
using UnityEngine;

public class Sounds1 : MonoBehaviour {

	void Start () {
	
	}
	
	void Update () {
	
	}
	
	public void CheerUp()
	{
	
	}
}
