/*
 * Presents an add-in contract as the host's CustomAddIn view, passing text writes to the contract
 * and turning its UI contract into a WPF element.
 */
using System.AddIn.Pipeline;
using HostView;
using AppContracts;
using System.Windows;
using System.Windows.Controls;

namespace HostSideAdapter
{
    [HostAdapter]
    public partial class IsolatedElementContractToViewHostAdapter : CustomAddIn
    {
        public IsolatedElementContractToViewHostAdapter(ICustomAddInContract contract)
        {
            _contract = contract;
            // ContractHandle holds a lifetime token, keeping the contract alive while this adapter
            // holds it.
            _tokenHandle = new ContractHandle(contract);
        }

        public override string Text
        {
            set { _contract.SetText(value); }
        }

        public override FrameworkElement GetUI()
        {
            // Converts the contract-side UI into a FrameworkElement the host can display.
            return FrameworkElementAdapters.ContractToViewAdapter(_contract.GetUI());
        }
    }
}
