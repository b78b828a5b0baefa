/*
 * Spawns packets onto the first line at a rate that speeds up over play time, and picks for each
 * spawn either one of three special packet kinds or a standard one. Update sums frame time, raises
 * the spawn rate by an increase that itself grows, spawns once the time since the last spawn
 * passes seconds_per_packet, and every TimeForNextStage seconds advances a stage that re-rolls the
 * static spawn probabilities of the special packet classes. spawn_packet and try_to_spawn record
 * each spawned type in a ring buffer that spawned_in_last reads to hold back repeats of a special
 * type. Start must run before Update or spawn_packet, since it builds that buffer and the list of
 * special types.
 */
using UnityEngine;

/*! \class PacketSpawner PacketSpawner.cs "PacketSpawner.cs"
 * \brief spawns packets
 */
/*!
 * Uses interpreter checks.
 * Uses delta-time for the spawn frequency.
 */
public class PacketSpawner : MonoBehaviour
{ // GLOBALS:
    // Frequency properties:
    public GameObject packet_archetype = null; // Archetype of packets.
    /// <summary>
    /// Its start position is where every packet is instantiated, and each new packet is handed to
    /// it through AddExistingPacket.
    /// </summary>
    public Line first_line = null; // First line for spawning.
    /// <summary>
    /// Seconds since Start, summed from frame deltas and compared with StageCounter *
    /// TimeForNextStage to trigger stage changes.
    /// </summary>
    private float TotalSpawningTime = 0;
    /// <summary>
    /// A new stage begins when total time reaches StageCounter times TimeForNextStage, so with 10
    /// seconds the stages start at 10, 20, 30 seconds and so on.
    /// </summary>
    public int StageCounter = 1;
    public float TimeForNextStage = 10;

    // Speed properties:
    public float initial_packets_per_second = 0.1f; //!> Initial spawn frequency.
    /// <summary>
    /// Added to packets_per_second each second, scaled by frame time; Update raises this value
    /// itself by the next field each second.
    /// </summary>
    public float packet_per_second_increase_per_second = 0.01f; //!> Spawn frequency increase while running for higher acceleration.
    public float packet_per_second_increase_per_second_increase_per_second = 0.0001f; //!< Spawn frequency increase acceleration.
    /// <summary>
    /// Cap on packets_per_second; at 4 the shortest gap between spawns is 0.25 seconds.
    /// </summary>
    public float max_packet_per_second = 4; //!> Max spawn frequency.

    /// <summary>
    /// Reciprocal view of initial_packets_per_second, e.g. 0.1 packets per second reads as 10
    /// seconds; the asserts flag a zero rate or gap before the division.
    /// </summary>
    public float initial_seconds_per_packet { // seconds per packet spawn
        get {
            Debug.Assert(!MyMath.float_zero(initial_packets_per_second));
            return 1f / initial_packets_per_second;
        } set {
            Debug.Assert(!MyMath.float_zero(value));
            initial_packets_per_second = 1f / value;
        }
    }

    /// <summary>
    /// Current spawn rate; Start overwrites this value with initial_packets_per_second.
    /// </summary>
    public float packets_per_second = 0.2f;
    public float seconds_per_packet { // seconds per packet spawn
        get {
            Debug.Assert(!MyMath.float_zero(packets_per_second));
            return 1f / packets_per_second;
        } set {
            Debug.Assert(!MyMath.float_zero(value));
            packets_per_second = 1f / value;
        }
    }

    // Spawning properties:
    private float time_since_last_packet_spawn = 0;
    /// <summary>
    /// Ring buffer of the most recent spawned types; next_packet_index is the slot written next and
    /// is wrapped to 0 at the start of spawn_packet.
    /// </summary>
    private Packet.Type[] last_packets = null;
    private int next_packet_index = 0;

    // Special type properties:
    public int min_packets_spawned_before_quick_respawns = 2;
    /// <summary>
    /// These minimum counts also set the size of last_packets, which holds as many entries as the
    /// largest of the three.
    /// </summary>
    public int min_packets_spawned_before_destroyer_respawns = 5;
    public int min_packets_spawned_before_healer_respawns = 5;
    /// <summary>
    /// Upper clamp limits, in percent, applied to each special type's SpawnProbability after a
    /// stage change.
    /// </summary>
    public float max_quick_packet_probability = 80;
    public float max_destroyer_packet_probability = 50;
    public float max_healer_packet_probability = 50;
    /// <summary>
    /// Range added to a probability at each stage change; the max addition is multiplied by
    /// StageCounter, the min addition is not.
    /// </summary>
    public float quick_min_probability_addition = -10;
    public float quick_max_probability_addition = 7;
    public float destroyer_min_probability_addition = -10;
    public float destroyer_max_probability_addition = 5;
    public float healer_min_probability_addition = -10;
    public float healer_max_probability_addition = 5;

    private Packet.Type[] special_packet_types = null;

    // Start is called before the first frame update
    void Start()
    {
        // Starts from the initial rate, discarding the inspector value of packets_per_second.
        packets_per_second = initial_packets_per_second;
        time_since_last_packet_spawn = 0;

        // With the defaults 2, 5 and 5 the buffer has 5 slots, all filled with Standard so no
        // special type counts as recently spawned at first.
        last_packets = new Packet.Type[
            System.Math.Max(min_packets_spawned_before_quick_respawns,
            System.Math.Max(min_packets_spawned_before_destroyer_respawns, min_packets_spawned_before_healer_respawns))];
        for (int i = 0; i < last_packets.Length; ++i)
            last_packets[i] = Packet.Type.Standard;

        // Fixed order of special types; spawn_packet begins at a random index into this array and
        // moves forward, wrapping to 0.
        special_packet_types = new Packet.Type[3];
        special_packet_types[0] = Packet.Type.Destroyer;
        special_packet_types[1] = Packet.Type.Healer;
        special_packet_types[2] = Packet.Type.Quick;
    }

    // Update is called once per frame
    void Update()
    {
        TotalSpawningTime += Time.deltaTime;
        time_since_last_packet_spawn += Time.deltaTime;

        // The rate grows within each frame and its growth accelerates; the cap stops the rate at
        // max_packet_per_second while the increase keeps growing.
        packets_per_second += packet_per_second_increase_per_second * Time.deltaTime;
        if (packets_per_second > max_packet_per_second)
            packets_per_second = max_packet_per_second;
        packet_per_second_increase_per_second += packet_per_second_increase_per_second_increase_per_second * Time.deltaTime;

        // At most one spawn happens per frame, and the timer resets to 0 rather than subtracting
        // the gap, so leftover time is dropped.
        if (time_since_last_packet_spawn > seconds_per_packet) {
            spawn_packet();
            time_since_last_packet_spawn = 0;
        }

        // Example: at TotalSpawningTime 10 with StageCounter 1 the counter becomes 2 before the
        // re-roll, so the first re-roll already multiplies the max additions by 2.
        if (TotalSpawningTime >= StageCounter * TimeForNextStage)
        {
            StageCounter++;
            ChangeSpawnProbabilities();
        }
    }

    //! true if packet was spawned in last x spawns
    /*!
     * \param type type of packet to look for;
     * \param last_packet_amount_to_check looks for packet occurences in the last_packet_amount_to_check spawns
     */
    public bool spawned_in_last(Packet.Type type, int last_packet_amount_to_check) {
        if (last_packets.Length == 0)
            return false;

        // Walks backward from the slot before next_packet_index, wrapping from 0 to the last slot,
        // and checks Min(amount, Length - 1) entries: with 5 slots an amount of 2 checks 2 entries
        // and an amount of 5 checks 4.
        for (int i = System.Math.Min(last_packet_amount_to_check, last_packets.Length - 1), j = 0, index = next_packet_index;
             j < i; ++j) {
            // Run last packets - first is next_packet_index - 1, 0 after that is last_packets.length - 1
            if (index == 0)
                index = last_packets.Length - 1;
            else
                index = index - 1;

            if (last_packets[index] == type) {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Replaces current with a uniform random float between current + min_addition and current +
    /// max_addition.
    /// </summary>
    private static void change_probability(ref float current, float min_addition, float max_addition)
    {
        current = Random.Range(current + min_addition, current + max_addition);
    }
    
    /// <summary>
    /// Clamps current into [min, max]; if min exceeds max the result is min.
    /// </summary>
    public static void MyClamp(ref float current, float min, float max)
    {
        current = System.Math.Max(min, System.Math.Min(current, max));
    }

    /// <summary>
    /// Writes the static SpawnProbability fields of each packet class, so the new values are shared
    /// by every instance of those classes. Example for Quick at stage 2 starting from 10: a random
    /// value in [0, 24], then clamped to [1, 80].
    /// </summary>
    private void ChangeSpawnProbabilities()
    {
        change_probability(ref LineDestroyerPacket.SpawnProbability, destroyer_min_probability_addition, destroyer_max_probability_addition * StageCounter);
        change_probability(ref HealingPacket.SpawnProbability, healer_min_probability_addition, healer_max_probability_addition * StageCounter);
        change_probability(ref QuickPacket.SpawnProbability, quick_min_probability_addition, quick_max_probability_addition * StageCounter);

        MyClamp(ref LineDestroyerPacket.SpawnProbability, 1, max_destroyer_packet_probability);
        MyClamp(ref HealingPacket.SpawnProbability, 1, max_healer_packet_probability);
        MyClamp(ref QuickPacket.SpawnProbability, 1, max_quick_packet_probability);
    }

    //! spawns packet
    public GameObject spawn_packet()
    {
        if (next_packet_index >= last_packets.Length)
            next_packet_index = 0;
        // One roll in [0, 100] is shared by all special types for this spawn; a type spawns if the
        // roll is at or below its SpawnProbability and the type is not in its recent window, e.g.
        // a roll of 7 passes Quick at 10.
        float probability_percent = Random.Range(0f, 100);
        Debug.Assert(packet_archetype != null);
        Debug.Assert(first_line != null);
        // The packet object is created before its kind is chosen; try_to_spawn or the standard
        // fallback wraps this same object.
        GameObject packet = Instantiate(packet_archetype, first_line.start, gameObject.transform.rotation);

        if (packet != null)
        {
            // A random start index means no special type is always tried first.
            int packet_type_index = Random.Range(0, special_packet_types.Length);
            Debug.Assert(special_packet_types.Length == 3);
            // Try to spawn each option:
            for (int i = 0; i <= special_packet_types.Length; ++i) {
                // On success try_to_spawn has already added the packet to the line and recorded
                // its type, so nothing is left to do here.
                if (try_to_spawn(packet_type_index, probability_percent, packet)) {
                    return packet; // break out of entire function
                }

                packet_type_index++;
                if (packet_type_index >= special_packet_types.Length)
                    packet_type_index = 0;
            }

            // Reached when no special type was accepted; the packet is added as a plain Packet and
            // recorded as Standard.
            first_line.AddExistingPacket(new Packet(packet)); // Assume standard packet
            last_packets[next_packet_index++] = Packet.Type.Standard;
        }

        return packet;
    }

    //! Try to spawn packet, true if yes
    private bool try_to_spawn(int type_to_check_index, float probability_percent, GameObject packet) {
        // Index check:
        if (type_to_check_index < 0 || type_to_check_index >= special_packet_types.Length)
            return false; // No packet to spawn

        // The range check above keeps this index valid; the branches below differ only in the
        // probability field and the repeat window they read.
        Packet.Type packet_type = special_packet_types[type_to_check_index]; // Check one of the 3 special types

        if (packet_type == Packet.Type.Quick) { // Should spawn quick packet:
            if (probability_percent <= QuickPacket.SpawnProbability
                && !spawned_in_last(packet_type, min_packets_spawned_before_quick_respawns)) {
                // Adds the packet and writes the buffer slot; the incremented index is wrapped
                // only at the next spawn_packet call.
                first_line.AddExistingPacket(new QuickPacket(packet));
                last_packets[next_packet_index++] = packet_type;
                return true;
            }
        }
        else if (packet_type == Packet.Type.Destroyer) { // Should spawn line destroyer packet:
            if (probability_percent <= LineDestroyerPacket.GetSpawnProbability()
                && !spawned_in_last(packet_type, min_packets_spawned_before_destroyer_respawns)) {
                first_line.AddExistingPacket(new LineDestroyerPacket(packet));
                last_packets[next_packet_index++] = packet_type;
                return true;
            }
        }
        else if (packet_type == Packet.Type.Healer){ // Should spawn healing packet:
            if (probability_percent <= HealingPacket.SpawnProbability
                && !spawned_in_last(packet_type, min_packets_spawned_before_healer_respawns)) {
                first_line.AddExistingPacket(new HealingPacket(packet));
                last_packets[next_packet_index++] = packet_type;
                return true;
            }
        }

        return false; // Spawned nothing
    }
} // class PacketSpawner
