/*
 * Lays down a track by flying a physics body steered with sliders. While the go toggle is on,
 * every time the builder moves more than one unit from the last point it drops a waypoint and adds
 * a position to three rail lines. CreatePillor also stands a support under the current pose.
 * Pressing A starts a branch, after which points, rails, pillars and Undo go to the second set,
 * and pressing B returns the builder to where the branch began and resumes the main set.
 */
using UnityEngine;

public class TrackMaker : MonoBehaviour
{

    public GameObject wayPoints;
    public GameObject wayPoints2;
    public GameObject point;
    public GameObject pillor;

    public LineRenderer line;
    public LineRenderer rLine;
    public LineRenderer dLine;

    public LineRenderer line2;
    public LineRenderer rLine2;
    public LineRenderer dLine2;

    public UnityEngine.UI.Slider horizontal;
    public UnityEngine.UI.Slider vertical;
    public UnityEngine.UI.Slider speed;

    public Transform left;
    public Transform right;
    public Transform bottom;

    public Transform pillorSet;
    public Transform pillorSet2;

    public UnityEngine.UI.Toggle go;

    /// <summary>
    /// Newest waypoint created.
    /// </summary>
    private Transform t;

    public Rigidbody body;

    /// <summary>
    /// True while building the branch; routes point, pillar and undo calls to their second-set
    /// versions.
    /// </summary>
    private bool another = false;

    void Start()
    {
        CreatePoint();
    }

    public void CreatePoint()
    {
        if (another)
        {
            CreatePoint2();
        }
        else
        {
            t = Instantiate(point).transform;
            t.SetParent(wayPoints.transform);

            t.position = transform.position;
            // bake holds the last point's position; Update drops the next one after a move of more
            // than one unit.
            bake = t.position;

            t.rotation = transform.rotation;

            // positionCount++ grows the line before SetPosition runs and passes the old count, so
            // the new slot is filled: a 3-point line becomes 4 with index 3 set to the left rail.
            line.SetPosition(line.positionCount++, left.position);
            rLine.SetPosition(rLine.positionCount++, right.position);
            dLine.SetPosition(dLine.positionCount++, bottom.position);
        }
    }

    public void CreatePoint2()
    {
        t = Instantiate(point).transform;
        t.SetParent(wayPoints2.transform);

        t.position = transform.position;
        bake = t.position;

        t.rotation = transform.rotation;

        line2.SetPosition(line2.positionCount++, left.position);
        rLine2.SetPosition(rLine2.positionCount++, right.position);
        dLine2.SetPosition(dLine2.positionCount++, bottom.position);
    }

    public void CreatePillor()
    {
        // On the branch track the pillar goes under the second track's new point.
        if (another)
        {
            CreatePillor2();
        }
        else
        {
            Transform _t = Instantiate(pillor).transform;
            _t.position = transform.position;
            _t.rotation = transform.rotation;

            // Each of the two pillar lines runs from its own child to child 2 or 3 and then
            // straight down to that point at ground height y = 0.
            LineRenderer _l = _t.GetChild(0).GetComponent<LineRenderer>();
            Vector3 _v = _t.GetChild(0).position;
            _l.SetPosition(0, _v);
            _v = _t.GetChild(2).position;
            _l.SetPosition(1, _v);
            _v.y = 0;
            _l.SetPosition(2, _v);

            _l = _t.GetChild(1).GetComponent<LineRenderer>();
            _v = _t.GetChild(1).position;
            _l.SetPosition(0, _v);
            _v = _t.GetChild(3).position;
            _l.SetPosition(1, _v);
            _v.y = 0;
            _l.SetPosition(2, _v);

            _t.SetParent(pillorSet);

            // A pillar also drops a waypoint at the same pose.
            CreatePoint();
        }
    }

    public void CreatePillor2()
    {
        Transform _t = Instantiate(pillor).transform;
        _t.position = transform.position;
        _t.rotation = transform.rotation;

        LineRenderer _l = _t.GetChild(0).GetComponent<LineRenderer>();
        Vector3 _v = _t.GetChild(0).position;
        _l.SetPosition(0, _v);
        _v = _t.GetChild(2).position;
        _l.SetPosition(1, _v);
        _v.y = 0;
        _l.SetPosition(2, _v);

        _l = _t.GetChild(1).GetComponent<LineRenderer>();
        _v = _t.GetChild(1).position;
        _l.SetPosition(0, _v);
        _v = _t.GetChild(3).position;
        _l.SetPosition(1, _v);
        _v.y = 0;
        _l.SetPosition(2, _v);

        _t.SetParent(pillorSet2);

        CreatePoint2();
    }

    public void Undo()
    {
        body.velocity = Vector3.zero;
        body.angularVelocity = Vector3.zero;

        if (another)
        {
            Undo2();
        }
        else
        {
            // Destroy takes effect at end of frame, so childCount - 1 below still finds the
            // destroyed point; the builder returns to the one before it, childCount - 2.
            Destroy(wayPoints.transform.GetChild(wayPoints.transform.childCount - 1).gameObject);

            line.positionCount--;
            rLine.positionCount--;
            dLine.positionCount--;

            // With only one point, Max clamps to 0 and the builder stays on that point.
            transform.position = wayPoints.transform.GetChild(Mathf.Max(wayPoints.transform.childCount - 2, 0)).position;
            transform.rotation = wayPoints.transform.GetChild(Mathf.Max(wayPoints.transform.childCount - 2, 0)).rotation;
            // As in OriginPath, so the next waypoint is dropped one unit on, not on the point returned to.
            bake = transform.position;
        }
    }

    public void Undo2()
    {
        Destroy(wayPoints2.transform.GetChild(wayPoints2.transform.childCount - 1).gameObject);

        line2.positionCount--;
        rLine2.positionCount--;
        dLine2.positionCount--;

        transform.position = wayPoints2.transform.GetChild(Mathf.Max(wayPoints2.transform.childCount - 2, 0)).position;
        transform.rotation = wayPoints2.transform.GetChild(Mathf.Max(wayPoints2.transform.childCount - 2, 0)).rotation;
        bake = transform.position;
    }

    Vector3 bake;
    Vector3 angle;

    /// <summary>
    /// v carries the slider steering and v2 only its z component as forward force.
    /// </summary>
    Vector3 v;
    Vector3 v2;

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.A))
        {
            AnotherPath();
        }

        if (Input.GetKeyDown(KeyCode.B))
        {
            OriginPath();
        }

        // Velocity is cleared every frame, so speed does not build up; movement comes only from
        // the push added below.
        body.velocity = Vector3.zero;
        body.angularVelocity = Vector3.zero;

        if (go.isOn)
        {
            if (Vector3.Distance(bake, transform.position) > 1)
            {
                CreatePoint();
            }

            // The vertical slider pitches about the local right axis and the horizontal one yaws
            // about local up, 8 degrees per second at slider value 1.
            v.x = vertical.value;
            v.y = horizontal.value;

            transform.RotateAround(transform.position, transform.right, v.x * Time.deltaTime * 8);
            transform.RotateAround(transform.position, transform.up, v.y * Time.deltaTime * 8);

            // Force along the builder's local forward axis, set by the speed slider.
            v2.z = speed.value;
            body.AddRelativeForce(v2);
        }
    }

    Vector3 originPosition;
    Quaternion originRotation;
    Quaternion q;
    public void AnotherPath()
    {
        // Closes the main set with a point at the junction, saves that pose for OriginPath, then
        // opens the branch with a point at the same pose.
        CreatePoint();
        originPosition = transform.position;
        originRotation = transform.rotation;
        another = true;

        CreatePoint2();
    }

    public void OriginPath()
    {
        transform.position = originPosition;
        transform.rotation = originRotation;
        bake = transform.position;
        // Later points extend the main set onward from the junction.
        another = false;
    }
}
