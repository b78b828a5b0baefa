// example/ plays Unity's part and no more: it registers the scenes, loads the first one, and runs frames
// while reading keys from standard input; after each line it prints one line for the screen.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

const float frame = 1 / 60f;
Scenes.Register();
SceneManager.LoadScene(0);
Engine.Frame(frame);
Console.WriteLine(Scenes.Describe());
string line;
while (!Application.quitRequested && (line = Console.ReadLine()) != null)
{
    string[] words = line.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
    if (words.Length == 1 && Enum.GetNames<KeyCode>().Contains(words[0]))
    {
        Input.Press(Enum.Parse<KeyCode>(words[0]));
        Engine.Frame(frame);
    }
    else if (words.Length == 2 && words[0] == "wait" && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
    {
        for (int i = 0; i < seconds / frame && !Application.quitRequested; i++)
            Engine.Frame(frame);
    }
    else if (words.Length == 2 && words[0] == "click")
    {
        Button button = GameObject.Find(words[1])?.GetComponent<Button>();
        Image image = button?.GetComponent<Image>();
        if (!button)
            Console.WriteLine("no active button " + words[1]);
        else if (image && !image.enabled)
            Console.WriteLine(words[1] + " is hidden and can't be clicked");
        else
        {
            button.onClick.Invoke();
            Engine.Frame(frame);
        }
    }
    else
    {
        Console.WriteLine("accepted: " + string.Join(" ", Enum.GetNames<KeyCode>()) + ", wait SECONDS, click NAME");
        continue;
    }
    Console.WriteLine(Scenes.Describe());
}
