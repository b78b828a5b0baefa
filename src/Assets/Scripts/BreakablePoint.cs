/*
 * Tracks a point's health, tints its sprite from white toward red as health drops and black at
 * zero, and reacts to packets entering its trigger. Destroyer packets break it, healing packets
 * restore it, and other packets chip away health until it breaks, after which each one hurts the
 * HUD health bar and is removed.
 */
using System.Collections.Generic;
using UnityEngine;

public class BreakablePoint : MonoBehaviour
{
    [HideInInspector]
    public int max_health;
    /// <summary>
    /// Inspector value that Start copies into max_health, so it is the full-health reference for
    /// the tint and for healing.
    /// </summary>
    public int health = 10;

    Hud_Health Hp_system = null;

    List<GameObject> destroyobj = new List<GameObject>();

    // Start is called before the first frame update
    void Start()
    {
        Hp_system = GameObject.Find("HUD").transform.Find("HealthBar").GetComponent<Hud_Health>();
        max_health = health;
    }

    // Update is called once per frame
    void Update()
    {
        if (health > 0)
        {
            // Example: health 5 of 10 gives ratio 0.5, a pinkish red; at full health the sprite
            // stays white.
            float ratio = health / (float)max_health;
            GetComponent<SpriteRenderer>().color = new Color(1.0f, ratio, ratio, 1f);
        } else
        {
            GetComponent<SpriteRenderer>().color = Color.black;
        }
    }

    void OnTriggerEnter2D(Collider2D coll)
    {
        // Checked in this order, so a healing packet restores a broken point, and a destroyer
        // hitting a broken point falls through to the damage branch.
        if (health > 0 && coll.gameObject.tag == "LineDestroyerPacketTag") // Destroyer Packet
        {
            health = 0;
        }
        else if (coll.gameObject.tag == "HealingPacketTag") // Healing Packet
        {
            health = max_health;
        }
        else if (health == 0) // Standard Packet    DESTROY
        {
            // Packets with an AudioSource are hidden and lose their collider so their sound can
            // finish; each delayed destroy_own_list call removes the most recently added one.
            Hp_system.take_damage(Random.Range(10f, 20f));
            // destroy packet
            AudioSource sou = coll.gameObject.GetComponent<AudioSource>();
            if (sou != null)
            {
                coll.gameObject.GetComponent<Collider2D>().enabled = false;
                coll.gameObject.GetComponent<SpriteRenderer>().enabled = false;
                sou.Play();
                destroyobj.Add(coll.gameObject);
                Invoke("destroy_own_list", 3.0f);
            }
            else
            {
                Destroy(coll.gameObject);
            }
        }
        else // Standard Packet    DECREASE HEALTH
        {
            // The int overload of Random.Range excludes the upper bound, so each hit costs 0 or 1
            // health.
            health -= Random.Range(0,3);
            if (health < 0)
                health= 0;
        }
    }

    void destroy_own_list()
    {
        Destroy(destroyobj[destroyobj.Count - 1]);
        destroyobj.RemoveAt(destroyobj.Count - 1);
    }
}
