/*
 * Drives a carousel of up to three menu buttons: A or Left calls Next and D or Right calls Last,
 * which pick the neighboring button with wrap-around and start a slide. Update lerps the old
 * button off screen and the new one to the center until the old one is within 100 units of its
 * off-screen spot. W or Up clicks the centered button, and the scene-loading handlers ignore
 * clicks while a slide runs.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Hud_MainMenu : MonoBehaviour
{
    public float ButtonSpeed = 2f;

    List<RectTransform> MenuButtons = null;
    int actual_button = 0;
    int prev_button = 0;
    bool nextactive = false;
    bool prevactive = false;

    // Start is called before the first frame update
    void Start()
    {
        // Buttons are added only if found, in the order Play, Credits, HighScores, which sets the
        // carousel order.
        MenuButtons = new List<RectTransform>();
        if (MenuButtons != null)
        {
            if (transform.Find("PlayButton"))
                MenuButtons.Add(transform.Find("PlayButton").gameObject.GetComponent<RectTransform>());
            if (transform.Find("CreditsButton"))
                MenuButtons.Add(transform.Find("CreditsButton").gameObject.GetComponent<RectTransform>());
            if (transform.Find("HighScoresButton"))
                MenuButtons.Add(transform.Find("HighScoresButton").gameObject.GetComponent<RectTransform>());
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.A) || Input.GetKeyDown(KeyCode.LeftArrow))
            Next();
        if (Input.GetKeyDown(KeyCode.D) || Input.GetKeyDown(KeyCode.RightArrow))
            Last();
        if (MenuButtons.Count == 0)
            return;
        // Invokes the Button's onClick, so the key goes through the same handlers as a mouse
        // click.
        if (Input.GetKeyDown(KeyCode.W) || Input.GetKeyDown(KeyCode.UpArrow))
            MenuButtons[actual_button].gameObject.GetComponent<Button>().onClick.Invoke();

        if (nextactive)
        {
            if (MenuButtons.Count == 0)
                return;

            // The lerp never fully arrives, so the slide ends when the old button is within 100
            // units of its target.
            MenuButtons[prev_button].localPosition = Vector3.Lerp(MenuButtons[prev_button].localPosition, new Vector3(-Screen.width*2, 0, 0), Time.deltaTime * ButtonSpeed);
            MenuButtons[actual_button].localPosition = Vector3.Lerp(MenuButtons[actual_button].localPosition, Vector3.zero, Time.deltaTime * ButtonSpeed);

            if (Vector3.Distance(MenuButtons[prev_button].localPosition, new Vector3(-Screen.width * 2, 0, 0)) < 100f)
                nextactive = false;

        }

        if (prevactive)
        {
            if (MenuButtons.Count == 0)
                return;
            MenuButtons[prev_button].localPosition = Vector3.Lerp(MenuButtons[prev_button].localPosition, new Vector3(Screen.width*2, 0, 0), Time.deltaTime * ButtonSpeed);
            MenuButtons[actual_button].localPosition = Vector3.Lerp(MenuButtons[actual_button].localPosition, Vector3.zero, Time.deltaTime * ButtonSpeed);

            if (Vector3.Distance(MenuButtons[prev_button].localPosition, new Vector3(Screen.width * 2, 0, 0)) < 100f)
                prevactive = false;

        }
    }

    
    public void LoadMainOnClick()
    {
        // A click while a slide is running does nothing, so a button that is moving away cannot
        // load its scene.
        if (nextactive || prevactive)
            return;
        SceneManager.LoadScene("MainLevel");
    }

    public void LoadHSOnClick()
    {
        if (nextactive || prevactive)
            return;
        SceneManager.LoadScene("HighScores");
    }

    public void quit()
    {
        Application.Quit();
    }

    public void LoadCreditsOnClick()
    {
        if (nextactive || prevactive)
            return;
        SceneManager.LoadScene("CreditScene");
    }

    public void Next()
    {
        if (nextactive || prevactive)
            return;
        nextactive = true;
        prev_button = actual_button;
        // Wraps around: with three buttons, index 2 goes to 0.
        actual_button++;
        if (actual_button >= MenuButtons.Count)
            actual_button = 0;
        if (MenuButtons.Count == 0)
            return;
        // The incoming button starts on the right so Update can slide it to the center while the
        // old one leaves to the left.
        MenuButtons[actual_button].localPosition = new Vector3(Screen.width * 2, 0, 0);
    }

    public void Last()
    {
        if (nextactive || prevactive)
            return;
        prevactive = true;
        prev_button = actual_button;
        actual_button--;
        if (actual_button < 0)
            actual_button = MenuButtons.Count - 1;
        if (MenuButtons.Count == 0)
            return;
        // The mirror of Next: the new button enters from the left and the old one leaves to the
        // right.
        MenuButtons[actual_button].localPosition = new Vector3(-Screen.width * 2, 0, 0);
    }
}
