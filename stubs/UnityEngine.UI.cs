// Stand-in for the engine's UI (UnityEngine.UI): texts, buttons, toggles with groups, and layout
// groups. A Button or Toggle holds the behaviour and method its click calls, as the editor stores them.
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text = "";
    }

    public class Selectable : MonoBehaviour
    {
        public bool interactable = true;
        public MonoBehaviour target;
        public string method;

        public virtual void Click()
        {
            if (target != null)
                Engine.Call(target, method, gameObject);
        }
    }

    public class Button : Selectable { }

    public class Toggle : Selectable
    {
        public bool isOn;
        ToggleGroup toggleGroup;

        public ToggleGroup group
        {
            get { return toggleGroup; }
            set { toggleGroup = value; value.toggles.Add(this); }
        }

        // In a group a click turns this one on and the others off; alone it flips.
        public override void Click()
        {
            if (toggleGroup == null)
                isOn = !isOn;
            else
                foreach (Toggle t in toggleGroup.toggles)
                    t.isOn = t == this;
            base.Click();
        }
    }

    public class ToggleGroup : MonoBehaviour
    {
        internal readonly List<Toggle> toggles = new List<Toggle>();
    }

    public class VerticalLayoutGroup : MonoBehaviour { }
}
