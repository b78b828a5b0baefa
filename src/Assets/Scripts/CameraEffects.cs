using UnityEngine;

public class CameraEffects : MonoBehaviour
{
    Camera Owner_cam = null;
    public float Amplitude = .2f;
    public float frequency = .3f;
    float initial_size = 0f;
    float timer = 0f;

    // Start is called before the first frame update
    void Start()
    {
        // Divided once in Start, so the Inspector value is ten times the actual zoom swing.
        Amplitude /= 10f;
        Owner_cam = GetComponent<Camera>();
        initial_size = Owner_cam.orthographicSize;
    }

    // Update is called once per frame
    void Update()
    {
        timer += Time.deltaTime;

        Owner_cam.orthographicSize = initial_size + Amplitude * Mathf.Sin(timer * frequency * 2 * Mathf.PI);
    }
}
