// Stand-in for TextMesh Pro's input field (TMPro), written for this project's callers.
using System;
using UnityEngine.Events;
using UnityEngine.UI;

namespace TMPro
{
    /// <summary>
    /// A text field the player types into. There is no keyboard: the typed text is whatever was
    /// set into <see cref="text"/>, and onSubmit runs when the field is submitted.
    /// </summary>
    public class TMP_InputField : Selectable
    {
        [Serializable]
        public class SubmitEvent : UnityEvent<string>
        {
        }

        private string m_Text = string.Empty;

        public string text
        {
            get { return m_Text; }
            set { m_Text = value ?? string.Empty; }
        }

        public SubmitEvent onSubmit { get; set; } = new SubmitEvent();

        /// <summary>True while the field has the keyboard focus.</summary>
        public bool isFocused { get; private set; }

        public void ActivateInputField()
        {
            if (interactable)
            {
                isFocused = true;
            }
        }

        public void DeactivateInputField()
        {
            isFocused = false;
        }
    }
}
