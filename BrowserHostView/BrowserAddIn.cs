/*
 * Host-side abstract view of the browser add-in: WPF UI, navigation with a cookie, and a
 * Navigating event whose args can cancel.
 */
namespace BrowserHostView
{
    using System;
    using System.Windows;
    using System.ComponentModel;

    public abstract class BrowserAddIn
    {
        public abstract FrameworkElement GetUI();
        public abstract void Navigate(string url, string cookie);
        public abstract event EventHandler<NavigateEventArgs> Navigating;
    }
    public abstract class NavigateEventArgs : CancelEventArgs
    {
        public abstract string url { get; }
    }
}
