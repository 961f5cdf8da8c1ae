/*
 * Declares an empty WPF UIElement subclass with only a public parameterless constructor.
 */
using System.Windows;

namespace Plugin.Framework.PresentationAddInView
{
    public class AddInRoot : UIElement
    {
        public AddInRoot()
        {
        }
    }
}
