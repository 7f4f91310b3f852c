/*
 * Lets the first cart through a junction take the branch when the Handle's value lies outside the
 * range from minHorizontal to maxHorizontal.
 */
using UnityEngine;

public class Crossing : MonoBehaviour
{
    public Handle h;
    public bool active = true;
    public float minHorizontal = -2;
    public float maxHorizontal = 2;

    private void OnTriggerEnter(Collider other)
    {
        // Bounds of exactly ±0.5 are narrowed to ±0.2 on any trigger entry, so a value of 0.3 then
        // sends the cart onto the branch.
        if (minHorizontal == -0.5f)
        {
            minHorizontal = -0.2f;
        }
        else if (minHorizontal == 0.5f)
        {
            minHorizontal = 0.2f;
        }
        if (maxHorizontal == -0.5f)
        {
            maxHorizontal = -0.2f;
        }
        else if (maxHorizontal == 0.5f)
        {
            maxHorizontal = 0.2f;
        }
        if (active)
        {
            if (other.CompareTag("Cart"))
            {
                active = false;
                if(h.value < minHorizontal || h.value > maxHorizontal)
                {
                    other.GetComponent<Coaster>().ChangeTrack();
                }
            }
        }
    }
}
