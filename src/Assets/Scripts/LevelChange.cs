using UnityEngine;
using UnityEngine.UI;

public class LevelChange : MonoBehaviour
{
    public string Destination;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    /// <summary>
    /// Loads the scene named in Destination; that scene must be in the build settings.
    /// </summary>
    public void LoadScene()
    {
        UnityEngine.SceneManagement.SceneManager.LoadScene(Destination);
    }
}
