/*
 * Builds a resource dictionary from the markup compiled with this class.
 */
using System;
using System.Windows;
using Telerik.VSX.Tracking.URL;

namespace Telerik.VSX.Notifications.UI
{
	public partial class NotificationFormStyles : ResourceDictionary
	{
		public NotificationFormStyles()
		{
			// Referencing ILinkStarter loads its assembly before InitializeComponent reads the
			// markup.
			GC.KeepAlive( typeof( ILinkStarter ) );

			this.InitializeComponent();
		}
	}
}
