/*
 * Loads seven router clips from Resources at start and assigns one at random to this object's
 * AudioSource, without playing it.
 */
using System.Collections.Generic;
using UnityEngine;

public class TakeRandomSound : MonoBehaviour
{
    // GLOBALS:
    private AudioSource owneraud = null;
    private List<AudioClip> sounds = new List<AudioClip>();

    // Start is called before the first frame update
    void Start()
    {
        owneraud = GetComponent<AudioSource>();

        sounds.Add((AudioClip)Resources.Load("router/router1"));
        sounds.Add((AudioClip)Resources.Load("router/router2"));
        sounds.Add((AudioClip)Resources.Load("router/router3"));
        sounds.Add((AudioClip)Resources.Load("router/router4"));
        sounds.Add((AudioClip)Resources.Load("router/router5"));
        sounds.Add((AudioClip)Resources.Load("router/router6"));
        sounds.Add((AudioClip)Resources.Load("router/router7"));

        // Random.Range with int arguments excludes the maximum, so the index runs from 0 to 6.
        owneraud.clip = sounds[Random.Range(0, sounds.Count)];
    }

    // Update is called once per frame
    void Update()
    {

    }
}

/// <summary>
/// Pairs a time as a number with its text form; Stats keeps a list of these.
/// </summary>
public struct Points
{
    public float TimeValue;
    public string TimeString;
}
