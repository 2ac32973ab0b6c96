// Stand-in for Unity's UI (not Unity's code): state only, nothing is drawn.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        public enum Type { Simple, Filled }
        public Type type;
        public Sprite sprite;
        /// <summary>
        /// Not clamped to 0 to 1, unlike Unity's fillAmount.
        /// </summary>
        public float fillAmount = 1;
    }

    public class InputField : Behaviour
    {
        public string text = "";
    }

    public class Scrollbar : Behaviour
    {
        float _value;
        public float value { get { return _value; } set { _value = Mathf.Clamp01(value); } }
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
    }
}
