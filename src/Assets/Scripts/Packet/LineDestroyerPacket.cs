using UnityEngine;

//! Packet which destroys any line it hits
/*!
 * Performs no damage. destroys all packets in its line.
 */
public class LineDestroyerPacket : Packet
{ // GLOBALS:
    //! Constructor:
    public LineDestroyerPacket(): base() {
    }
    //! Constructor.
    /*!
     * \param obj
     */
    public LineDestroyerPacket(GameObject obj): base()
    {
        // Set packet_object first; the lines below read it, so obj must carry a SpriteRenderer or
        // setting the colour throws.
        packet_object = obj;

        SpriteRenderer renderer = packet_object.GetComponent<SpriteRenderer>();
        renderer.color = new Color(.2f, .2f, .2f, 1);

        // Tests find and count packets by tag and only count tags ending in "PacketTag", so keep
        // that suffix.
        packet_object.tag = "LineDestroyerPacketTag";
    }

    // Get velocity, default of 1:
    public override float GetVel() {
        return velocity;
    }

    //! Get type
    public override Type TypeGettor() {
        return Type.Destroyer;
    }

    //! Get probability to appear:
    public static float GetSpawnProbability() {
        return SpawnProbability;
    }

    /// <summary>
    /// Static and shared by every instance; starts at 0, and the spawner and tests overwrite it at
    /// run time.
    /// </summary>
    public static float SpawnProbability = 0;
} // class LineDestroyerPacket

/*========================================*/

/*! \class HealingPacket LineDestroyerPacket.cs "LineDestroyerPacket.cs"
 * \brief Healing packet
 */
public class HealingPacket : Packet
{ // GLOBALS:
    //! Constructor:
    public HealingPacket(): base() {
    }
    //! Constructor.
    /*!
     * \param obj
     */
    public HealingPacket(GameObject obj): base()
    {
        packet_object = obj;

        SpriteRenderer renderer = packet_object.GetComponent<SpriteRenderer>();
        renderer.color = new Color(0, 1, 0, 1);

        // Must keep the "PacketTag" ending to be counted among packets.
        packet_object.tag = "HealingPacketTag";
    }

    // Get velocity, default of 1:
    public override float GetVel() {
        return velocity;
    }

    //! Get type
    public override Type TypeGettor() {
        return Type.Healer;
    }

    //! Get probability to appear:
    public static float GetSpawnProbability() {
        return SpawnProbability;
    }

    /// <summary>
    /// Starts at 0 and is shared by all healing packets; tests overwrite it.
    /// </summary>
    public static float SpawnProbability = 0;
} // class HealingPacket
