using System;

namespace Telerik.VSX.LatestVersionProcessing
{
    /// <summary>
    /// Starts a background work, the method DoWorkInBackground,
    /// using modal behavior for the work progress user interface.
    /// </summary>
    internal abstract class BackgroundWorkDisguise
    {
        /// <summary>
        /// The form is created in the constructor, so each instance runs one modal session.
        /// </summary>
        private IClosableForm ui;

        public BackgroundWorkDisguise()
        {
            this.ui = this.CreateUI();
            this.ui.Shown += this.UI_Shown;
        }

        protected void StartBackgroundWork()
        {
            // ShowModal blocks until OnComplete closes the form.
            this.ui.ShowModal();
        }

        protected abstract void DoWorkInBackground();

        protected void OnComplete()
        {
            this.ui.InvokeClose();
        }

        private IClosableForm CreateUI()
        {
            return new PleaseWaitForm();
        }

        /// <summary>
        /// The work starts only once the form is shown, so a quick OnComplete cannot try to close a
        /// form that has not opened yet.
        /// </summary>
        private void UI_Shown(object sender, EventArgs e)
        {
            this.DoWorkInBackground();
        }
    }
}
