// Stand-in for Unity's UI (UnityEngine.UI and UnityEngine.EventSystems): the fields that the scripts
// set and read. Nothing is drawn; Host.Click plays a click on a Button.
using System;

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
        /// <summary>This game's Text carries this flag; it is only set and cleared around a change.</summary>
        public bool isProcess;
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Button : Behaviour
    {
        /// <summary>The handler that the scene wires to the button.</summary>
        public Action onClick;
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem
    {
        public static readonly EventSystem current = new EventSystem();
        internal bool _overUI;

        public bool IsPointerOverGameObject()
        {
            return _overUI;
        }
    }
}
