/*
 * Shows the elapsed run time as seconds and hundredths and, every Seconds_Between_Effect seconds,
 * flashes the text in ColorOnEffect, grows its font and plays the next of ten numbered clips. The
 * public Timer holds the running count.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Hud_Timer : MonoBehaviour
{

    // Privates
    [HideInInspector]
    public float Timer = 0f;
    Text Text_Comp = null;

    // Effects
    public float Effect_Time = 1f;
    /// <summary>
    /// Font size points added each frame while the effect runs.
    /// </summary>
    public int Effect_Intensity = 2;
    public int Seconds_Between_Effect = 10;

    // Effect's colors
    public Color ColorOnEffect = Color.red;
    Color normalcolor = Color.white;

    /// <summary>
    /// Time spent in the current effect, reset once it passes Effect_Time.
    /// </summary>
    float EffectTimer = 0f;

    bool small_effect_active = false;
    /// <summary>
    /// Latch that stays set for the rest of the triggering second so the effect starts once, not on
    /// every frame of that second.
    /// </summary>
    bool effect_this_frame = false;

    int normal_font_size = 0;

    /// <summary>
    /// Index of the next clip; after ten effects no more clips play, but the flash continues.
    /// </summary>
    int counter = 0;

    AudioSource ownsource = null;

    List<AudioClip> audios = new List<AudioClip>();

    // Start is called before the first frame update
    void Start()
    {
        Text_Comp = GetComponent<Text>();
        normal_font_size = Text_Comp.fontSize;
        normalcolor = Text_Comp.color;
        ownsource = GetComponent<AudioSource>();

        audios.Add((AudioClip)Resources.Load("time/1"));
        audios.Add((AudioClip)Resources.Load("time/2"));
        audios.Add((AudioClip)Resources.Load("time/3"));
        audios.Add((AudioClip)Resources.Load("time/4"));
        audios.Add((AudioClip)Resources.Load("time/5"));
        audios.Add((AudioClip)Resources.Load("time/6"));
        audios.Add((AudioClip)Resources.Load("time/7"));
        audios.Add((AudioClip)Resources.Load("time/8"));
        audios.Add((AudioClip)Resources.Load("time/9"));
        audios.Add((AudioClip)Resources.Load("time/10"));

    }

    void Update()
    {
        Timer += Time.deltaTime;
        int Seconds = (int)Timer;
        // Hundredths: Timer 12.347 gives 12 and 34, shown as "12:34".
        int Miliseconds = (int)(Timer * 100) % 100;

        string SecondsSting = "" + Seconds.ToString();
        string MilisecondsSting = "" + Miliseconds.ToString();
        if (Seconds < 10)
            SecondsSting = "0" + SecondsSting;

        if (Miliseconds < 10)
            MilisecondsSting = "0" + MilisecondsSting;

        string TimeString = SecondsSting + ":" + MilisecondsSting;

        Text_Comp.text = TimeString;

        // With the default 10, this fires on the first frame of seconds 10, 20, 30 and so on;
        // effect_this_frame is cleared once Seconds leaves the multiple.
        if (Seconds % Seconds_Between_Effect == 0 && Seconds != 0 && !effect_this_frame)
        {
            effect_this_frame = true;
            small_effect_active = true;
            Text_Comp.color = ColorOnEffect;

            if (counter < 10)
            {
                ownsource.clip = audios[counter];
                ownsource.Play();
                counter++;
            }

            
        }
        else if (Seconds % Seconds_Between_Effect != 0)
            effect_this_frame = false;

        if (small_effect_active)
            small_effect();
    }

    void small_effect()
    {
        EffectTimer += Time.deltaTime;
        Text_Comp.fontSize += Effect_Intensity;
        // Restores the font size and color saved in Start.
        if (EffectTimer > Effect_Time)
        {
            EffectTimer = 0;
            Text_Comp.fontSize = normal_font_size;
            Text_Comp.color = normalcolor;
            small_effect_active = false;
        }
    }
}
