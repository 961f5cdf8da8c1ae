/*
 * Code-behind for a WPF control that keeps the add-in object given to its constructor and loads
 * pages into the embedded browser wbSample, when button2 is clicked or another caller invokes
 * Navigate.
 */
using System.AddIn.Pipeline;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms.Integration;
using AxSHDocVw;

namespace MyAddIn
{
    // User control that hosts an embedded web browser for the add-in.
    public partial class UserControl1 : UserControl
    {
        private BrowserAddInCode m_addIn;

        public  UserControl1(BrowserAddInCode browserAddIn)
        {
            // Builds the XAML-defined elements, so wbSample exists before any Navigate call.
            this.InitializeComponent();
            m_addIn = browserAddIn;
        }

        private void OnClick(object source, RoutedEventArgs e)
        {
        }

        private void button2_Click(object sender, RoutedEventArgs e)
        {
            // Passes an empty cookie string.
            this.Navigate("http://www.google.com", "");
        }

        public void Navigate(string url, string cookie)
        {
            wbSample.Navigate(url);
        }

        private void wbSample_BeforeNavigate2(object sender, DWebBrowserEvents2_BeforeNavigate2Event e)
        {

        }
    }
}
