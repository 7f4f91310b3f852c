/*
 * value is half the squared height of origin above forword, made negative when forword is higher;
 * flag marks that case and is shared by all instances.
 */
using UnityEngine;

public class Gravity : MonoBehaviour
{
    public float value = 0;
    public Transform origin;
    public Transform forword;

    public static bool flag = false;

	void Start ()
    {
	
	}

    void FixedUpdate()
    {
        value = origin.position.y - forword.position.y;
        if(value < 0)
        {
            flag = true;
        }
        else
        {
            flag = false;
        }
        value *= value * 0.5f;
        if (flag) value = -value;
    }
}
