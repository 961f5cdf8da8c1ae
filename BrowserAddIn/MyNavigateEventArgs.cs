using System.AddIn;
using System.Diagnostics;
using System.Reflection;
using System.Windows;
using BrowserAddInView;

namespace MyAddIn
{
    /// <summary>
    /// Concrete arguments for Navigating. The view declares url as overridable, and this class
    /// supplies its value from the constructor.
    /// </summary>
    class MyNavigateEventArgs : NavigateEventArgs
    {

        private string _url;
        
        //stores the URL passed in
        public MyNavigateEventArgs(string url)
        {
            Debug.WriteLine("Enter:" + GetType().ToString() + MethodInfo.GetCurrentMethod().Name);
            _url = url;
            Debug.WriteLine("Exit:" + GetType().ToString() + MethodInfo.GetCurrentMethod().Name);
        }
        //<SUMMARY>
        //Func: <SUMMARY>
        //Constructor for the MyNavigateEventArgs class
        //<SUMMARY>
        //InOut: url
        //Global: NA
        //Call By: BrowserAddInCode
        //Calls: NA
        //<summary>

        public override string url
        {
            // Read-only: the URL is fixed when the args are built from the BeforeNavigate2 target.
            get {
                Debug.WriteLine("Enter:" + GetType().ToString() + MethodInfo.GetCurrentMethod().Name);
                return _url; }
        }
        //<SUMMARY>
        //Func: <SUMMARY>
        //Getter for the URL attribute in event arhuments
        //<SUMMARY>
        //InOut: NA
        //Global: NA
        //Call By: Host, Addin
        //Calls: NA
        //<summary>
    }
}
