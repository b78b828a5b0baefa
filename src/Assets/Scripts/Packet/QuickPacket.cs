using UnityEngine;

//! Packet which goes triple speed.
public class QuickPacket : Packet
{ // GLOBALS:
    //! Constructor:
    public QuickPacket(): base() {
    }
    //! Constructor.
    /*!
     * \param obj
     */
    public QuickPacket(GameObject obj): base()
    {
        packet_object = obj;

        SpriteRenderer renderer = packet_object.GetComponent<SpriteRenderer>();
        renderer.color = new Color(1, 0, 1, 1);

        // The tag must exist in the project's tag list, or Unity throws when it is assigned.
        packet_object.tag = "QuickPacketTag";
    }

    // Get velocity, default of 3:
    public override float GetVel() {
        // Three times the base velocity, e.g. a base of 2 gives 6.
        return velocity * 3;
    }

    //! Get type
    public override Type TypeGettor() {
        return Type.Quick;
    }

    //! Get probability to appear:
    public static float GetSpawnProbability() {
        return SpawnProbability;
    }

    /// <summary>
    /// Percent chance, compared against a 0 to 100 roll. It is a static shared by every spawner,
    /// and PacketSpawner changes it each stage.
    /// </summary>
    public static float SpawnProbability = 10;
} // class QuickPacket
