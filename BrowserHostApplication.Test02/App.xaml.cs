/*
 * Starts a WPF application through its own Main, which opens Window1.xaml and writes Main's entry
 * and exit to the debug output.
 */
using System;
using System.Windows;
using System.Diagnostics;
using System.Reflection;

namespace WindowsApplication3
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
    }

    public class App1 : Application
    {
        [STAThread]
        [LoaderOptimization(LoaderOptimization.MultiDomainHost)]
        public static void Main()
        {
            Debug.WriteLine("Enter:" + MethodInfo.GetCurrentMethod().Name);
            App1 app = new App1();
            app.StartupUri = new Uri("Window1.xaml", UriKind.Relative);
            // Run blocks until the application shuts down, so the exit line is logged only
            // afterwards.
            app.Run();
            Debug.WriteLine("Exit:" + MethodInfo.GetCurrentMethod().Name);
        }
    }
}
