/*
 * Turns a UI component contract into a host-side element by keeping the contract, holding a
 * lifetime token on it, and storing the element built from it.
 */
using System.AddIn.Pipeline;
using System.Windows;
using System.Windows.Automation;
using Plugin.Framework.Contracts;

namespace Plugin.Framework.PresentationHostSideAdapter
{
    public partial class IsolatedElementContractToViewHostAdapter : UIElement
    {
        UIElement _element;

        public IsolatedElementContractToViewHostAdapter(IUIComponentContract contract)
        {
            _contract = contract;
            // The token is taken before the contract is converted, so the contract stays alive
            // while this adapter holds the handle.
            _tokenHandle = new LifetimeTokenHandle(contract);            
            _element = PluginService.ContractToViewAdapter(_contract);
        }
    }
}
