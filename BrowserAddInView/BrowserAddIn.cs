/*
 * View for a System.AddIn browser add-in: hosts get its UI, tell it to navigate and receive
 * cancellable navigation events; also a read-only string wrapper.
 */
namespace BrowserAddInView
{
    using System;
    using System.Windows;   // Framework level types
    using System.AddIn.Pipeline;
	using System.ComponentModel;
	using System.AddIn.Contract;
    using System.Diagnostics;
    using System.Reflection;

    [AddInBase]
    public abstract class BrowserAddIn
    {
        public abstract FrameworkElement GetUI();
        public abstract void Navigate(string url, string cookie);
        /// <summary>
        /// Handlers can set Cancel on the args, inherited from CancelEventArgs, to refuse the
        /// navigation.
        /// </summary>
        public abstract event EventHandler<NavigateEventArgs> Navigating;
    }
    public abstract class NavigateEventArgs : CancelEventArgs
    {
        public abstract string url { get; }
    }

    public class TextHolder
    {
        /// <summary>
        /// Set once in the constructor; no setter exists.
        /// </summary>
        string _text;

        public TextHolder(string s)
        {
            // Debug.WriteLine is compiled only into DEBUG builds, so these traces vanish in
            // release.
            Debug.WriteLine("Enter:" + this.GetType().ToString() + MethodBase.GetCurrentMethod().Name);

            _text = s;

            Debug.WriteLine("Exit:" + this.GetType().ToString() + MethodBase.GetCurrentMethod().Name);
        }

        public string Text
        {
            get
            {
                Debug.WriteLine("Enter:" + this.GetType().ToString() + MethodBase.GetCurrentMethod().Name);

                return _text;
            }
        }

    }
}
