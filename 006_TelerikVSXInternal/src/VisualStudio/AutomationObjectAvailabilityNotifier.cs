/*
 * Waits for the Visual Studio shell to leave its zombie state, then raises
 * AutomationObjectAvailable once the DTE automation object can be obtained. Activate registers a
 * ShellPropertyEventsHelper with the shell and listens on it. The first qualifying change
 * deactivates the notifier before raising the event, so each Activate gives at most one
 * notification.
 */
using System;
using EnvDTE;
using Microsoft.VisualStudio.Shell.Interop;
using Telerik.VSX.Internal.VSPackage;

namespace Telerik.VSX.Internal.VisualStudio
{
    public class AutomationObjectAvailabilityNotifier
    {
        private IServiceProvider serviceProvider;
        /// <summary>
        /// Cookie returned by AdviseShellPropertyChanges. Deactivate passes it back to unregister.
        /// </summary>
        private uint eventSinkCookie;
        private ShellPropertyEventsHelper helper;
        private EventHandler automationObjectAvailableHandler;

        public AutomationObjectAvailabilityNotifier(IServiceProvider serviceProvider)
        {
            this.serviceProvider = serviceProvider;
            this.helper = new ShellPropertyEventsHelper();
        }

        public event EventHandler AutomationObjectAvailable
        {
            add
            {
                this.automationObjectAvailableHandler += value;
            }
            remove
            {
                this.automationObjectAvailableHandler -= value;
            }
        }

        public void Activate()
        {
            var shell = CachingVSServiceFactory.Instance.GetService<SVsShell>(this.serviceProvider) as IVsShell;
            if (shell != null)
            {
                shell.AdviseShellPropertyChanges(this.helper, out this.eventSinkCookie);
            }

            // The helper subscription is made even when no shell is found, and Deactivate detaches
            // it in either case.
            this.helper.ShellPropertyChange += this.OnShellPropertyChange;
        }

        public void Deactivate()
        {
            var shell = CachingVSServiceFactory.Instance.GetService<SVsShell>(this.serviceProvider) as IVsShell;
            if (shell != null)
            {
                shell.UnadviseShellPropertyChanges(this.eventSinkCookie);
            }

            this.helper.ShellPropertyChange -= this.OnShellPropertyChange;
        }

        private void OnShellPropertyChange(object sender, ShellPropertyEventArgs args)
        {
            // Only a VSSPROPID_Zombie change to false gets past both checks. Any other property,
            // or the shell entering zombie state, is ignored.
            if ((__VSSPROPID)args.PropId != __VSSPROPID.VSSPROPID_Zombie)
            {
                return;
            }

            if ((bool)args.PropValue)
            {
                return;
            }

            var dte = CachingVSServiceFactory.Instance.GetService<DTE>(this.serviceProvider) as DTE;
            if (dte == null)
            {
                return;
            }

            // Unregistering before raising means a later property change cannot raise the event a
            // second time.
            this.Deactivate();
            this.RaiseAutomationObjectAvailableEvent();
        }

        private void RaiseAutomationObjectAvailableEvent()
        {
            if (this.automationObjectAvailableHandler != null)
            {
                this.automationObjectAvailableHandler(this, EventArgs.Empty);
            }
        }
    }
}
