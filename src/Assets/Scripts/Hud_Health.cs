/*
 * Owns the health value behind the HUD bar: each frame it drains or regenerates health, scales the
 * bar to match and crossfades two sounds. take_damage, also called by broken points, clamps at
 * zero and marks death, after which Update only runs death, which grows the death screen, plays
 * the boom clip once and loads the Dead scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


public class Hud_Health : MonoBehaviour
{
    public bool Lose_Mode = false;
    public float Regeneration = 1f;
    public float Damage_Over_Time = 1f;

    RectTransform TR_Scale = null;
    RectTransform DeathScreen = null;

    /// <summary>
    /// Kept between 0 and 100; take_damage and gain_lives both clamp it.
    /// </summary>
    float Health_Percent = 100f;
    public float Deathscreen_Speed = 1f;

    bool dead = false;

    GameObject stats = null;

    bool done = false;

    // Start is called before the first frame update
    void Start()
    {
        stats = GameObject.Find("Stats");
        TR_Scale = GetComponent<RectTransform>();
        DeathScreen = transform.parent.transform.Find("DeathScreen").GetComponent<RectTransform>();
    }

    // Update is called once per frame
    void Update()
    {
        if (dead)
        {
            death();
        }
        else
        {
            float relation = Health_Percent / 100f;

            AudioSource fulls = gameObject.transform.Find("FullHealthSound").GetComponent<AudioSource>();
            AudioSource zeros = gameObject.transform.Find("ZeroHealthSound").GetComponent<AudioSource>();

            fulls.volume = relation;
            // At 75 health the full-health sound plays at volume 0.75 and the zero-health one at
            // 0.25.
            zeros.volume = 1f - relation;

            if (Lose_Mode)
                take_damage(Damage_Over_Time * Time.deltaTime);

            else
                gain_lives(Regeneration * Time.deltaTime);

            TR_Scale.localScale = new Vector3(Health_Percent / 100f, 1f, 1f);
        }
    }

    public void take_damage(float Ammount)
    {
        // Reaching exactly zero also counts as death: 5 health minus 5 sets dead.
        if (Health_Percent - Ammount > 0f)
            Health_Percent -= Ammount;
        else
        {
            Health_Percent = 0f;
            dead = true;
        }
    }

    public void gain_lives(float Ammount)
    {
        if (Health_Percent + Ammount < 100f)
            Health_Percent += Ammount;
        else
            Health_Percent = 100f;
    }

    public void death()
    {
        DeathScreen.localScale = Vector3.Lerp(DeathScreen.localScale, new Vector3(2.5f, 4f, 2f), Time.deltaTime * Deathscreen_Speed);

        if (!done)
        {
            done = true;
            stats.GetComponent<AudioSource>().clip = (AudioClip)Resources.Load("boom");
            stats.GetComponent<AudioSource>().Play();
        }

        // The lerp target has y 4, so the scene loads once y passes 2 instead of waiting for the
        // lerp to settle.
        if (DeathScreen.localScale.y > 2f)
            SceneManager.LoadScene("Dead");
    }
}
