/*
 * Presents an add-in's browser view as the IBrowserAddInContract that crosses the isolation
 * boundary. Calls from the host pass straight to the view, and the UI is converted to a
 * native-handle contract. Each host navigation handler is wrapped as a view-side event delegate
 * and stored so Remove can find that delegate again. When the view raises Navigating, the wrapper
 * sends the host a contract view of the args, and a true reply cancels the navigation.
 */
using System;
using System.Collections.Generic;
using System.AddIn.Contract;
using System.AddIn.Pipeline;
using AppContracts;
using BrowserAddInView;

namespace BrowserAddInSideAdapter
{
    [AddInAdapter]
    public class BrowserViewToContractAddInAdapter : ContractBase, IBrowserAddInContract
    {
        private BrowserAddIn _view;
        /// <summary>
        /// Maps each host handler to the delegate attached to _view.Navigating, because
        /// unsubscribing needs that same delegate instance.
        /// </summary>
        private Dictionary<INavigateEventHandler, EventHandler<NavigateEventArgs>> Navigate_handlers;

        public BrowserViewToContractAddInAdapter(BrowserAddIn view)
        {
            _view = view;
            Navigate_handlers = new Dictionary<INavigateEventHandler, EventHandler<NavigateEventArgs>>();
        }

        public INativeHandleContract GetUI()
        {
            return FrameworkElementAdapters.ViewToContractAdapter(_view.GetUI());
        }

        public void Navigate(string url, string cookie)
        {
            _view.Navigate(url, cookie);
        }

        public void BeforeNavigateEventAdd(INavigateEventHandler handler)
        {
            EventHandler<NavigateEventArgs> fill = new INavigateEventHandlerContractToViewAddInAdapter(handler).Handler;
            _view.Navigating += fill;
            // Adding the same handler twice leaves both delegates attached, but the indexer keeps
            // only the second, so one Remove detaches only that one.
            Navigate_handlers[handler] = fill;
        }

        public void BeforeNavigateEventRemove(INavigateEventHandler handler)
        {
            EventHandler<NavigateEventArgs> match;
            // Removing a handler that was never added, or was already removed, does nothing.
            if (Navigate_handlers.TryGetValue(handler, out match))
            {
                Navigate_handlers.Remove(handler);
                _view.Navigating -= match;
            }
        }
    }

    public class INavigateEventHandlerContractToViewAddInAdapter
    {
        private INavigateEventHandler _contract;
        private ContractHandle _handle;

        public INavigateEventHandlerContractToViewAddInAdapter(INavigateEventHandler contract)
        {
            _contract = contract;
            // The ContractHandle holds a lifetime token on the host's contract, so it stays usable
            // while this wrapper remains subscribed.
            _handle = new ContractHandle(contract);
        }

        public void Handler(object sender, NavigateEventArgs args)
        {
            // A true reply sets Cancel, while false leaves it unchanged, so a cancel from an
            // earlier subscriber still holds.
            if (_contract.Handler(new NavigateEventArgsViewToContractAddInAdapter(args)))
            {
                args.Cancel = true;
            }
        }
    }

    public class NavigateEventArgsViewToContractAddInAdapter : ContractBase, INavigateEventArgs
    {
        private NavigateEventArgs _view;

        public NavigateEventArgsViewToContractAddInAdapter(NavigateEventArgs view)
        {
            _view = view;
        }

        public string url
        {
            get { return _view.url; }
        }
    }
}
