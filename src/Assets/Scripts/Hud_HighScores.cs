/*
 * Fills the high-scores screen: finds the Stats object, sorts its BestScores from highest to
 * lowest time and copies their strings into the score1 to score9 texts each frame. With no Stats
 * object the texts stay as authored.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Hud_HighScores : MonoBehaviour
{
    Stats HighScore_Stats = null;
    
    List<Text> tex = new List<Text>();

    // Start is called before the first frame update
    void Start()
    {
        // Leaving HighScore_Stats null makes Update and order_list return at once.
        if (GameObject.Find("Stats") == null)
            return;
        if (GameObject.Find("Stats").GetComponent<Stats>() == null)
            return;

        HighScore_Stats = GameObject.Find("Stats").GetComponent<Stats>();

        tex.Add(transform.Find("score1").GetComponent<Text>());
        tex.Add(transform.Find("score2").GetComponent<Text>());
        tex.Add(transform.Find("score3").GetComponent<Text>());
        tex.Add(transform.Find("score4").GetComponent<Text>());
        tex.Add(transform.Find("score5").GetComponent<Text>());
        tex.Add(transform.Find("score6").GetComponent<Text>());
        tex.Add(transform.Find("score7").GetComponent<Text>());
        tex.Add(transform.Find("score8").GetComponent<Text>());
        tex.Add(transform.Find("score9").GetComponent<Text>());

        // Sorting before the first Update puts the longest time in score1.
        order_list();
    }

    // Update is called once per frame
    void Update()
    {
        if (HighScore_Stats == null)
            return;

        // Stops at the shorter of the two lists, so at most nine of the up to ten stored scores
        // are shown and texts without a score keep their authored text.
        for (int i = 0; i < HighScore_Stats.BestScores.Count && i < tex.Count; i++)
            tex[i].text = HighScore_Stats.BestScores[i].TimeString;
    }

    void order_list()
    {
        if (HighScore_Stats == null)
            return;

        for (int i = 0; i < HighScore_Stats.BestScores.Count; i++)
        {
            for (int j = 0; j < HighScore_Stats.BestScores.Count - 1; j++)
            {
                // Swaps neighbors when the later time is larger; repeating the pass Count times
                // leaves the list in descending order.
                if (HighScore_Stats.BestScores[j].TimeValue < HighScore_Stats.BestScores[j+1].TimeValue)
                {
                    Points p;
                    p.TimeValue = HighScore_Stats.BestScores[j + 1].TimeValue;
                    p.TimeString = HighScore_Stats.BestScores[j + 1].TimeString;

                    HighScore_Stats.BestScores[j + 1] = HighScore_Stats.BestScores[j];
                    HighScore_Stats.BestScores[j] = p;
                }
            }
        }
    }
}
