namespace Telerik.WizardFramework
{
	using System;
	using System.Collections.Generic;
	using UI;

	/// <summary>
	/// Represents a data collection dialog that implements the data collection flow. The flow is implemented through interfaces
	/// allowing it to be reusable and easily testable.
	/// </summary>
	public class Wizard : IWizard
	{
		private const string HelpToolTipTitle = "Help";
		private const string StopProcessingMessageFormatString = "Could not stop the processing in the current page. Details:\r\n{0}";

		private bool helpShown;
		private IDispatcher dispatcher;
		private IPageRepository pageRepository;
		private DataCollectionResult result;
		private bool initialized;
		private IWizardUI ui;
		private PageCreator createPageDelegate;

		/// <summary>
		/// Initializes a new instance of the <see cref="Wizard" /> class.
		/// </summary>
		/// <param name="dispatcher">The flow dispatcher.</param>
		/// <param name="ui">The user interface.</param>
		/// <param name="createPage">The delegate that creates the pages.</param>
		public Wizard(IDispatcher dispatcher, IWizardUI ui, PageCreator createPage)
		{
            this.createPageDelegate = createPage;
			this.dispatcher = dispatcher;
			this.ui = ui;
            // Stays Failed unless OnFinish or OnCancel runs, so closing the dialog any other way
            // reports Failed.
            result = DataCollectionResult.Failed;
		}

		/// <summary>
		/// Gets the wizard UI.
		/// </summary>
		/// <value>The wizard UI.</value>
		protected IWizardUI UI
		{
			get
			{
				return this.ui;
			}
		}

		/// <summary>
		/// Gets the result of tha data collection.
		/// </summary>
		/// <value>The result of the opration.</value>
		protected DataCollectionResult Result
		{
			get
			{
				return this.result;
			}
		}

		/// <summary>
		/// Gets the page repository.
		/// </summary>
		/// <value>The page repository.</value>
		protected IPageRepository PageRepository
		{
			get
			{
				// Created on first use rather than in the constructor, so an overridden
				// CreatePageRepository never runs before a derived constructor has finished.
				if (this.pageRepository == null)
				{
					this.pageRepository = this.CreatePageRepository();
				}

				return this.pageRepository;
			}
		}

		/// <summary>
		/// Gets the dispatcher.
		/// </summary>
		/// <value>The dispatcher.</value>
		protected IDispatcher Dispatcher
		{
			get
			{
				return this.dispatcher;
			}
		}

		/// <summary>
		/// Gets the current page.
		/// </summary>
		/// <value>The current page.</value>
		protected IWizardPage CurrentPage
		{
			get
			{
				// Resolved through the dispatcher on every access, so after MoveNext or MoveBack
				// this is already the new page.
				return this.PageRepository.GetPage(this.dispatcher.CurrentPage);
			}
		}

		/// <summary>
		/// Informs the wizard to start the data collection.
		/// </summary>
		/// <returns>
		/// The result of the operation.
		/// </returns>
		public DataCollectionResult CollectData()
		{
			this.EnsureInitialized();
			this.ui.Show();
            // Result is read only after Show returns; only OnCancel and OnFinish change it.
            return this.Result;
		}

		/// <summary>
		/// Initializes the specified page.
		/// </summary>
		/// <param name="page">The page.</param>
		protected virtual void InitPage(IWizardPage page)
		{
			page.InformationGatheringReady -= this.Page_InformationGatheringReady;
			page.ValidStateChanged -= this.Page_ValidStateChanged;
			page.BusyStateChanged -= this.Page_BusyStateChanged;
			page.StateChanged -= this.Page_StateChanged;
			page.InformationGatheringReady += this.Page_InformationGatheringReady;
			page.ValidStateChanged += this.Page_ValidStateChanged;
			page.BusyStateChanged += this.Page_BusyStateChanged;
			page.StateChanged += this.Page_StateChanged;
		}

		/// <summary>
		/// Executes actions before the page has been shown in the UI.
		/// </summary>
		/// <param name="movingNext">if set to <c>true</c> the wizard moves the data collection forward.</param>
		protected virtual void OnBeforeShow(bool movingNext)
		{
		}

		/// <summary>
		/// Ensures the dialog is initialized.
		/// </summary>
		protected void EnsureInitialized()
		{
			// The flag keeps the UI handlers from being attached twice, which would run each Back,
			// Next, Cancel or Finish action twice.
			if (!this.initialized)
			{
				this.InitPage(this.CurrentPage);

				this.OnBeforeShow(true);

				this.UpdateNavigation();

				this.UI.SetPage(this.CurrentPage);

				this.CurrentPage.PostAddToControls();

				this.UI.SetHelp(this.Dispatcher.CurrentPage.Description, HelpToolTipTitle);

				this.UI.Back += this.UI_Back;
				this.UI.Next += this.UI_Next;
				this.UI.Cancel += this.UI_Cancel;
				this.UI.Finish += this.UI_Finish;

				this.initialized = true;
			}
		}

		/// <summary>
		/// Creates the page repository.
		/// </summary>
		/// <returns>The created repository.</returns>
		protected virtual IPageRepository CreatePageRepository()
		{
			return new PageRepository(this.createPageDelegate);
		}

		/// <summary>
		/// Called when the dialog moves back.
		/// </summary>
		protected virtual void OnMoveBack()
		{
			if (!this.TryStopProcessing(false))
			{
				return;
			}

			this.dispatcher.MoveBack();
			this.PostMove(false);
		}

		/// <summary>
		/// Called when the dialog moves forward.
		/// </summary>
		protected virtual void OnMoveNext()
		{
			// Processing is stopped before validation, so the page is checked in its settled
			// state; on failure the page stays shown.
			if (!this.TryStopProcessing(false))
			{
				return;
			}

			if (!this.CurrentPage.IsValid)
			{
				this.UI.ShowError(this.CurrentPage.ErrorString);
				return;
			}

			this.Dispatcher.MoveNext(this.GetCurrentPageData());

			// After MoveNext, CurrentPage is the next page, so its events get handled. OnMoveBack
			// does not call InitPage.
			this.InitPage(this.CurrentPage);

			this.PostMove(true);
		}

        /// <summary>
        /// Gets the data from the current page.
        /// </summary>
        /// <returns>Returns the collected page data.</returns>
        protected virtual IPropertyDataDictionary GetCurrentPageData()
        {
            IPropertyDataDictionary dataDictionary = new PropertyDataDictionary();
            foreach (KeyValuePair<string, PropertyData> item in CurrentPage.GetData())
            {
                dataDictionary.Add(item.Key, item.Value);
            }

            return dataDictionary;
        }

		/// <summary>
		/// Gets the display mode of the navigation pane.
		/// </summary>
		/// <param name="collectedData">The information collected so far.</param>
		/// <returns>Finish if the current page is the last one; otherwise Next.</returns>
		protected virtual NavigationPaneDisplayMode GetNavigationPaneDisplayMode(IPropertyDataDictionary collectedData)
		{
			NavigationPaneDisplayMode displayMode = NavigationPaneDisplayMode.Next;
			if (this.Dispatcher.CheckIfLastPage(collectedData))
			{
				displayMode = NavigationPaneDisplayMode.Finish;
			}

			return displayMode;
		}

		/// <summary>
		/// Tries the stop the page processing.
		/// </summary>
		/// <param name="force">if set to <c>true</c> the processing is forced to stop.</param>
		/// <returns>If the processing is stopped.</returns>
		protected virtual bool TryStopProcessing(bool force)
		{
            // A forced stop ignores the page's result and always succeeds, so Cancel can close
            // even a page that refuses to stop.
            if (force)
            {
                CurrentPage.StopProcessing(force);
                return true;
            }

			StopProcessingResult result = this.CurrentPage.StopProcessing(force);
			if (!result.Success)
			{
				string message = string.Format(StopProcessingMessageFormatString, result.FailureDescription);
                this.UI.ShowError(message);
				return false;
			}

			return true;
		}

		/// <summary>
		/// Executes after the move has been executed.
		/// </summary>
		/// <param name="movingNext">If set to <c>true</c> the wizard moves the data gathering forward.</param>
		protected virtual void PostMove(bool movingNext)
		{
			this.OnBeforeShow(movingNext);

			// Syncs the dispatcher's validity flag for the page before it is shown again,
			// including when moving back.
			this.UpdatePageDefinitionValidState();

			this.UI.SetPage(this.CurrentPage);
			// Called only after SetPage, so the page is already in the UI.
			this.CurrentPage.PostAddToControls();

			this.UI.SetHelp(this.Dispatcher.CurrentPage.Description, HelpToolTipTitle);

			this.UpdateNavigation();
		}

		/// <summary>
		/// Called when the dialog is cancelled.
		/// </summary>
		protected virtual void OnCancel()
		{
            // The return value is ignored because a forced stop always reports true.
            this.TryStopProcessing(true);
			this.result = DataCollectionResult.Cancelled;
			this.UI.Close();
		}

		/// <summary>
		/// Called when the dialog is finished.
		/// </summary>
		protected virtual void OnFinish()
		{
			if (!this.TryStopProcessing(false))
			{
				return;
			}

			if (!this.CurrentPage.IsValid)
			{
				this.UI.ShowError(this.CurrentPage.ErrorString);
				return;
			}

			// Hands the last page's data to the dispatcher before reporting success. No InitPage
			// or PostMove follows because the dialog closes.
			this.dispatcher.MoveNext(this.GetCurrentPageData());

			this.result = DataCollectionResult.Successful;

			this.UI.Close();
		}

		/// <summary>
		/// Updates the page definition valid state.
		/// </summary>
		protected virtual void UpdatePageDefinitionValidState()
		{
			this.Dispatcher.CurrentPage.IsDataValid = this.CurrentPage.IsValid;
		}

		/// <summary>
		/// Updates the navigation state of the wizard.
		/// </summary>
		protected virtual void UpdateNavigation()
		{
			IPropertyDataDictionary data = this.GetCurrentPageData();
			// Next versus Finish is decided from the current page data, so edits that change the
			// last-page check switch the button.
			NavigationPaneDisplayMode displayMode = this.GetNavigationPaneDisplayMode(data);

			bool busy = this.CurrentPage.IsBusy;
			bool canMoveBack = this.Dispatcher.CanMoveBack();
			// Next depends only on the busy state, not on validity; invalid data is caught when
			// Next or Finish is pressed and shown as an error.
			bool canMoveNext = !busy;

			this.UI.UpdateNavigation(canMoveBack, canMoveNext, displayMode);
		}

		private void Page_ValidStateChanged(object sender, EventArgs e)
		{
			// Keeps the dispatcher's page definition in step with the page before the buttons are
			// refreshed.
			this.Dispatcher.CurrentPage.IsDataValid = this.CurrentPage.IsValid;
			this.UpdateNavigation();
		}

		private void Page_BusyStateChanged(object sender, EventArgs e)
		{
			this.UpdateNavigation();
		}

		private void Page_StateChanged(object sender, EventArgs e)
		{
			this.UpdateNavigation();
		}

		private void Page_InformationGatheringReady(object sender, EventArgs e)
		{
			// A page may ask to advance itself. It advances only if the dispatcher accepts its
			// current data, and then goes through the same stop and validation checks as a Next
			// click.
			if (this.Dispatcher.CanMoveNext(this.GetCurrentPageData()))
			{
				this.OnMoveNext();
			}
		}

		private void UI_Finish(object sender, EventArgs e)
		{
			this.OnFinish();
		}

		private void UI_Cancel(object sender, EventArgs e)
		{
			this.OnCancel();
		}

		private void UI_Next(object sender, EventArgs e)
		{
			this.OnMoveNext();
		}

		private void UI_Back(object sender, EventArgs e)
		{
			this.OnMoveBack();
		}
	}
}
