/*
 * Contract for a browser add-in: it exposes its UI as a native handle, navigates to a url with a
 * cookie, and lets the host attach navigation handlers.
 */
using System.AddIn.Contract;
using System.AddIn.Pipeline;

namespace AppContracts
{
    [AddInContract]
    public interface IBrowserAddInContract : IContract
    {
        INativeHandleContract GetUI();
        void Navigate(string url, string cookie);
        /// <summary>
        /// Add and Remove take the same handler instance, which serves as the key for detaching it.
        /// </summary>
        void BeforeNavigateEventAdd(INavigateEventHandler handler);
        void BeforeNavigateEventRemove(INavigateEventHandler handler);
    }

    public interface INavigateEventHandler : IContract
    {
        bool Handler(INavigateEventArgs args);
    }

    public interface INavigateEventArgs : IContract
    {
        string url { get; }
    }
}
