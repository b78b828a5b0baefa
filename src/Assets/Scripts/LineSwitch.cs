/*
 * Routes packets at a junction: on each lane change from PlayerInput it steps LineInUse through
 * LinesVector with wrap-around, sets the switch line's next so packets leaving it continue on the
 * chosen line, and rotates this object's parent toward the matching break point. Angle is static,
 * so its last value is shared.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LineSwitch : MonoBehaviour
{
    public Line Switch;
    public Line[] LinesVector;
    /// <summary>
    /// Indexed with LineInUse, so each entry must match the line at the same index in LinesVector.
    /// </summary>
    public GameObject[] BreakPoints;
    public int NumbersOfLines = 1;
    private int LineInUse = 0;
    public static float Angle;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if (PlayerInput.lane_change == PlayerInput.LaneChange.none)
            return;
        else if (PlayerInput.lane_change == PlayerInput.LaneChange.down)
        {
            //...Set Destination line accordingly!
            if (LineInUse < (LinesVector.Length - 1))
            {
                LineInUse++;
            }
            else
            {
                LineInUse = 0;
            }

            Switch.next = LinesVector[LineInUse];
            ChangeAngle();
        }
        else if (PlayerInput.lane_change == PlayerInput.LaneChange.up)
        {
            if (LineInUse > 0)
            {

                LineInUse--;
            }
            else
            {
                LineInUse = LinesVector.Length - 1;
            }

            Switch.next = LinesVector[LineInUse];
            ChangeAngle();
        }
    }
    void ChangeAngle()
    {
        // Unit vector from the break point to the switch's parent; the angle helper negates it so
        // the result points at the break point.
        Vector2 direction = ((Vector2)Switch.transform.parent.position - (Vector2)BreakPoints[LineInUse].transform.position).normalized;

        Angle = AngleBetweenVector2(direction, new Vector2(0, 0));


        if (transform.parent.localEulerAngles != new Vector3(0, 0, Angle))
        {
            transform.parent.localEulerAngles = new Vector3(0, 0, Angle);
        }
    }

    float AngleBetweenVector2(Vector2 vec1, Vector2 vec2)
    {
        Vector2 diference = vec2 - vec1;
        // Vector2.Angle is unsigned, so the sign comes from the y values: a break point straight
        // below gives difference (0,-1), 90 degrees, sign -1, so -90.
        float sign = (vec2.y < vec1.y) ? -1.0f : 1.0f;
        return Vector2.Angle(Vector2.right, diference) * sign;
    }
}
