// Stand-in for the Unity engine's UI and TextMeshPro components, as src/ calls them.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
    }

    public class Slider : Behaviour
    {
        /// <summary>
        /// A plain field here: unlike Unity's Slider, setting it neither clamps to the slider's
        /// range nor raises onValueChanged.
        /// </summary>
        public float value;
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        public class ButtonClickedEvent
        {
            readonly List<Action> listeners = new List<Action>();

            public void AddListener(Action call) => listeners.Add(call);
            public void RemoveAllListeners() => listeners.Clear();

            /// <summary>Calls every listener, in the order they were added.</summary>
            public void Invoke()
            {
                foreach (Action call in listeners.ToArray())
                    call();
            }
        }
    }
}

namespace TMPro
{
    public enum TextAlignmentOptions { Left, Center }

    public class TextMeshProUGUI : UnityEngine.Behaviour
    {
        public string text = "";
        public TextAlignmentOptions alignment;
    }

    public class TMP_InputField : UnityEngine.Behaviour
    {
        public string text = "";
    }
}
