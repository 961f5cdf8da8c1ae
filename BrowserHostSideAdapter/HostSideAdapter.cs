/*
 * Wraps an add-in contract as the host's BrowserAddIn view, forwarding text, navigation and UI
 * requests to the add-in.
 */
using System.AddIn.Contract;
using System.AddIn.Pipeline;
using AppContracts;
using BrowserHostView;

namespace BrowserHostSideAdapter
{
    [HostAdapter]
    public partial class IsolatedElementContractToViewHostAdapter : BrowserAddIn
    {
        public IsolatedElementContractToViewHostAdapter(IBrowserAddInContract contract)
        {
            _contract = contract;
            // Holding a ContractHandle keeps a lifetime token on the contract, so the add-in stays
            // loaded while this adapter is in use.
            _tokenHandle = new ContractHandle(contract);
        }
        public override string Text
        {
            set
            {
                _contract.SetText(value);
            }
        }
        public override System.Windows.FrameworkElement GetUI()
        {
            // Converts the add-in's UI contract into a WPF element the host can place in its own
            // visual tree.
            return FrameworkElementAdapters.ContractToViewAdapter(_contract.GetUI());
        }
        public override void Navigate(string url, string cookie)
        {
            _contract.Navigate(url, cookie);
        }
    }
}
