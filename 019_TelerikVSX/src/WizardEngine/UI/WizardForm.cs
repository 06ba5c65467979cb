/*
 * Hosts wizard pages in a modal window and turns the navigation pane's clicks into Next, Back,
 * Cancel and Finish events stored in an EventHandlerList. Create builds the form, sets it as its
 * own DataContext, sets the icon and scales its size. SetPage places a page's UI object in
 * pageHolder, wrapping a Windows Forms control in a WindowsFormsHost. Close and OnClosed share two
 * flags, so closing the window reports Cancel once and a later Close call does not close it again.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms.Integration;
using System.Windows.Media;
using Telerik.VSX.WizardEngine.Configuration;
using Telerik.VSX.WizardEngine.Controls.UI;
using Telerik.WizardEngine.Helpers;
using Telerik.WizardFramework;
using Telerik.WizardFramework.UI;
using TelerikControl = Telerik.Windows.Controls;
using WinForm = System.Windows.Forms;
using Telerik.VSX.Shell;
using System.Dynamic;
using System.Windows.Markup;
using Telerik.VSX.WebServices;
using System.ComponentModel;
using System.Linq;

namespace Telerik.VSX.WizardEngine.UI
{
    public partial class WizardForm : VSWindow, IWizardUI, IEventRaiser
    {
        const string WizardPageControlName = "WizardPage";

        public event EventHandler Next
        {
            add { Events.AddHandler(nextEvent, value); }
            remove { Events.RemoveHandler(nextEvent, value); }
        }
        private object nextEvent = new object();

        public event EventHandler Back
        {
            add { Events.AddHandler(backEvent, value); }
            remove { Events.RemoveHandler(backEvent, value); }
        }
        private object backEvent = new object();

        public event EventHandler Cancel
        {
            add { Events.AddHandler(cancelEvent, value); }
            remove { Events.RemoveHandler(cancelEvent, value); }
        }
        private object cancelEvent = new object();

        public event EventHandler Finish
        {
            add { Events.AddHandler(finishEvent, value); }
            remove { Events.RemoveHandler(finishEvent, value); }
        }
        private object finishEvent = new object();


        public System.ComponentModel.EventHandlerList Events { get; private set; }

        public string Header { get; private set; }

        public string HelpLink { get; private set; }

        public string ProductCode { get; private set; }

        /// <summary>
        /// closingPending means Cancel or Finish has already been raised, so the close that follows
        /// raises nothing more. alreadyClosed means the window has already closed, so Close skips
        /// base.Close.
        /// </summary>
        private bool closingPending;
        private bool alreadyClosed;
        /// <summary>
        /// Holds each distinct Windows Forms page control that has been shown, with no duplicates.
        /// </summary>
        private IList<WinForm.Control> displayedPages = new List<WinForm.Control>();

        public static IWizardUI Create(string title, string header, string titleIcon, string backgroundImage, string helpLink, string productCode)
        {
            var form = new WizardForm();

            form.DataContext = form;

            var colEx = new ImageSourceConverter();
            form.InitForm(title, header, helpLink, productCode);
            // A null or empty icon string gives no icon. Otherwise ImageSourceConverter converts
            // the string, and a result that is not an ImageSource also gives no icon.
            form.Icon = string.IsNullOrEmpty(titleIcon) ? null : colEx.ConvertFromInvariantString(titleIcon) as ImageSource;
            form.ScaleForm(form);
            return form;
        }


        private WizardForm()
        {
            // A handler list exists while InitializeComponent runs, and a new empty one replaces
            // it afterwards, so the form starts with no handlers.
            Events = new System.ComponentModel.EventHandlerList();
            InitializeComponent();
            Events = new System.ComponentModel.EventHandlerList();
        }

        public void InitForm(string title, string header, string helpLink, string productCode)
        {
            this.Title = title;
            this.Header = header;
            this.HelpLink = helpLink;
            this.ProductCode = productCode;
        }

        public void UpdateNavigation(
            bool showBackButton, 
            bool canMoveBack, 
            NavigationPaneDisplayMode displayMode)
        {
            this.navigationMain.UpdateButtonsVisibility(showBackButton, canMoveBack, displayMode);
        }


        public void ShowError(string message)
        {
            this.telerikToolTip.Show(message);
        }

        public void SetHelp(string message, string title)
        {
        }

        public void SetPage(IWizardPage wizardPage)
        {
            UIElement pageUIElement = this.GetPage(wizardPage);
            // Made visible before it is placed, so the page shows even if its Visibility was
            // changed earlier.
            pageUIElement.Visibility = Visibility.Visible;
            this.pageHolder.Content = pageUIElement;
        }

        public void Close()
        {
            if (!this.alreadyClosed)
            {
                base.Close();
            }
        }

        public void Show()
        {
            // ShowDialog makes the window modal and blocks until it closes.
            base.ShowDialog();
        }

        protected override void OnClosed(EventArgs e)
        {
            // When Cancel is clicked, closingPending is set and Cancel is raised; if a handler
            // then calls Close, this returns without raising Cancel a second time. When the window
            // is closed directly, both flags are set and Cancel is raised once, and a Close call
            // from that handler skips base.Close.
            if (this.closingPending)
            {
                return;
            }

            this.alreadyClosed = true;

            this.closingPending = true;
            EventHelper.RaiseEvent(this, this.cancelEvent);
        }

        private void ScaleForm(WizardForm form)
        {
            // Width and height are multiplied by the inherited ScalingCoefficient; for example, a
            // 600 by 400 form with a coefficient of 1.25 becomes 750 by 500.
            this.Width = this.ScalingCoefficient * form.Width;
            this.Height = this.ScalingCoefficient * form.Height;
        }

        private UIElement GetPage(IWizardPage wizardPage)
        {
            var pageObject = wizardPage.UI.AsRealUIObject;
            if (pageObject is UIElement)
            {
                return pageObject as UIElement;
            }
            else if (pageObject is WinForm.Control)
            {
                var pageControl = pageObject as WinForm.Control;
                if (!this.displayedPages.Contains(pageControl))
                {
                    this.displayedPages.Add(pageControl);
                }

                // A new host is created on every call, even for a control already recorded.
                return new WindowsFormsHost { Child = pageControl };
            }

            // A page object that is neither a WPF UIElement nor a Windows Forms control is
            // rejected.
            string message = string.Format("Type {0} is not allowed.", pageObject.GetType().ToString());

            throw new ArgumentException(message);
        }

        private void NavigationMain_Cancel(object sender, EventArgs e)
        {
            this.closingPending = true;
            EventHelper.RaiseEvent(this, this.cancelEvent);
        }

        private void NavigationMain_Finish(object sender, EventArgs e)
        {
            // Set before raising Finish, so a close that a Finish handler triggers does not also
            // report Cancel.
            this.closingPending = true;
            EventHelper.RaiseEvent(this, this.finishEvent);
        }

        private void NavigationMain_Next(object sender, EventArgs e)
        {
            EventHelper.RaiseEvent(this, this.nextEvent);
        }

        private void NavigationMain_Back(object sender, EventArgs e)
        {
            EventHelper.RaiseEvent(this, this.backEvent);
        }
    }
}
