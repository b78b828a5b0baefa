// A plain stand-in for the Unity engine, not the engine: the built-in components that PackAttack's scripts call.
using System;

namespace UnityEngine
{
    public class AudioClip : Object { }

    // The speaker: Play prints what it plays.
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            Console.WriteLine("play " + (clip != null ? clip.name : gameObject.name));
        }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
    }

    public class SpriteRenderer : Behaviour
    {
        public Color color = Color.white;
    }

    // A circle of that radius.
    public class Collider2D : Behaviour
    {
        public float radius = 0.5f;
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
        public int fontSize = 14;
        public Color color = Color.white;
    }

    public class Image : Behaviour { }

    public class Button : Behaviour
    {
        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        public class ButtonClickedEvent
        {
            Action listeners;
            public void AddListener(Action call) => listeners += call;
            public void Invoke() => listeners?.Invoke();
        }
    }
}
