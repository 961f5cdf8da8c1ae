/*
 * Host-side adapters for a System.AddIn pipeline that translate a browser add-in, its navigation
 * event arguments and its navigation handlers between the host view types and the contract
 * interfaces. The host talks to an add-in through IsolatedElementContractToViewHostAdapter, which
 * forwards Navigate and GetUI to the contract. When the host subscribes to Navigating, that
 * adapter registers one INavigateEventHandlerViewToContractHostAdapter with the contract, and the
 * handler later calls back into Fire_Navigate through reflection. BrowserViewToContractHostAdapter
 * works the other way round: it exposes a view as a contract and wraps each contract handler as a
 * view event handler. A contract handler's true result, or a host subscriber's Cancel, becomes the
 * cancel signal on the other side.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.AddIn.Pipeline;

using BrowserHostView;
using AppContracts;
using System.AddIn.Contract;

namespace BrowserHostSideAdapter
{
    //***********************************************************************

    public class BrowserViewToContractHostAdapter : ContractBase, IBrowserAddInContract
    {
        /// <summary>
        /// The host view object that every contract call on this adapter is forwarded to.
        /// </summary>
        private BrowserHostView.BrowserAddIn _view;

        /// <summary>
        /// Maps each contract handler to the delegate that was subscribed to _view.Navigating for
        /// it. BeforeNavigateEventRemove can then unsubscribe that exact delegate instance.
        /// </summary>
        private Dictionary<INavigateEventHandler, EventHandler<NavigateEventArgs>> Navigate_handlers;

        public BrowserViewToContractHostAdapter(BrowserAddIn view) 
        {
            System.Diagnostics.Debug.WriteLine("Enter:" + this.GetType().ToString() + System.Reflection.MethodBase.GetCurrentMethod().Name);

            _view = view;
             
            Navigate_handlers = new Dictionary<INavigateEventHandler, EventHandler<NavigateEventArgs>>();

            System.Diagnostics.Debug.WriteLine("Exit:" + this.GetType().ToString() + System.Reflection.MethodBase.GetCurrentMethod().Name);
        }


        public virtual void Navigate(string url, string cookie) 
        {
            System.Diagnostics.Debug.WriteLine("Enter:" + this.GetType().ToString() + System.Reflection.MethodBase.GetCurrentMethod().Name);

            // Passes the arguments through unchanged, with no conversion or validation.
            _view.Navigate(url, cookie); 

            System.Diagnostics.Debug.WriteLine("Exit:" + this.GetType().ToString() + System.Reflection.MethodBase.GetCurrentMethod().Name);
        }


        public virtual INativeHandleContract GetUI() 
        {   
            System.Diagnostics.Debug.WriteLine("Enter:" + this.GetType().ToString() + System.Reflection.MethodBase.GetCurrentMethod().Name);

            // FrameworkElementAdapters turns the view's FrameworkElement into an
            // INativeHandleContract so the UI can be passed through the contract. Only entry is
            // logged, because the method returns directly.
            return FrameworkElementAdapters.ViewToContractAdapter(_view.GetUI());
        }
        

        public virtual void BeforeNavigateEventAdd(INavigateEventHandler handler) 
        {
            System.Diagnostics.Debug.WriteLine("Enter:" + this.GetType().ToString() + System.Reflection.MethodBase.GetCurrentMethod().Name);
            

            // A new wrapper and a new delegate are built on each call. The wrapper's Handler
            // method matches EventHandler<NavigateEventArgs>, and the wrapper holds a
            // ContractHandle on the handler while it is alive.
            EventHandler<NavigateEventArgs> fill = new INavigateEventHandlerContractToViewHostAdapter(handler).Handler;
            _view.Navigating += fill;
            // This map is the only reference to the freshly created delegate, so without it the
            // delegate could never be unsubscribed from _view.Navigating.
            Navigate_handlers[handler] = fill;

            System.Diagnostics.Debug.WriteLine("Exit:" + this.GetType().ToString() + System.Reflection.MethodBase.GetCurrentMethod().Name);
        }


        public virtual void BeforeNavigateEventRemove(INavigateEventHandler handler) 
        {
            System.Diagnostics.Debug.WriteLine("Enter:" + this.GetType().ToString() + System.Reflection.MethodBase.GetCurrentMethod().Name);

            EventHandler<NavigateEventArgs> match = null;

            // A handler that was never added, or was already removed, is ignored and causes no
            // exception.
            if (Navigate_handlers.TryGetValue(handler, out match)) 
            {
                Navigate_handlers.Remove(handler);
                _view.Navigating -= match;
            }

            System.Diagnostics.Debug.WriteLine("Exit:" + this.GetType().ToString() + System.Reflection.MethodBase.GetCurrentMethod().Name);
        }


        //**** Additions ****
        internal BrowserHostView.BrowserAddIn GetSourceView() 
        {
            System.Diagnostics.Debug.WriteLine("Enter:" + this.GetType().ToString() + System.Reflection.MethodBase.GetCurrentMethod().Name);

            // Returns the wrapped view object itself, not a copy or a new adapter.
            return _view; 
        }
    }

    //***********************************************************************

    public class INavigateEventHandlerContractToViewHostAdapter
    {
        private INavigateEventHandler _contract;
        /// <summary>
        /// The ContractHandle takes a lifetime token on the contract handler, keeping it usable
        /// while this adapter exists.
        /// </summary>
        private ContractHandle _handle;

        public INavigateEventHandlerContractToViewHostAdapter(INavigateEventHandler contract) 
        {
            System.Diagnostics.Debug.WriteLine("Enter:" + this.GetType().ToString() + System.Reflection.MethodBase.GetCurrentMethod().Name);

            _contract = contract;
            _handle = new ContractHandle(contract);

            System.Diagnostics.Debug.WriteLine("Exit:" + this.GetType().ToString() + System.Reflection.MethodBase.GetCurrentMethod().Name);
        }


        public void Handler(object sender, NavigateEventArgs args) 
        {
            System.Diagnostics.Debug.WriteLine("Enter:" + this.GetType().ToString() + System.Reflection.MethodBase.GetCurrentMethod().Name);

            // The view arguments are converted to contract form before the call. A true result
            // sets Cancel, but a false result leaves Cancel as it was, so an earlier subscriber's
            // cancel is never cleared here.
            if (_contract.Handler(NavigateEventArgsHostAdapter.ViewToContractAdapter(args))) {
                args.Cancel = true;
            }

            System.Diagnostics.Debug.WriteLine("Exit:" + this.GetType().ToString() + System.Reflection.MethodBase.GetCurrentMethod().Name);
        }

        //**** Additions ****
        internal INavigateEventHandler GetSourceContract() 
        {
            System.Diagnostics.Debug.WriteLine("Enter:" + this.GetType().ToString() + System.Reflection.MethodBase.GetCurrentMethod().Name);

            return _contract; 
        }
    }

    //***********************************************************************

    public class NavigateEventArgsHostAdapter 
    {
        /// <summary>
        /// Converts contract arguments to the view type and avoids adding a second layer of
        /// wrapping. An object that already came from this side is handed back as its source view.
        /// </summary>
        internal static NavigateEventArgs ContractToViewAdapter(INavigateEventArgs contract) 
        {    
            System.Diagnostics.Debug.WriteLine("Enter:" + System.Reflection.MethodBase.GetCurrentMethod().Name);

            //If the contract is a local object of known type then we return the underlying object, otherwise we wrap into a
            //NavigateEventArgsContractToViewHostAdapter and return it

          if (!System.Runtime.Remoting.RemotingServices.IsObjectOutOfAppDomain(contract)
              && contract.GetType().Equals(typeof(NavigateEventArgsViewToContractHostAdapter))) {
                System.Diagnostics.Debug.WriteLine("Exit:" + System.Reflection.MethodBase.GetCurrentMethod().Name);

                // Unwrapping hands back the original view object, so reads go straight to the
                // source. The out-of-AppDomain test comes first, so the cast is applied only to a
                // local instance.
                return ((NavigateEventArgsViewToContractHostAdapter)contract).GetSourceView(); }
            else { 
                System.Diagnostics.Debug.WriteLine("Exit:" + System.Reflection.MethodBase.GetCurrentMethod().Name);
                
                return new NavigateEventArgsContractToViewHostAdapter(contract); }
        }

        internal static INavigateEventArgs ViewToContractAdapter(NavigateEventArgs view) 
        {
            System.Diagnostics.Debug.WriteLine("Enter:" + System.Reflection.MethodBase.GetCurrentMethod().Name);

            // The test is exact type equality, not an is check. A subclass of the adapter would
            // therefore be wrapped again rather than unwrapped.
            if (view.GetType().Equals(typeof(NavigateEventArgsContractToViewHostAdapter))) {
                System.Diagnostics.Debug.WriteLine("Exit:" + System.Reflection.MethodBase.GetCurrentMethod().Name);
      
                // Hands back the contract that the view adapter wraps, so it is not
                // double-wrapped.
                return ((NavigateEventArgsContractToViewHostAdapter)view).GetSourceContract(); } 
            else {
                System.Diagnostics.Debug.WriteLine("Exit:" + System.Reflection.MethodBase.GetCurrentMethod().Name);
                
                return new NavigateEventArgsViewToContractHostAdapter(view); }
        }
    }

    //***********************************************************************

    public class NavigateEventArgsContractToViewHostAdapter : NavigateEventArgs
    {
        private INavigateEventArgs _contract;
        private ContractHandle _handle;

        /// <summary>
        /// The static constructor only logs. It sets up no state.
        /// </summary>
        static NavigateEventArgsContractToViewHostAdapter() 
        {
            System.Diagnostics.Debug.WriteLine("Enter:" + System.Reflection.MethodBase.GetCurrentMethod().Name);


            System.Diagnostics.Debug.WriteLine("Exit:" + System.Reflection.MethodBase.GetCurrentMethod().Name);
        }


        public NavigateEventArgsContractToViewHostAdapter(INavigateEventArgs contract) 
        {
            System.Diagnostics.Debug.WriteLine("Enter:" + this.GetType().ToString() + System.Reflection.MethodBase.GetCurrentMethod().Name);

            _contract = contract;
            // Holds a lifetime token on the contract arguments while this view wrapper is alive.
            _handle = new ContractHandle(contract);

            System.Diagnostics.Debug.WriteLine("Exit:" + this.GetType().ToString() + System.Reflection.MethodBase.GetCurrentMethod().Name);
        }

      
        public override string url 
        {
            get 
            {
                System.Diagnostics.Debug.WriteLine("Enter:" + this.GetType().ToString() + System.Reflection.MethodBase.GetCurrentMethod().Name);

                // Reads url from the contract on every access. Nothing is cached.
                return _contract.url; 
            }
        }


        ///Additions ****
        internal INavigateEventArgs GetSourceContract() 
        {
            System.Diagnostics.Debug.WriteLine("Enter:" + this.GetType().ToString() + System.Reflection.MethodBase.GetCurrentMethod().Name);

            return _contract; 
        } 
        
    }

    //*********************************************************************

    public class NavigateEventArgsViewToContractHostAdapter : ContractBase, INavigateEventArgs
    {
        /// <summary>
        /// The view arguments exposed through the INavigateEventArgs contract.
        /// </summary>
        private NavigateEventArgs _view;

        public NavigateEventArgsViewToContractHostAdapter(NavigateEventArgs view) 
        {
            System.Diagnostics.Debug.WriteLine("Enter:" + this.GetType().ToString() + System.Reflection.MethodBase.GetCurrentMethod().Name);

            _view = view;

            System.Diagnostics.Debug.WriteLine("Exit:" + this.GetType().ToString() + System.Reflection.MethodBase.GetCurrentMethod().Name);
        }

       
        public string url 
        {
            get 
            {
                System.Diagnostics.Debug.WriteLine("Enter:" + this.GetType().ToString() + System.Reflection.MethodBase.GetCurrentMethod().Name);

                // Reads url from the wrapped view on every access.
                return _view.url; 
            }
        }


        //*****
        internal NavigateEventArgs GetSourceView() 
        {
            System.Diagnostics.Debug.WriteLine("Enter:" + this.GetType().ToString() + System.Reflection.MethodBase.GetCurrentMethod().Name);

            return _view; 
        }
    }

    //***********************************************************************
    //***********************************************************************

    [HostAdapterAttribute()]
    public class IsolatedElementContractToViewHostAdapter : BrowserAddIn
    {
        /// <summary>
        /// The add-in contract that Navigate, GetUI and the event subscription calls are forwarded
        /// to.
        /// </summary>
        private IBrowserAddInContract _contract;
        /// <summary>
        /// Keeps a lifetime token on the add-in contract for as long as this host view exists.
        /// </summary>
        private System.AddIn.Pipeline.ContractHandle _tokenHandle;
        /// <summary>
        /// The private delegate list of host subscribers. The public Navigating event adds to it
        /// and removes from it.
        /// </summary>
        private event EventHandler<NavigateEventArgs> _Navigating;
        /// <summary>
        /// One handler instance shared by all host subscribers. It is registered with the contract
        /// at most once while the subscriber list is non-empty.
        /// </summary>
        private INavigateEventHandlerViewToContractHostAdapter Navigate_Handler;
        //Adding fire method
        private static MethodInfo s_NavigateEventAddFire;

        static IsolatedElementContractToViewHostAdapter() 
        {
            System.Diagnostics.Debug.WriteLine("Enter:" + System.Reflection.MethodBase.GetCurrentMethod().Name);

            // Looks up Fire_Navigate by its name as a string, once for the type. Fire_Navigate is
            // internal, which is why BindingFlags.NonPublic is needed. If the method is renamed,
            // GetMethod returns null and event delivery fails at Invoke.
            s_NavigateEventAddFire = typeof(IsolatedElementContractToViewHostAdapter).GetMethod("Fire_Navigate",
                                                                                                BindingFlags.NonPublic 
                                                                                                | BindingFlags.Instance);
            System.Diagnostics.Debug.WriteLine("Exit:" + System.Reflection.MethodBase.GetCurrentMethod().Name);
        }

        public IsolatedElementContractToViewHostAdapter(IBrowserAddInContract contract) 
        {
            
            System.Diagnostics.Debug.WriteLine("Enter:" + this.GetType().ToString() + System.Reflection.MethodBase.GetCurrentMethod().Name);
            _contract = contract;
            _tokenHandle = new ContractHandle(contract);
            // Passing this and the MethodInfo lets the handler adapter raise the event on this
            // instance when the contract reports a navigation.
            Navigate_Handler = new INavigateEventHandlerViewToContractHostAdapter(this, s_NavigateEventAddFire); 
            

            System.Diagnostics.Debug.WriteLine("Exit:" + this.GetType().ToString() + System.Reflection.MethodBase.GetCurrentMethod().Name);
        }

       
        public override System.Windows.FrameworkElement GetUI() 
        {
            System.Diagnostics.Debug.WriteLine("Enter:" + this.GetType().ToString() + System.Reflection.MethodBase.GetCurrentMethod().Name);

            // The reverse of the view-side GetUI: the native handle contract becomes a
            // FrameworkElement the host can place in its own UI.
            return FrameworkElementAdapters.ContractToViewAdapter(_contract.GetUI()); 
        }

        public override void Navigate(string url, string cookie) 
        {
            System.Diagnostics.Debug.WriteLine("Enter:" + this.GetType().ToString() + System.Reflection.MethodBase.GetCurrentMethod().Name);

            _contract.Navigate(url, cookie); 

            System.Diagnostics.Debug.WriteLine("Exit:" + this.GetType().ToString() + System.Reflection.MethodBase.GetCurrentMethod().Name);
        }

        public override event System.EventHandler<NavigateEventArgs> Navigating {
        add {
            System.Diagnostics.Debug.WriteLine("Enter:" + this.GetType().ToString() + System.Reflection.MethodBase.GetCurrentMethod().Name);

            // Only the first subscriber registers with the contract. For example, adding A calls
            // BeforeNavigateEventAdd, but adding B afterwards only grows _Navigating.
            if (_Navigating == null) {
                _contract.BeforeNavigateEventAdd(Navigate_Handler);
            }
            _Navigating += value;


            System.Diagnostics.Debug.WriteLine("Exit:" + this.GetType().ToString() + System.Reflection.MethodBase.GetCurrentMethod().Name);
        }
        remove { 
            System.Diagnostics.Debug.WriteLine("Enter:" + this.GetType().ToString() + System.Reflection.MethodBase.GetCurrentMethod().Name);

            _Navigating -= value; 
            // The contract registration is removed once the last subscriber leaves. For example,
            // removing A while B remains does nothing remotely, and then removing B calls
            // BeforeNavigateEventRemove.
            if (_Navigating == null) {
                _contract.BeforeNavigateEventRemove(Navigate_Handler); }

            System.Diagnostics.Debug.WriteLine("Exit:" + this.GetType().ToString() + System.Reflection.MethodBase.GetCurrentMethod().Name);
        }
        }

        /// <summary>
        /// Reached only through the reflected MethodInfo in
        /// INavigateEventHandlerViewToContractHostAdapter. The name and the single
        /// NavigateEventArgs parameter must match what the static constructor and Handler's Invoke
        /// call expect.
        /// </summary>
        internal virtual void Fire_Navigate(NavigateEventArgs args) 
        {
            System.Diagnostics.Debug.WriteLine("Enter:" + this.GetType().ToString() + System.Reflection.MethodBase.GetCurrentMethod().Name);

            if (_Navigating != null) {
                // Each host subscriber gets the same args object, so a Cancel set by one
                // subscriber is visible to the ones after it and to the caller.
                this._Navigating(this, args); }

            System.Diagnostics.Debug.WriteLine("Exit:" + this.GetType().ToString() + System.Reflection.MethodBase.GetCurrentMethod().Name);
        }





        //***** Addition ******

        internal IBrowserAddInContract GetSourceContract() 
        { 
            System.Diagnostics.Debug.WriteLine("Enter:" + this.GetType().ToString() + System.Reflection.MethodBase.GetCurrentMethod().Name);

            return _contract; 
        }
    }

    //*********
    public class INavigateEventHandlerViewToContractHostAdapter : ContractBase, INavigateEventHandler
    {

        /// <summary>
        /// The object Fire_Navigate is invoked on. It is typed as Object because the call goes
        /// through reflection.
        /// </summary>
        private Object _view;
        /// <summary>
        /// The method that raises the event, which the static constructor of
        /// IsolatedElementContractToViewHostAdapter supplies as Fire_Navigate.
        /// </summary>
        private MethodInfo _event;

        public INavigateEventHandlerViewToContractHostAdapter(Object view, MethodInfo eventProp) 
        {
            System.Diagnostics.Debug.WriteLine("Enter:" + this.GetType().ToString() + System.Reflection.MethodBase.GetCurrentMethod().Name);

            _view = view;
            _event = eventProp;

            System.Diagnostics.Debug.WriteLine("Exit:" + this.GetType().ToString() + System.Reflection.MethodBase.GetCurrentMethod().Name);
        }

        
        public bool Handler(INavigateEventArgs args) 
        {
            System.Diagnostics.Debug.WriteLine("Enter:" + this.GetType().ToString() + System.Reflection.MethodBase.GetCurrentMethod().Name);

            // Always wraps the arguments in a fresh view adapter instead of going through
            // NavigateEventArgsHostAdapter. No unwrapping happens here.
            NavigateEventArgsContractToViewHostAdapter  eventargs = new NavigateEventArgsContractToViewHostAdapter(args);
            // Exceptions thrown by subscribers surface from Invoke wrapped in a
            // TargetInvocationException.
            _event.Invoke(_view, new object[]{eventargs}); 

            System.Diagnostics.Debug.WriteLine("Exit:" + this.GetType().ToString() + System.Reflection.MethodBase.GetCurrentMethod().Name);

            // Returns whatever Cancel the host subscribers left on the wrapper. The other side
            // reads true as a request to cancel the navigation.
            return eventargs.Cancel;   
        }

        //** Additions ***

        internal Object GetSourceView() 
        {
            System.Diagnostics.Debug.WriteLine("Enter:" + this.GetType().ToString() + System.Reflection.MethodBase.GetCurrentMethod().Name);

            // Returns the object the handler raises events on, typed as Object.
            return _view; 
        }
    }
}//*** ends namespace
