using UnityEngine;

/*! \class PlayerInput PlayerInput.cs "PlayerInput.cs"
 * \brief Player movement input
 *
 */
public class PlayerInput : MonoBehaviour
{
    // Lane change input:
    public enum LaneChange {up, none, down};
    /// <summary>
    /// Static, so other scripts read one shared value. It is set every frame and is non-none only
    /// on the frame a key goes down.
    /// </summary>
    public static LaneChange lane_change = LaneChange.none;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Up wins if up and down are both pressed in the same frame.
        if (Input.GetKeyDown(KeyCode.UpArrow) || Input.GetKeyDown(KeyCode.W)) {
            lane_change = LaneChange.up;
        } else if (Input.GetKeyDown(KeyCode.DownArrow) || Input.GetKeyDown(KeyCode.S)) {
            lane_change = LaneChange.down;
        } else {
            lane_change = LaneChange.none;
        }
    }
} // class PlayerInput
