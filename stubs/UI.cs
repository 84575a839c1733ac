// Stand-in for the Unity engine's UI modules: UnityEngine.UI (Text, Slider, Image, Button),
// UnityEngine.Events (UnityAction, UnityEvent) and UnityEngine.EventSystems (pointer clicks).
// Nothing is drawn; the host reads the values and invokes the clicks.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) => listeners.Add(call);
        public void Invoke() { foreach (var call in listeners.ToArray()) call(); }
    }
}

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text = "";
    }

    public class Slider : MonoBehaviour
    {
        public float value = 1;
    }

    public class Image : MonoBehaviour
    {
    }

    public class Button : MonoBehaviour
    {
        public Events.UnityEvent onClick { get; private set; } = new Events.UnityEvent();

        internal override Component CopyFor(GameObject owner)
        {
            var copy = (Button)base.CopyFor(owner);
            copy.onClick = new Events.UnityEvent();
            return copy;
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
    }

    public interface IPointerClickHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }
}
