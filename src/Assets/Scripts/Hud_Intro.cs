/*
 * Shrinks its rect vertically toward zero and, once it is under a quarter of full height, starts a
 * new run on any key: it resets Stats.Best_time, plays the repeat clip on the Stats audio source
 * and loads MainLevel.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Hud_Intro : MonoBehaviour
{
    public float Speed = 10f;

    RectTransform Owner_TR = null;

    // Start is called before the first frame update
    void Start()
    {
        Owner_TR = GetComponent<RectTransform>();
    }

    // Update is called once per frame
    void Update()
    {
        Owner_TR.localScale = Vector3.Lerp(Owner_TR.localScale, new Vector3(1, 0f, 1), Speed * Time.deltaTime);

        if (Owner_TR.localScale.y < .25f && Input.anyKeyDown)
        {
            GameObject Stats = GameObject.Find("Stats");
            Stats.GetComponent<Stats>().Best_time = 0f;
            Stats.GetComponent<AudioSource>().clip = (AudioClip)Resources.Load("repeat");
            Stats.GetComponent<AudioSource>().Play();
            SceneManager.LoadScene("MainLevel");
        }
    }
}
