/*
 * Registers an add-in named MyAddIn whose interface is a single lazily created UserControl1;
 * SetText ignores its argument.
 */
using System.Windows;
using System.Windows.Controls;

namespace MyAddIn {
    [System.AddIn.AddIn("MyAddIn")]
    public class MyAddInCode : CustomAddInView.CustomAddIn {
        private UserControl1 _ui;
        
        public override FrameworkElement GetUI() {
            // The control is built once and reused across GetUI calls.
            if (_ui == null) {
                _ui = new UserControl1();
            }
            return _ui;
        }
        
        public override void SetText(CustomAddInView.TextHolder text) {
        }
    }
}
