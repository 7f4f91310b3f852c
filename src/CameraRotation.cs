/*
 * Spins the pivot about its own up axis while the game is playing: index 1 adds one degree per
 * frame, index 2 subtracts one, and other values hold it still.
 */
using UnityEngine;

public class CameraRotation : MonoBehaviour
{
    private int index = 0;
    public Transform pivot;

    void Start()
    {

    }

    void Update()
    {
        if (GameState.isPlaying())
        {
            switch (index)
            {
                case 1:
                    pivot.RotateAround(pivot.position, pivot.up, 1);
                    break;
                case 2:
                    pivot.RotateAround(pivot.position, pivot.up, -1);
                    break;
            }
        }
    }

    public void Disable()
    {
        // Cleared first, so a later reactivation starts with no spin.
        index = 0;
        gameObject.SetActive(false);
    }

    public void SetIndex(int i)
    {
        index = i;
    }

    public void Reset()
    {
        index = 0;
    }
}
