using System;

namespace HostView
{
	// Define the interface for the AddInView component.
	// This interface provides a text property and a method for passing the
	// FrameworkElement object to the host.
	public abstract class CustomAddIn
	{
		/// <summary>
		/// Write-only, so the host can set the text but never read it.
		/// </summary>
		public abstract String Text { set; }
		public abstract System.Windows.FrameworkElement GetUI();
	}
}
