/*
 * Declares the add-in side contract: add-ins receive host text through SetText wrapped in a
 * read-only TextHolder, and return a WPF element from GetUI.
 */
using System.AddIn.Pipeline;

namespace CustomAddInView
{
    /// <summary>
    /// The AddInBase attribute marks this as the type that add-in discovery looks for.
    /// </summary>
    [AddInBase]
    public abstract class CustomAddIn
    {
        //This method is exposed to the host window.
        public abstract void SetText(TextHolder text);

        public abstract System.Windows.FrameworkElement GetUI();
    }

    public class TextHolder
    {
        /// <summary>
        /// Set only in the constructor and exposed without a setter, so the text cannot change
        /// afterwards.
        /// </summary>
        private string _text;
        public TextHolder(string s)
        {
            _text = s;
        }
        public string Text
        {
            get { return _text; }
        }
    }
}
