/*
 * Keeps a copy of the HUD timer's value in Best_time, and the object survives scene loads through
 * DontDestroyOnLoad.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Stats : MonoBehaviour
{
    // GLOBALS:
    private Hud_Timer Timer = null;

    [HideInInspector]
    public List<Points> BestScores = new List<Points>();

    [HideInInspector]
    public float Best_time = 0;

    // Start is called before the first frame update
    void Start()
    {
        Timer = GameObject.Find("HUD").transform.Find("Timer").GetComponent<Hud_Timer>();
        DontDestroyOnLoad(transform.gameObject);
    }

    // Update is called once per frame
    void Update()
    {
        // A Unity component reference tests false once its object is destroyed, so after a scene
        // change the Timer is looked up again under the HUD.
        if (Timer)
        {
            Best_time = Timer.Timer;
        }
        else
        {
            if (GameObject.Find("HUD").transform.Find("Timer"))
                Timer = GameObject.Find("HUD").transform.Find("Timer").GetComponent<Hud_Timer>();
        }
    }
}
