/*
 * Exposes an AddInRoot view to the add-in pipeline by adapting it through PluginService and
 * forwarding handle requests to the adapted contract.
 */
using System;
using System.AddIn.Pipeline;
using Plugin.Framework.Contracts;
using Plugin.Framework.PresentationAddInView;

namespace Plugin.Framework.PresentationAddInSideAdapter
{
    [AddInAdapter]
    public partial class AddInRootViewToContractAddInAdapter : ContractBase, System.AddIn.Contract.IContract
    {
        public AddInRootViewToContractAddInAdapter(AddInRoot view)
        {
            _view = view;
            // The cast throws InvalidCastException unless the view is a UIElement.
            _contract = PluginService.ViewToContractAdapter((System.Windows.UIElement)_view);
        }

        public IntPtr GetHandle()
        {
            // Delegates to the contract built in the constructor.
            return _contract.GetHandle();
        }
    }
}
