using UnityEngine;

// Packets are the base objects that are transferred back and forth.
// Should be instantiated and then used in tandem with lines to move through space.
public class Packet
{
    /// <summary>
    /// Fraction of the current line travelled, from 0 to 1.
    /// </summary>
    public float time = 0.0f;
    public float velocity = 3.0f;
    public GameObject packet_object = null;

    public Packet() { }

    /// <summary>
    /// Tags the object on spawn so trigger handlers such as BreakablePoint can tell packet kinds
    /// apart; obj must not be null.
    /// </summary>
    public Packet(GameObject obj)
    {
        this.packet_object = obj;

        //change Tag on spawn
        packet_object.tag = "StandardPacketTag";
    }

    // no point in using
    public virtual float GetVel()
    {
        return velocity;
    }

    // gettors for the Type
    public virtual Type TypeGettor()
    {
        return Packet.Type.Standard;
    }

    public enum Type
    {
        Standard,
        Quick,
        Destroyer,
        Healer
    }
}
