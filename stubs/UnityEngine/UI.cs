// Stand-in for Unity's UI (UnityEngine.UI: Text, InputField, Image) and its events (UnityEngine.Events).
// Nothing is drawn: Text measures its text with a fixed size per character and per line.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Events
{
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call) { listeners.Add(call); }
        public void Invoke(T0 arg0) { foreach (UnityAction<T0> call in listeners.ToList()) { call(arg0); } }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Text : Behaviour
    {
        public const float CharWidth = 25, LineHeight = 50;

        public string text;
        public Color color = Color.black;

        public float preferredWidth { get { return text.Split('\n').Max(l => l.TrimEnd('\r').Length) * CharWidth; } }
        public float preferredHeight { get { return text.Split('\n').Length * LineHeight; } }
    }

    public class InputField : Behaviour
    {
        public string text;
        public UnityEvent<string> onValueChanged = new UnityEvent<string>();
        public UnityEvent<string> onEndEdit = new UnityEvent<string>();
    }

    public class Image : Behaviour { }
}
