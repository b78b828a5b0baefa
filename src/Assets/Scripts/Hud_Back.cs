/*
 * Returns to the MainMenu scene after autoback_time seconds when auto is set, or when S or Down is
 * pressed in any scene but MainLevel.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Hud_Back : MonoBehaviour
{
    public bool auto = false;
    public float autoback_time = 10f;
    /// <summary>
    /// Counts from scene start and is only compared when auto is set.
    /// </summary>
    float timer = 0f;

    void Start()
    {

    }

    void Update()
    {
        timer += Time.deltaTime;

        if (auto)
        {
            if (timer > autoback_time)
                loadmain();
        }

        if (Input.GetKeyDown(KeyCode.S) || Input.GetKeyDown(KeyCode.DownArrow))
        {
            if (SceneManager.GetActiveScene().name != "MainLevel")
                loadmain();
        }
    }

    public void loadmain()
    {
        SceneManager.LoadScene("MainMenu");
    }
}
