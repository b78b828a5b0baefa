/*
 * Shows the best recorded time during play, after sorting Stats.BestScores so the highest time
 * comes first, and switches the text to RECORD with a sound once the current run outlasts that
 * time.
 */
using UnityEngine;
using UnityEngine.UI;

public class Hud_HighDisplay : MonoBehaviour
{
    Stats statis = null;
    float best = 0;
    Text owntx = null;

    float timer = 0f;
    bool done = false;
    
    // Start is called before the first frame update
    void Start()
    {
        statis = GameObject.Find("Stats").GetComponent<Stats>();
        owntx = GetComponent<Text>();

        if (statis.BestScores.Count != 0)
        {
            order_list();
            owntx.text = statis.BestScores[0].TimeString;
            best = statis.BestScores[0].TimeValue;
        }
        else
        {
            owntx.text = "--:--";
        }
    }

    // Update is called once per frame
    void Update()
    {
        timer += Time.deltaTime;
        // Only best times above 10 seconds count, so an empty list (best 0) never triggers; done
        // keeps this to once per scene.
        if (timer > best && best > 10f && !done)
        {
            done = true;
            owntx.text = "RECORD";
            GetComponent<AudioSource>().Play();
        }
    }

    /// <summary>
    /// Bubble sort into descending TimeValue order, swapping entries in place in the shared Stats
    /// list.
    /// </summary>
    void order_list()
    {
        if (statis == null)
            return;

        for (int i = 0; i < statis.BestScores.Count; i++)
        {
            for (int j = 0; j < statis.BestScores.Count - 1; j++)
            {
                if (statis.BestScores[j].TimeValue < statis.BestScores[j + 1].TimeValue)
                {
                    Points p;
                    p.TimeValue = statis.BestScores[j + 1].TimeValue;
                    p.TimeString = statis.BestScores[j + 1].TimeString;

                    statis.BestScores[j + 1] = statis.BestScores[j];
                    statis.BestScores[j] = p;
                }
            }
        }
    }
}
