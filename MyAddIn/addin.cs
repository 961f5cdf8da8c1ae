/*
 * Calculator add-in that builds one UserControl1 at construction and hands it to the host as its
 * user interface.
 */
using System;
using System.AddIn;
using System.Windows.Controls;
using CalculatorContractsBase;

namespace MyAddIn
{
    [AddIn("My AddIn")]
    public class MyAddIn : Calculator2
    {
        private UserControl1 c;

        public MyAddIn()
        {
            c = new UserControl1();
        }
        public override void HandleString(string s)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public override System.Windows.UIElement GetUI()
        {
            // Every call returns the same control instance rather than a new one.
            return c;
        }
    }
}
