// Stand-in for Unity's UI: texts, images and buttons whose onClick the host calls when one is tapped.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Text : TextComponent { }

    public class Image : SpriteComponent { }

    public class Button : Behaviour
    {
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
        /// <summary>
        /// Unity's Button.image gives the target graphic as an Image; this stub reads this object's
        /// own Image.
        /// </summary>
        public Image image { get { return GetComponent<Image>(); } }

        public class ButtonClickedEvent
        {
            readonly List<Action> calls = new List<Action>();
            public void AddListener(Action call) { calls.Add(call); }
            public void Invoke() { calls.ForEach(call => Engine.Run(call)); }
        }
    }
}
