/*
 * When the first cart enters the trigger, sets the scene's AutoCam turn speed to speed and roll
 * speed to a tenth of it.
 */
using UnityEngine;
using UnityStandardAssets.Cameras;

public class FastTurn : MonoBehaviour
{
    private bool active = true;
    public float speed = 3f;

    private void OnTriggerEnter(Collider other)
    {
        if (active)
        {
            if (other.CompareTag("Cart"))
            {
                active = false;
                FindObjectOfType<AutoCam>().m_TurnSpeed = speed;
                FindObjectOfType<AutoCam>().m_RollSpeed = speed / 10f;
            }
        }
    }
}
