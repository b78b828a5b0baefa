using UnityEngine;

public class Hud_Health_Effect : MonoBehaviour
{
    RectTransform owner_tr = null;
    RectTransform healthbar_tr = null;

    public float Effect_Speed = 1f;

    // Start is called before the first frame update
    void Start()
    {
        owner_tr = GetComponent<RectTransform>();
        healthbar_tr = transform.parent.transform.Find("HealthBar").GetComponent<RectTransform>();
    }

    // Update is called once per frame
    void Update()
    {
        // Trails the health bar's width with a lag, so recent damage stays visible while the gap
        // shrinks.
        if (!object.Equals(owner_tr.localScale.x, healthbar_tr.localScale.x))
            owner_tr.localScale = Vector3.Lerp(owner_tr.localScale, healthbar_tr.localScale, Time.deltaTime * Effect_Speed);
    }
}
