using System;
using System.Diagnostics;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using AxSHDocVw;

namespace MyAddIn
{
    public partial class BrowserControl : UserControl
    {

        /// <summary>
        /// Set once in the constructor and used to pass every BeforeNavigate2 on to the host.
        /// </summary>
        BrowserAddInCode m_addIn = null;

        //Pass the host browserAddIn instance while initializing the browser control
        public BrowserControl(BrowserAddInCode browserAddIn)
        {
            Debug.WriteLine("Enter:" + GetType().ToString() + MethodInfo.GetCurrentMethod().Name);
            InitializeComponent();
            m_addIn = browserAddIn;
            Debug.WriteLine("Exit:" + GetType().ToString() + MethodInfo.GetCurrentMethod().Name);
        }
        //<SUMMARY>
        //Func: <SUMMARY>
        //Constructor of the browser control
        //<SUMMARY>
        //InOut: host browser addin instance
        //Global: host browser addiin instance
        //Call By: BrowserAddInCode
        //Calls: NA
        //<summary>

        public void Navigate(string url, string cookie)
        {
            Debug.WriteLine("Enter:" + GetType().ToString() + MethodInfo.GetCurrentMethod().Name);
            wbSample.Navigate(url);
            Debug.WriteLine("Exit:" + GetType().ToString() + MethodInfo.GetCurrentMethod().Name);
        }
        //<SUMMARY>
        //Func: <SUMMARY>
        //Function to call navigate on WebBrowser
        //<SUMMARY>
        //InOut: <SUMMARY>
        //url,cookie
        //<SUMMARY>
        //Global: NA
        //Call By: UI, Host
        //Calls: Webbrowser
        //<summary>

        private void wbSample_BeforeNavigate2(object sender, AxSHDocVw.DWebBrowserEvents2_BeforeNavigate2Event e)
        {
            Debug.WriteLine("Enter:" + GetType().ToString() + MethodInfo.GetCurrentMethod().Name);

            // about:blank is not reported, so the host is never asked to approve or cancel it.
            if (e.uRL.ToString() != "about:blank")
            {
                // A true result cancels this navigation in the browser; false lets it go ahead.
                e.cancel = m_addIn.navigatingEventCall(e.uRL.ToString());
            }
            Debug.WriteLine("Exit:" + GetType().ToString() + MethodInfo.GetCurrentMethod().Name); 
        }
        //<SUMMARY>
        //Func: <SUMMARY>
        //Event called before webbrowser navigates
        //<SUMMARY>
        //InOut: Webbrowser application event
        //Global: host browser addiin instance
        //Call By: WebBrowser
        //Calls: Host
        //<summary>

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            Debug.WriteLine("Enter:" + GetType().ToString() + MethodInfo.GetCurrentMethod().Name);
            // Runs on every Loaded, and WPF raises Loaded again when the control is re-added to a
            // visual tree, so the start page reloads each time. The request passes through
            // BeforeNavigate2, so the host can cancel it.
            Navigate("http://www.google.com", "");
            Debug.WriteLine("Exit:" + GetType().ToString() + MethodInfo.GetCurrentMethod().Name);
        }
        //<SUMMARY>
        //Func: <SUMMARY>
        //Laoded event of browser control
        //<SUMMARY>
        //InOut: NA
        //Global: NA
        //Call By: UI
        //Calls: NA
        //<summary>
    }
}
