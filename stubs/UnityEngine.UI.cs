// Stand-in for Unity's UI package (UnityEngine.UI): the image, text and button state that the game's
// scripts set and read. Nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Image : MonoBehaviour
    {
        public Sprite sprite;
        public float fillAmount = 1;
        public Color color = Color.white;
    }

    public class Text : MonoBehaviour
    {
        public string text;
    }

    public class Button : MonoBehaviour
    {
        public readonly ButtonClickedEvent onClick = new ButtonClickedEvent();

        public class ButtonClickedEvent
        {
            readonly List<Action> listeners = new List<Action>();

            public void AddListener(Action call)
            {
                listeners.Add(call);
            }

            public void Invoke()
            {
                foreach (Action call in listeners.ToArray()) call();
            }
        }
    }
}
