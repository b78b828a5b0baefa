/*
 * Holds the first game on a controls screen: when Stats has no best scores, it hides the timer,
 * spawner and high-score display until any key is pressed, then shows them, starts the music and
 * removes itself. Otherwise it starts the music at once and removes itself.
 */
using UnityEngine;

public class Hud_ControlsLogic : MonoBehaviour
{
    GameObject Timer = null;
    GameObject Spawner = null;
    GameObject High = null;
    AudioSource Music = null;

    // Start is called before the first frame update
    void Start()
    {
        Music = transform.parent.transform.Find("HealthBar").Find("FullHealthSound").gameObject.GetComponent<AudioSource>();
        // Hud_DeadDisplay adds to BestScores on the death screen, so an empty list means no run
        // has been recorded yet.
        if (GameObject.Find("Stats").GetComponent<Stats>().BestScores.Count == 0)
        {
            Timer = transform.parent.transform.Find("Timer").gameObject;
            Spawner = GameObject.Find("Spawner");
            High = transform.parent.transform.Find("high").gameObject;

            Timer.SetActive(false);
            Spawner.SetActive(false);
            High.SetActive(false);
        }
        else
        {
            transform.parent.transform.Find("HealthBar").Find("FullHealthSound").gameObject.GetComponent<AudioSource>().Play();
            Destroy(gameObject);
        }
    }
    

    // Update is called once per frame
    void Update()
    {
        if (Input.anyKeyDown)
            initialize_game();
    }

    public void initialize_game()
    {
        Timer.SetActive(true);
        Spawner.SetActive(true);
        High.SetActive(true);
        Music.Play();
        Destroy(gameObject);
    }
}
