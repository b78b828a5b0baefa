using UnityEngine;

public class BackgroundColor : MonoBehaviour
{
    public float amplitude;
    public float frequency;
    float origin;
    float t = 0f;

    // Start is called before the first frame update
    void Start()
    {
        origin = amplitude;
        t = 0f;
    }

    // Update is called once per frame
    void Update()
    {
        t += Time.deltaTime;

        // The channels are a third of a cycle apart, so the hue rotates; with origin equal to
        // amplitude each channel stays between 0 and twice the amplitude.
        float r = origin + amplitude * Mathf.Sin(2 * Mathf.PI * frequency * t);
        float g= origin + amplitude * Mathf.Sin(2 * Mathf.PI * frequency * t + 2 * Mathf.PI / 3.0f);
        float b = origin + amplitude * Mathf.Sin(2 * Mathf.PI * frequency * t + 4 * Mathf.PI / 3.0f);

        GetComponent<SpriteRenderer>().color = new Color(r, g, b, 1.0f);
    }
}
