/*
 * On the death screen, formats Stats.Best_time as seconds and hundredths, shows it, and records it
 * in Stats.BestScores, which is kept to at most ten entries.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Hud_DeadDisplay : MonoBehaviour
{
    Stats TimeStats = null;
    Text owner_text = null;

    // Start is called before the first frame update
    void Start()
    {
        TimeStats = GameObject.Find("Stats").GetComponent<Stats>();
        owner_text = GetComponent<Text>();

        int Seconds = (int)TimeStats.Best_time;
        // Hundredths of a second: 7.456 gives Seconds 7 and 45 here, shown as "07:45" after the
        // zero padding below.
        int Miliseconds = (int)(TimeStats.Best_time * 100) % 100;

        string SecondsSting = "" + Seconds.ToString();
        string MilisecondsSting = "" + Miliseconds.ToString();
        if (Seconds < 10)
            SecondsSting = "0" + SecondsSting;

        if (Miliseconds < 10)
            MilisecondsSting = "0" + MilisecondsSting;

        string TimeString = SecondsSting + ":" + MilisecondsSting;

        owner_text.text = TimeString;

        if (TimeStats.BestScores.Count < 10)
        {
            Points p;
            p.TimeString = TimeString;
            p.TimeValue = TimeStats.Best_time;

            TimeStats.BestScores.Add(p);
        }
        else
        {
            // A full list only takes the new time if it beats some entry; then the lowest entry is
            // replaced, so with times 12 to 21 stored, a new 15 removes 12.
            for (int i = 0; i < 10; i++)
            {
                if (TimeStats.Best_time > TimeStats.BestScores[i].TimeValue)
                {
                    int j = 0;
                    // Starts above any stored time so the first comparison picks an entry.
                    float Smallest = 10000000000;
                    for (int k = 0; k < 10; k++)
                    {
                        if (TimeStats.BestScores[k].TimeValue < Smallest)
                        {
                            j = k;
                            Smallest = TimeStats.BestScores[k].TimeValue;
                        }
                    }
                    Points p;
                    p.TimeString = TimeString;
                    p.TimeValue = TimeStats.Best_time;

                    TimeStats.BestScores.Remove(TimeStats.BestScores[j]);
                    TimeStats.BestScores.Add(p);
                    break;
                }
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
