/*
 * Moves a train of carts along waypoint chains. The front cart, the one with no lead, reads
 * User.vertical in FixedUpdate to roll forward or back toward the next or previous waypoint. It
 * then calls lateUpdate on each follower in css so each keeps its starting gap to the cart ahead.
 * A crossing can call ChangeTrack to send the train onto the second chain, whose end knocks it
 * down, and SetDostance sends a cart off the rails. track and last are static, so every cart
 * shares the switch state.
 */
using UnityEngine;
using UnityStandardAssets.Cameras;

public class Coaster : MonoBehaviour
{
    public Transform wayPoints;
    public Transform wayPoints2;
    /// <summary>
    /// Distance to the current target point; dividing the Lerp factor by it makes each step a fixed
    /// length rather than a fraction of the gap.
    /// </summary>
    private float f;
    /// <summary>
    /// How far a follower must move this step to restore its gap to the lead.
    /// </summary>
    private float f2;
    public Transform lead;
    /// <summary>
    /// Gap to the lead cart measured at Start; followers keep it while on the rails.
    /// </summary>
    private float dist;

    /// <summary>
    /// Index of the waypoint being approached; starts at 1 so the point behind the cart is point 0.
    /// </summary>
    public int index = 1;
    public float speed = 8;

    private Vector3 destination;

    /// <summary>
    /// False once SetDostance has taken the cart off the rails.
    /// </summary>
    private bool inWay = true;

    public Coaster[] css;

    /// <summary>
    /// Set when any cart first takes the branch; shared by all carts.
    /// </summary>
    private static bool track = false;
    /// <summary>
    /// Main-track index where the branch leaves; 0 while no branch has been taken.
    /// </summary>
    private static int last;
    /// <summary>
    /// True once this cart itself runs on wayPoints2.
    /// </summary>
    private bool newTrack;

    private bool firstTime = true;

    public void Setup(SavePoint.SaveData detailes)
    {
        transform.position = detailes.savedPosition;
        transform.rotation = detailes.savedRotation;

        index = detailes.savedIndex;
    }

    public SavePoint.SaveData Record()
    {
        return new SavePoint.SaveData { savedIndex = index, savedPosition = transform.position, savedRotation = transform.rotation };
    }

    void Start()
    {
        if(lead != null)
        {
            dist = Vector3.Distance(transform.position, lead.position);
        }
        else
        {
            // Static fields outlive the scene, so the front cart clears the switch state on each
            // start.
            last = 0;
            Coaster.track = false;
        }
    }

    void FixedUpdate()
    {
        if (GameState.isPlaying())
        {
            if(lead == null)
            {
                if (firstTime)
                {
                    // Zeroes the shared input on the front cart's first playing step so the train
                    // starts at rest.
                    firstTime = false;
                    User.vertical = 0;
                }
                else
                {
                    if (inWay)
                    {
                        if (User.vertical < 0)
                        {
                            // Backward: f is the distance to the point behind, and within 0.2 the
                            // cart steps back one index.
                            f = Vector3.Distance(transform.position, GetPrevious().position);
                            if (f < 0.2f)
                            {
                                index--;
                                // Like GetNextIndex, the main track loops back to its last point.
                                if (!track && index < 0) index = wayPoints.childCount - 1;
                                f = Vector3.Distance(transform.position, GetPrevious().position);
                            }
                            // The factor is fixedDeltaTime * speed * input / f, so each step
                            // covers about fixedDeltaTime * speed * input units whatever f is:
                            // with 0.02, 8, input -1 and f = 4 the factor is 0.04 and the cart
                            // moves 0.16.
                            transform.rotation = Quaternion.Lerp(transform.rotation, GetPrevious().rotation, Time.fixedDeltaTime * -User.vertical * speed / f);
                            transform.position = Vector3.Lerp(transform.position, GetPrevious().position, Time.fixedDeltaTime * -User.vertical * speed / f);
                        }
                        else
                        {
                            f = Vector3.Distance(transform.position, GetPoint().position);
                            if (f < 0.2f)
                            {
                                // Advances index, possibly onto the branch or to the branch's end.
                                GetNextIndex();
                                f = Vector3.Distance(transform.position, GetPoint().position);
                            }
                            transform.rotation = Quaternion.Lerp(transform.rotation, GetPoint().rotation, Time.fixedDeltaTime * User.vertical * speed / f);
                            transform.position = Vector3.Lerp(transform.position, GetPoint().position, Time.fixedDeltaTime * User.vertical * speed / f);
                        }
                    }
                    else
                    {
                        // Off the rails: heads straight for destination and is knocked down on
                        // arrival.
                        f = Vector3.Distance(transform.position, destination);
                        if (f < 0.2f)
                        {
                            KnockDown();
                        }
                        transform.rotation = Quaternion.LerpUnclamped(transform.rotation, Quaternion.LookRotation(destination - transform.position), Time.fixedDeltaTime * speed / f);
                        transform.position = Vector3.Lerp(transform.position, destination, Time.fixedDeltaTime * speed / f);
                    }

                    // Followers move after the front cart each step; each reads its lead where it
                    // stands now, so a cart listed before its lead uses the lead's previous
                    // position.
                    foreach(Coaster c in css)
                    {
                        c.lateUpdate();
                    }
                }
            }
        }
    }

    public void lateUpdate()
    {
        if (inWay)
        {
            if (User.vertical < 0)
            {
                // Reversing: f2 is how much closer than dist the lead has come, and the cart backs
                // about that far toward the previous point.
                f2 = dist - Vector3.Distance(transform.position, lead.position);
                f = Vector3.Distance(transform.position, GetPrevious().position);
                if (f < 0.2f)
                {
                    index--;
                    if (!track && index < 0) index = wayPoints.childCount - 1;
                    f = Vector3.Distance(transform.position, GetPrevious().position);
                }
                transform.rotation = Quaternion.LerpUnclamped(transform.rotation, GetPrevious().rotation, f2 / f);
                transform.position = Vector3.Lerp(transform.position, GetPrevious().position, f2 / f);
            }
            else
            {
                // Forward: f2 is how far the lead has pulled past dist. With dist 2, the lead 2.3
                // away and the next point 1.5 away, the factor is 0.2 and the cart moves 0.3; a
                // negative f2 is clamped by Vector3.Lerp to no movement.
                f2 = Vector3.Distance(transform.position, lead.position) - dist;
                f = Vector3.Distance(transform.position, GetPoint().position);
                if (f < 0.2f)
                {
                    GetNextIndex();
                    f = Vector3.Distance(transform.position, GetPoint().position);
                }
                transform.rotation = Quaternion.LerpUnclamped(transform.rotation, GetPoint().rotation, f2 / f);
                transform.position = Vector3.Lerp(transform.position, GetPoint().position, f2 / f);
            }
        }
        else
        {
            // Off the rails: trails the lead directly, and goes down once the lead's Coaster is
            // disabled.
            f2 = Vector3.Distance(transform.position, lead.position) - dist;
            f = Vector3.Distance(transform.position, lead.position);
            transform.rotation = Quaternion.LerpUnclamped(transform.rotation, lead.rotation, f2 / f);
            transform.position = Vector3.Lerp(transform.position, lead.position, f2 / f);

            if (!lead.GetComponent<Coaster>().enabled)
            {
                KnockDown();
            }
        }
    }

    public void SetDostance(Vector3 dest)
    {
        // Stops waypoint following: the front cart then heads for dest, while a follower trails
        // its lead.
        inWay = false;
        destination = dest;
    }

    public void ChangeTrack()
    {
        // Only the first call takes effect: the calling cart records its main-track index as the
        // junction and starts the branch at point 0, while other carts switch when GetNextIndex
        // reaches last.
        if(last == 0)
        {
            track = true;
            last = index;
            index = 0;
            newTrack = true;
        }
    }

    void GetNextIndex()
    {
        index++;
        // Carts behind reach the junction here; while no branch exists last is 0, which index++
        // from a non-negative index cannot hit.
        if(!newTrack && index == last)
        {
            index = 0;
            newTrack = true;
        }

        // Past the branch's last point the cart stays on that point and is knocked down, and the
        // front cart also stops the AutoCam and reports game over.
        if (newTrack && index == wayPoints2.childCount)
        {
            index--;
            KnockDown();

            if (lead == null)
            {
                FindObjectOfType<AutoCam>().enabled = false;
                Over.me.gameOver();
            }
        }
        // Forward wrap of the main loop, applied only while no branch has been taken.
        if (!track && index == wayPoints.childCount)
        {
            index = 0;
        }
    }

    public void KnockDown()
    {
        // Plays the crash sound when the Sound preference is 0.
        if(PlayerPrefs.GetInt("Sound") == 0)
        {
            GameObject.Find("Train").GetComponent<AudioSource>().Play();
        }
        GetComponent<RagDoll>().Die();
        // Hands the cart to physics with a random sideways push; the int overload of Random.Range
        // gives -10 to 9.
        GetComponent<Rigidbody>().isKinematic = false;
        GetComponent<Rigidbody>().AddRelativeForce(new Vector3(Random.Range(-10, 10), 0,0));
        // Disabling stops FixedUpdate, and followers trailing this cart see it and fall too.
        enabled = false;

        // The front cart brings down all followers; a follower's call does not spread further.
        if(lead == null)
        {
            foreach(Coaster c in css)
            {
                c.KnockDown();
            }
        }
    }

    Transform GetPoint()
    {
        // Once the branch exists, only carts with newTrack read wayPoints2; both inner cases
        // return the same main-track point.
        if (track)
        {
            if (!newTrack)
            {
                if (index < last)
                {
                    return wayPoints.GetChild(index);
                }
                else
                {
                    return wayPoints.GetChild(index);
                }
            }
            else
            {
                return wayPoints2.GetChild(index);
            }
        }
        return wayPoints.GetChild(index);
    }

    Transform GetPrevious()
    {
        if (track)
        {
            if(!newTrack)
            {
                if (index > last)
                {
                    return wayPoints.GetChild(index - 1);
                }
                else
                {
                    return wayPoints.GetChild(index - 1);
                }
            }
            else
            {
                // At branch point 0 the point behind is the main-chain point before the junction,
                // last - 1.
                if(index > 0)
                {
                    return wayPoints2.GetChild(index - 1);
                }
                else
                {
                    return wayPoints.GetChild(last - 1);
                }
            }
        }
        // Behind point 0 of the looping main track is its last point.
        return wayPoints.GetChild((index > 0 ? index : wayPoints.childCount) - 1);
    }

    Transform GetRunnerer()
    {
        // Two points behind index, with the same track choice as GetPrevious; near the branch
        // start it falls back to main point last - 2.
        if (track)
        {
            if (!newTrack)
            {
                if (index > last)
                {
                    return wayPoints.GetChild(index-2);
                }
                else
                {
                    return wayPoints.GetChild(index-2);
                }
            }
            else
            {
                if(index > 1)
                {
                    return wayPoints2.GetChild(index-2);
                }
                else
                {
                    return wayPoints.GetChild(last - 2);
                }
            }
        }
        return wayPoints.GetChild(index-2);
    }
}
