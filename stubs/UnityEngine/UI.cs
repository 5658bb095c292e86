// Stand-in for Unity's UI (UnityEngine.UI, UnityEngine.Events, UnityEngine.EventSystems) and
// for the UI Extensions' HorizontalScrollSnap: the called members, without drawing.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        private readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) => listeners.Add(call);
        public void RemoveAllListeners() => listeners.Clear();

        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToList())
                call();
        }
    }

    public class UnityEvent<T0>
    {
        private readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call) => listeners.Add(call);
        public void RemoveAllListeners() => listeners.Clear();

        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> call in listeners.ToList())
                call(arg0);
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
    }

    public interface IPointerDownHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Text : Behaviour
    {
        public string text = string.Empty;
        public Color color = new Color(1, 1, 1);
    }

    public class Image : Behaviour
    {
        public Color color = new Color(1, 1, 1);
        public Sprite sprite;
    }

    public class Button : Behaviour
    {
        public class ButtonClickedEvent : UnityEvent
        {
        }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class Dropdown : Behaviour
    {
        public class DropdownEvent : UnityEvent<int>
        {
        }

        public class OptionData
        {
            public string text;
        }

        private int _value;

        public List<OptionData> options = new List<OptionData>();
        public DropdownEvent onValueChanged = new DropdownEvent();

        /// <summary>A new value, held within the options, fires onValueChanged.</summary>
        public int value
        {
            get { return _value; }
            set
            {
                value = System.Math.Clamp(value, 0, System.Math.Max(0, options.Count - 1));
                if (value == _value)
                    return;
                _value = value;
                onValueChanged.Invoke(value);
            }
        }
    }
}

namespace UnityEngine.UI.Extensions
{
    public class HorizontalScrollSnap : Behaviour
    {
        /// <summary>The page the snap shows.</summary>
        public int CurrentPage { get; private set; }

        /// <summary>
        /// Any index is accepted and no scrolling happens, unlike the UI Extensions control, which
        /// ignores an index outside its pages and moves the content over time.
        /// </summary>
        public void GoToScreen(int screenIndex) => CurrentPage = screenIndex;
    }
}
