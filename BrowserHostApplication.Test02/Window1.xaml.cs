/*
 * Hosts a browser add-in in a separate process and records the URLs it navigates to. LoadAddIn
 * discovers add-ins under the application's base directory, activates the first one found and
 * places its UI in the dp panel. Each navigation the add-in reports is marshalled onto the UI
 * thread and added to lvURLCollection. The buttons send a typed or selected URL back to the
 * add-in. UnloadAddIn removes the UI and stops the process. The two methods share addInInstance,
 * ap and addInIndex, and a null addInInstance means nothing is loaded.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.AddIn;
using System.AddIn.Hosting;
using System.Diagnostics;

namespace BrowserHostApplication
{
    /// <summary>
    /// Interaction logic for Window1.xaml
    /// </summary>
    public partial class Window1 : Window
    {
        /// <summary>
        /// Replaced by a new list on each successful load and holds the single activated add-in.
        /// </summary>
        internal List<BrowserHostView.BrowserAddIn> addins;
        /// <summary>
        /// External process that hosts the add-in; started in LoadAddIn and shut down in
        /// UnloadAddIn.
        /// </summary>
        AddInProcess ap;
        /// <summary>
        /// Position of the add-in UI in dp.Children, kept so UnloadAddIn can remove that same
        /// child.
        /// </summary>
        int addInIndex;
        BrowserHostView.BrowserAddIn addInInstance;
        private delegate void DisplayListView(string url);
        /// <summary>
        /// Created once in the constructor and passed to the dispatcher so that populateListView
        /// runs on the UI thread.
        /// </summary>
        DisplayListView dlv;


        /// <summary>
        /// Runs on the dispatcher thread through dlv; failures are only logged, so a URL that
        /// cannot be added is silently lost.
        /// </summary>
        public void populateListView(string url)
        {
            Debug.WriteLine("Enter:" + this.GetType().ToString() + System.Reflection.MethodInfo.GetCurrentMethod().Name);
            try
            {
                Debug.WriteLine("FileName:Window1.xaml.cs; function:usercontrol_BeforeNavigate; inside delegate call");
                lvURLCollection.Items.Add(new UrlInfo() { Url = url });
                Debug.WriteLine("FileName:Window1.xaml.cs; function:usercontrol_BeforeNavigate; inside delegate call after add item");
            }
            catch (Exception ex)
            {
                Debug.WriteLine("FileName:Window1.xaml.cs; function:usercontrol_BeforeNavigate; Delegate Exception:" + ex.ToString());
            }
            Debug.WriteLine("Exit:" + this.GetType().ToString() + System.Reflection.MethodInfo.GetCurrentMethod().Name);
        }



        public Window1()
        {
            Debug.WriteLine("Enter:" + this.GetType().ToString() + System.Reflection.MethodInfo.GetCurrentMethod().Name);
            InitializeComponent();
            dlv = new DisplayListView(populateListView);
            Debug.WriteLine("Exit:" + this.GetType().ToString() + System.Reflection.MethodInfo.GetCurrentMethod().Name);
        }



        private void OnClick(Object source, RoutedEventArgs e)
        {
            Debug.WriteLine("Enter:" + this.GetType().ToString() + System.Reflection.MethodInfo.GetCurrentMethod().Name);
            LoadAddIn();
            Debug.WriteLine("Exit:" + this.GetType().ToString() + System.Reflection.MethodInfo.GetCurrentMethod().Name);
        }



        /// <summary>
        /// Both Loaded and the click handler call LoadAddIn, which returns early if an add-in is
        /// already active, so repeated calls do no further work.
        /// </summary>
        private void OnLoaded(Object source, RoutedEventArgs e)
        {
            Debug.WriteLine("Enter:" + this.GetType().ToString() + System.Reflection.MethodInfo.GetCurrentMethod().Name);
            LoadAddIn();
            Debug.WriteLine("Exit:" + this.GetType().ToString() + System.Reflection.MethodInfo.GetCurrentMethod().Name);
        }



        private void LoadAddIn()
        {
            Debug.WriteLine("Enter:" + this.GetType().ToString() + System.Reflection.MethodInfo.GetCurrentMethod().Name);
            // A non-null instance means an add-in is already loaded, so loading twice is skipped.
            if (addInInstance != null)
            {
                return;
            }

            // Add-Ins are not located relative to the Host-View, but probably in the Host-Application folder.
            string path = AppDomain.CurrentDomain.BaseDirectory;

            // After an Add-In library was compiled it was possibly not initially located in the Host-Application install directory path.
            // Because all Host-Adapters, Contracts, and Add-Ins are deployed to an installation directory path this AddInStore.Rebuild has to performed.
            AddInStore.Rebuild(path);
            IList<AddInToken> tokens = AddInStore.FindAddIns(typeof(BrowserHostView.BrowserAddIn), path, new string[0]);
            // With no matching add-in, the user is told and no process is started.
            if (tokens.Count == 0)
            {
                MessageBox.Show("No browser add-in found in " + path);
                return;
            }
            addins = new List<BrowserHostView.BrowserAddIn>();

            // The AddInprocess is not essential.
            // Only if you would like to activate the Add-In in a separate Process you should use it.
            ap = new AddInProcess();
            ap.Start();

            AddInStore.FindAddIns(typeof(BrowserHostView.BrowserAddIn), PipelineStoreLocation.ApplicationBase);
            // Only the first token is activated, inside the external process and with full trust.
            addInInstance = tokens[0].Activate<BrowserHostView.BrowserAddIn>(ap, AddInSecurityLevel.FullTrust);
            addins.Add(addInInstance);
            // Children.Add returns the new child's index, which is kept for removal later.
            addInIndex = dp.Children.Add(addInInstance.GetUI());

            // Subscribing after the UI is added means every navigation from now on reaches
            // usercontrol_BeforeNavigate.
            addInInstance.Navigating += new EventHandler<BrowserHostView.NavigateEventArgs>(usercontrol_BeforeNavigate);
            Debug.WriteLine("Exit:" + this.GetType().ToString() + System.Reflection.MethodInfo.GetCurrentMethod().Name);
        }



        private void UnloadAddIn()
        {
            Debug.WriteLine("Enter:" + this.GetType().ToString() + System.Reflection.MethodInfo.GetCurrentMethod().Name);
            if (addInInstance == null)
            {
                return;
            }
            // Removal works even with a new delegate object, because delegates compare equal when
            // they have the same target and method.
            addInInstance.Navigating -= new EventHandler<BrowserHostView.NavigateEventArgs>(usercontrol_BeforeNavigate);
            // This relies on dp's children not having shifted since the load; otherwise another
            // element would be removed.
            dp.Children.RemoveAt(addInIndex);
            // Clearing the instance lets a later LoadAddIn run again and makes the navigate
            // buttons do nothing.
            addInInstance = null;
            // It is important to shut down the AddInProcess. Otherwise there will be running processes in the background.
            ap.Shutdown();
            Debug.WriteLine("Exit:" + this.GetType().ToString() + System.Reflection.MethodInfo.GetCurrentMethod().Name);
        }



        private void UnloadBrowserBtn_Click(object sender, RoutedEventArgs e)
        {
            Debug.WriteLine("Enter:" + this.GetType().ToString() + System.Reflection.MethodInfo.GetCurrentMethod().Name);
            UnloadAddIn();
            Debug.WriteLine("Exit:" + this.GetType().ToString() + System.Reflection.MethodInfo.GetCurrentMethod().Name);
        }



        private void btnNavigate_Click(object sender, RoutedEventArgs e)
        {
            Debug.WriteLine("Enter:" + this.GetType().ToString() + System.Reflection.MethodInfo.GetCurrentMethod().Name);
            // A URL is only sent when an item is selected and an add-in is loaded.
            if (lvURLCollection.SelectedItem != null && addInInstance != null)
            {
                // Items are added by populateListView as UrlInfo objects, so the cast yields the
                // recorded URL.
                addInInstance.Navigate((lvURLCollection.SelectedItem as UrlInfo).Url, "");
            }
            Debug.WriteLine("Exit:" + this.GetType().ToString() + System.Reflection.MethodInfo.GetCurrentMethod().Name);
        }



        /// <summary>
        /// Raised by the add-in, possibly off the UI thread, so the list view is not touched
        /// directly here.
        /// </summary>
        public void usercontrol_BeforeNavigate(object sender, BrowserHostView.NavigateEventArgs e)
        {
            Debug.WriteLine("Enter:" + this.GetType().ToString() + System.Reflection.MethodInfo.GetCurrentMethod().Name);
            try
            {
                Debug.WriteLine("FileName:Window1.xaml.cs; function:usercontrol_BeforeNavigate; url:" + e.url);
                // BeginInvoke queues the update without waiting, so this handler returns before
                // the item appears in the list.
                this.lvURLCollection.Dispatcher.BeginInvoke(dlv, e.url);
                Debug.WriteLine("FileName:Window1.xaml.cs; function:usercontrol_BeforeNavigate; after delegate call");
                // Leaving Cancel false lets the add-in continue with the navigation.
                e.Cancel = false;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
            Debug.WriteLine("Exit:" + this.GetType().ToString() + System.Reflection.MethodInfo.GetCurrentMethod().Name);
        }



        private void btnNavigate2_Click(object sender, RoutedEventArgs e)
        {
            Debug.WriteLine("Enter:" + this.GetType().ToString() + System.Reflection.MethodInfo.GetCurrentMethod().Name);
            if (addInInstance != null)
            {
                // Sends the text box contents as it is, with no check that it is a valid URL.
                addInInstance.Navigate(txtUrl.Text, "");
            }
            Debug.WriteLine("Exit:" + this.GetType().ToString() + System.Reflection.MethodInfo.GetCurrentMethod().Name);
        }
    }

    /// <summary>
    /// Holds one URL recorded from a navigation event, which btnNavigate_Click reads back from the
    /// list view.
    /// </summary>
    public class UrlInfo
    {
        public UrlInfo()
        {
        }
        private string _Url;
        public string Url
        {
            get { return _Url; }
            set { _Url = value; }
        }
    }

 
}
