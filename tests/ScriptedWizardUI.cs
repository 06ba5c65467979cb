using System;
using System.Collections.Generic;
using Telerik.WizardFramework;
using Telerik.WizardFramework.UI;

namespace Tests
{
    /// <summary>
    /// A wizard window whose buttons the test clicks: Script plays the user (by default Next up to the
    /// last page, then Finish); Shown names the pages it was given, in order, by PageName.
    /// </summary>
    internal class ScriptedWizardUI : IWizardUI
    {
        public event EventHandler Back, Next, Cancel, Finish;

        public System.ComponentModel.EventHandlerList Events { get; } = new System.ComponentModel.EventHandlerList();

        public Func<IWizardPage, string> PageName { get; set; }

        public Action<ScriptedWizardUI> Script { get; set; } = ClickThrough;

        public List<string> Shown { get; } = new List<string>();

        public NavigationPaneDisplayMode Mode { get; private set; }

        public void Show() => this.Script(this);
        public void Close() { }
        public void SetPage(IWizardPage page) => this.Shown.Add(this.PageName(page));
        public void SetHelp(string message, string title) { }
        public void ShowError(string message) => throw new InvalidOperationException(message);
        public void UpdateNavigation(bool showBackButton, bool canMoveBack, NavigationPaneDisplayMode displayMode) => this.Mode = displayMode;

        public void ClickNext() => this.Next(this, EventArgs.Empty);
        public void ClickBack() => this.Back(this, EventArgs.Empty);
        public void ClickFinish() => this.Finish(this, EventArgs.Empty);
        public void ClickCancel() => this.Cancel(this, EventArgs.Empty);

        private static void ClickThrough(ScriptedWizardUI ui)
        {
            while (ui.Mode != NavigationPaneDisplayMode.Finish)
            {
                ui.ClickNext();
            }
            ui.ClickFinish();
        }
    }
}
