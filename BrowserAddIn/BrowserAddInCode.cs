using System;
using System.AddIn;
using System.Diagnostics;
using System.Reflection;
using System.Windows;
using BrowserAddInView;

namespace MyAddIn
{
    /// <summary>
    /// Registers this class with System.AddIn discovery under the name BrowserAddIn.
    /// </summary>
    [AddIn("BrowserAddIn")]
    public class BrowserAddInCode : BrowserAddIn
    {
        /// <summary>
        /// Created on the first GetUI call and reused afterwards, so every GetUI returns the same
        /// control. Navigate uses it, so GetUI must run before Navigate.
        /// </summary>
        BrowserControl bc;

        public override event EventHandler<NavigateEventArgs> Navigating;

        //<summary>
        //Var: Navigating - custom event
        //Func: <SUMMARY>
        //Private variable used to store browser control User interface
        //<SUMMARY>
        //InOut: NA
        //Global: Browser control instance
        //Call By: host
        //Calls: NA
        //<summary>
        public override System.Windows.FrameworkElement GetUI()
        {
            Debug.WriteLine("Enter:" + GetType().ToString() + MethodInfo.GetCurrentMethod().Name);
            if (bc == null) { bc = new BrowserControl(this); }
            Debug.WriteLine("Exit:" + GetType().ToString() + MethodInfo.GetCurrentMethod().Name);
            return bc;
        }
        //<SUMMARY>
        //Func: <SUMMARY>
        //Returns the instance of browser control host
        //<SUMMARY>
        //InOut: NA
        //Global: NA
        //Call By: NA
        //Calls: NA
        //<summary>

        public override void Navigate(string url, string cookie)
        {
            Debug.WriteLine("Enter:" + GetType().ToString() + MethodInfo.GetCurrentMethod().Name);
            bc.Navigate(url, cookie);
            Debug.WriteLine("Exit:" + GetType().ToString() + MethodInfo.GetCurrentMethod().Name);
        }
        //<SUMMARY>
        //Func: <SUMMARY>
        //Navigate the web browser control to the specified url
        //<SUMMARY>
        //InOut: NA
        //Global: NA
        //Call By: NA
        //Calls: NA
        //<summary>

        public bool navigatingEventCall(string s)
        {
            Debug.WriteLine("Enter:" + GetType().ToString() + MethodInfo.GetCurrentMethod().Name);
            Debug.WriteLine("FileName:BrowserAddInCode.cs; function:navigatingEventCall; Before calling Host Navigate event");
            MyNavigateEventArgs me = new MyNavigateEventArgs(s);
            // Raised with no null check, so the host must subscribe to Navigating before any page
            // other than about:blank loads. This includes the start page requested on Loaded.
            // Handlers set Cancel on this shared args object.
            Navigating(this, me);
            Debug.WriteLine("FileName:BrowserAddInCode.cs; function:navigatingEventCall; After calling Host Navigate event");

            //if event has been cancelled, return true
            if (me.Cancel)
            {
                Debug.WriteLine("FileName:BrowserAddInCode.cs; function:navigatingEventCall; Cancel:" + me.Cancel);
                Debug.WriteLine("Exit:" + GetType().ToString() + MethodInfo.GetCurrentMethod().Name);
                return true;
            }
            //if event has not been cancelled, return false
            else
            {
                Debug.WriteLine("FileName:BrowserAddInCode.cs; function:navigatingEventCall; Cancel:" + me.Cancel);
                Debug.WriteLine("Exit:" + GetType().ToString() + MethodInfo.GetCurrentMethod().Name);
                return false;
            }
        }
        //<SUMMARY>
        //Func: <SUMMARY>
        //Function to handle the event of browser controll while navigating. Cancel the event if specified in the host
        //<SUMMARY>
        //InOut: event arguments
        //Global: NA
        //Call By:NA
        //Calls: Host
        //<summary>
    }
}
