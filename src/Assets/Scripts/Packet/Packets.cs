using UnityEngine;

/// <summary>
/// Holds no fields and does nothing per frame.
/// </summary>
public class Packets : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
} // class Packets
