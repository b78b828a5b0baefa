using UnityEngine;
using UnityEngine.UI;

/*! \class RepairButton RepairButton.cs "RepairButton.cs"
 * \brief Repair options menu
 *
 * Uses interpreter checks.
 */
/*!
 * Set variables of button UI.
 */
public class RepairButton : MonoBehaviour
{
    // Variables of repair button:
    public BreakablePoint point;
    public float heal_when_repair = 5;
    private Hud_Health health = null;

    // Start is called before the first frame update
    void Start()
    {
        // Found by object names "HUD" and "HealthBar". Renaming either fails these asserts.
        GameObject hud = GameObject.Find("HUD");
        Debug.Assert(hud != null);
        Transform healthbar = hud.transform.Find("HealthBar");
        Debug.Assert(healthbar != null);
        health = healthbar.GetComponent<Hud_Health>();
        Debug.Assert(health != null);
    }

    // Update is called once per frame
    void Update()
    {
        // Shown only when the point's health is exactly zero.
        gameObject.GetComponent<Image>().enabled = (point.health == 0);
    }

    /// <summary>
    /// Restores the point to full health and heals the HUD by heal_when_repair.
    /// </summary>
    public void Repair() {
        point.health = point.max_health;
        health.gain_lives(heal_when_repair);
    }
} // class RepairButton
