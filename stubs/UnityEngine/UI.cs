// Plain stand-in for Unity's UI, its pointer events and TextMeshPro: the values that the scripts read and set.
namespace UnityEngine.UI {

    public class Slider : Behaviour {
        public float value;
    }

    public class Button : Behaviour {
        public bool interactable = true;
    }

    public class Toggle : Behaviour {
        public bool isOn;
    }
}

namespace UnityEngine.EventSystems {

    public class PointerEventData {
        public Vector2 position;                                    // Where the pointer is
    }

    public interface IDragHandler {
        void OnDrag(PointerEventData eventData);
    }

    public interface IPointerUpHandler {
        void OnPointerUp(PointerEventData eventData);
    }

    public interface IPointerDownHandler {
        void OnPointerDown(PointerEventData eventData);
    }
}

namespace TMPro {

    public class TextMeshProUGUI : UnityEngine.Behaviour {
        public const float LINE_HEIGHT = 20f;

        public string text = "";
        public float preferredHeight => text.Split('\n').Length * LINE_HEIGHT;
    }
}
