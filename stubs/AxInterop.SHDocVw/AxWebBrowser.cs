// Stand-in for AxInterop.SHDocVw, the wrapper that aximp makes of Internet Explorer's ActiveX control, which
// can't be had here. Only what the browser add-in uses; it hands on to System.Windows.Forms.WebBrowser, which
// wraps the same control, and raises BeforeNavigate2 from its navigating step.
using System.Windows.Forms;

namespace AxSHDocVw
{
    public delegate void DWebBrowserEvents2_BeforeNavigate2EventHandler(object sender, DWebBrowserEvents2_BeforeNavigate2Event e);

    /// <summary>
    /// The real class also carries pDisp, flags, targetFrameName, postData and headers.
    /// </summary>
    public class DWebBrowserEvents2_BeforeNavigate2Event
    {
        public object uRL;
        public bool cancel;

        public DWebBrowserEvents2_BeforeNavigate2Event(object uRL, bool cancel)
        {
            this.uRL = uRL;
            this.cancel = cancel;
        }
    }

    public class AxWebBrowser : WebBrowser
    {
        public event DWebBrowserEvents2_BeforeNavigate2EventHandler BeforeNavigate2;

        protected override void OnNavigating(WebBrowserNavigatingEventArgs e)
        {
            base.OnNavigating(e);
            if (BeforeNavigate2 != null)
            {
                DWebBrowserEvents2_BeforeNavigate2Event args = new DWebBrowserEvents2_BeforeNavigate2Event(e.Url, e.Cancel);
                BeforeNavigate2(this, args);
                e.Cancel = args.cancel;
            }
        }
    }
}
