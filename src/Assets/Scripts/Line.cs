using System.Collections.Generic;
using UnityEngine;

public class Line : MonoBehaviour
{
    public Vector2 start;
    private Vector2 end;
    List<Packet> packets;
    float line_length;
    public Line next;
    public GameObject packet_archetype;

    public bool generate_debug_packet = false;

    // Start is called before the first frame update
    void Start()
    {
        this.packets = new List<Packet>();
        RecomputeStartAndEnd();

        if(generate_debug_packet)
            AddPacket(new QuickPacket());
    }

    // Update is called once per frame
    void Update()
    {

        // Removing a destroyed packet breaks out of the loop, so the remaining packets wait until
        // the next frame.
        for (int i = 0; i < packets.Count; i++)
        {
            // delete if destroyed
            if(packets[i].packet_object == null)
            {
                packets.RemoveAt(i);
                break;
            }

            // Velocity 3 on a 6-unit line advances time by 0.5 per second, whatever the line's
            // length.
            packets[i].time += (Time.deltaTime * packets[i].GetVel()) / line_length;

            // handle position
            Vector3 loc = start + (end - start) * packets[i].time;
            // Every packet gets the same z, whatever the line's own depth.
            loc.z = -9f;
            packets[i].packet_object.transform.position = loc;

            // Only the selector line recomputes its endpoints each frame, so it follows changes to
            // its own transform.
            if (GameObject.Find("SelectorLine").gameObject == gameObject)
            {
                RecomputeStartAndEnd();
            }
            // check for transfer to next line or destruction
            if (packets[i].time >= 1)
            {
                if (next == null)
                {
                    Destroy(packets[i].packet_object);
                    packets.RemoveAt(i);
                } else
                {
                    next.AddExistingPacket(packets[i]);
                    // Reset after the handover so the packet enters at the next line's start.
                    packets[i].time = 0;
                    packets.RemoveAt(i);
                }
            }
        }
    }

    // vector between endpoints
    void RecomputeStartAndEnd()
    {
        // magically determine the length direction to half the line length
        float LineLenSmall = (transform.localScale.x / 200);

        // wondrously figure out the sign of the unit vector from the angle of elevation
        float cosine = Mathf.Cos(Mathf.Deg2Rad * transform.rotation.eulerAngles.z);
        float sine = Mathf.Sin(Mathf.Deg2Rad * transform.rotation.eulerAngles.z);

        // use the half line length ratio, the signs, and position to get the end points of the line
        start = transform.position - new Vector3(LineLenSmall * cosine, LineLenSmall * sine, 0.0f);
        // The endpoints are symmetric about the position: an x scale of 400 puts them 2 units to
        // each side along the rotation.
        end = transform.position + new Vector3(LineLenSmall * cosine, LineLenSmall * sine, 0.0f);

        line_length = Vector3.Distance(start, end);
    }

    public void AddPacket(Packet p)
    {
        print (p.GetVel());
        // Creates a new object from packet_archetype, replacing any object the packet already
        // held.
        p.packet_object = Instantiate(packet_archetype);
        packets.Add(p);
        Debug.Assert(p != null);
        Debug.Assert(p.packet_object != null);
    }
    public void AddExistingPacket(Packet p)
    {
        // Keeps the packet's existing object and time; the caller resets time.
        packets.Add(p);
    }
}
