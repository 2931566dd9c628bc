// Stand-in of the Unity engine's assets and components (AudioClip, Sprite, TextAsset, CanvasGroup,
// Animator, AudioSource, and UnityEngine.UI's Text, Image and Button), written for this project:
// only the members that src/ and the example call.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object { }

    public class Sprite : Object { }

    public class TextAsset : Object
    {
        public TextAsset(string text)
        {
            this.text = text;
        }

        public string text { get; }
    }

    public class CanvasGroup : Component
    {
        public float alpha = 1;
    }

    public class Animator : Behaviour
    {
        /// <summary>The last trigger set, for the host to show.</summary>
        public string trigger { get; private set; }

        public void SetTrigger(string name)
        {
            trigger = name;
        }
    }

    /// <summary>Plays its clip from Play until Stop.</summary>
    public class AudioSource : Component
    {
        public AudioClip clip;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            Player.Log($"play {clip?.name}");
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }

    public class Image : Component
    {
        public Sprite sprite;
    }

    public class Button : Component
    {
        public readonly ButtonClickedEvent onClick = new ButtonClickedEvent();

        public class ButtonClickedEvent
        {
            private readonly List<Action> listeners = new List<Action>();

            public void AddListener(Action call)
            {
                listeners.Add(call);
            }

            /// <summary>A tap: calls every listener in the order they were added.</summary>
            public void Invoke()
            {
                foreach (var listener in listeners.ToArray())
                    listener();
            }
        }
    }
}
