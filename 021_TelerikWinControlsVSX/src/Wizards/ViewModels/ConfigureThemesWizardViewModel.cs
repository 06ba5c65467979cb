/*
 * Holds the theme list for the configure-themes wizard step and tracks which selected theme is
 * previewed. Themes are built lazily from the distribution for MainAssemblyLoadInfo, kept only
 * where the assembly is a theme assembly, and wrapped with theme metadata. SelectedThemes is a
 * cached list of those with IsSelected set. Setting new load information clears all three caches
 * and raises change notices. UpdateThemesCommand rebuilds the selection and moves the preview to a
 * newly added theme or, after a removal, to the last one left. WizardContext must be set before
 * Themes is first read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Telerik.VSX;
using Telerik.VSX.DistributionListing;
using Telerik.VSX.DistributionListing.Serialization;
using Telerik.WizardFramework.ScenarioDriven;
using Telerik.VSX.WizardFramework;
using Telerik.WinControls.VSX.Models;
using Telerik.VSX.Internal.Helpers;
using System.Windows.Input;
using Telerik.WinControls.VSX.Helpers;
using Telerik.VSX.WizardEngine.Configuration;

namespace Telerik.WinControls.VSX.Wizards.ViewModels
{
	internal class ConfigureThemesWizardViewModel : ViewModelBase, IWizardControlModel
	{
		private string mainAssemblyLoadInfo;
		private WFPreviewableAssemblyTheme previewedTheme;
		private IList<WFPreviewableAssemblyTheme> themes;
		private IList<WFPreviewableAssemblyTheme> selectedThemes;
		/// <summary>
		/// Selected themes in the order they were picked; after each update this list is compared
		/// with SelectedThemes to find the theme that changed.
		/// </summary>
		private IList<WFPreviewableAssemblyTheme> selectedThemesOrder;

		#region Public members

		public virtual WizardContextUIComponentsBase WizardContext { get; set; }

		public string MainAssemblyLoadInfo
		{
			get
			{
				return this.mainAssemblyLoadInfo;
			}

			set
			{
                // Only a different value resets the caches; assigning the same value keeps the
                // current themes and selection.
                if (this.mainAssemblyLoadInfo != value)
                {
                    mainAssemblyLoadInfo = value;

                    this.themes = null;
                    this.selectedThemes = null;
                    // The order is cleared too, so the next update rebuilds it from the new themes
                    // instead of comparing against themes of the old assembly.
                    this.selectedThemesOrder = null;
                    this.RaisePropertyChanged("Themes");
                    this.RaisePropertyChanged("SelectedThemes");
                }
			}
		}

		public IList<WFPreviewableAssemblyTheme> Themes
		{
            get
            {
                if (themes == null)
                {
                    themes = CreatePreviewableAssemblyThemes();
                }

                return themes;
            }
		}

		public IList<WFPreviewableAssemblyTheme> SelectedThemes
		{
			get
			{
                if (this.selectedThemes == null)
                {
                    // This is a snapshot, so later changes to IsSelected show up only after the
                    // cache is cleared, as UpdateThemes does.
                    this.selectedThemes = this.Themes.Where(t => t.IsSelected).ToList();
                }

                return this.selectedThemes;
			}
		}

        public WFPreviewableAssemblyTheme PreviewedTheme
		{
			get
			{
				return previewedTheme;
			}

			set
			{
				this.previewedTheme = value;
				this.RaisePropertyChanged("PreviewedTheme");
			}
		}

		public ICommand UpdateThemesCommand
		{
			get
			{
				// Each read returns a new command, and each such command runs UpdateThemes.
				return new DelegateCommand((o) => this.UpdateThemes());
			}
		}

		#endregion

		#region Virtual members

		public virtual IList<WFPreviewableAssemblyTheme> CreatePreviewableAssemblyThemes()
		{
			IList<IDistributionItem> themeItems = GetThemeDistributionItems(MainAssemblyLoadInfo, this.WizardContext.DistributionInfo);
			var themes = PreviewableAssemblyThemeFactory.Create(themeItems, WizardContext.DistributionMetadata.ThemesMetadata);
			
			return themes;
		}

		#endregion

		#region Private members

		private IList<IDistributionItem> GetThemeDistributionItems (string mainAssemblyLoadInfo, DistributionInfo distributionInfo)
		{
			DistributionFactory factory = new DistributionFactory();
			IDistribution dist = factory.CreateDistribution(mainAssemblyLoadInfo, distributionInfo);

			WFThemeLister themeLister = new WFThemeLister();

			// The distribution is created again on every call, and only items whose assembly the
			// lister recognises as a theme are kept.
			return dist.Items
					   .Where(di => themeLister.IsThemeAssembly(di.AssemblyWrap))
					   .ToList();
		}

        private void UpdateThemes()
        {
			// This must run before the cache is cleared, so that on first use the order comes from
			// the cached snapshot, which still holds the selection from before this change.
			this.InitializeSelectedThemesOrderIfNeeded();
			// Clearing the cache makes the next read of SelectedThemes query IsSelected again.
			this.selectedThemes = null;
			this.UpdatePreviewedTheme();

            this.RaisePropertyChanged("SelectedThemes");
        }

		private void InitializeSelectedThemesOrderIfNeeded()
		{
			if (this.selectedThemesOrder == null)
			{
				this.selectedThemesOrder = new List<WFPreviewableAssemblyTheme>(this.SelectedThemes);
			}
		}

		private void UpdatePreviewedTheme()
		{
			// Example: with order A,B and selection A,B,C the count rises, so themeAdded is set
			// and Except yields C, which is appended to the order and previewed. If the counts are
			// equal, neither the order nor the preview changes.
			bool themeAdded = this.SelectedThemes.Count > this.selectedThemesOrder.Count;
			bool themeRemoved = this.SelectedThemes.Count < this.selectedThemesOrder.Count;

			if (themeAdded)
			{
				WFPreviewableAssemblyTheme addedTheme = this.SelectedThemes.Except(this.selectedThemesOrder).First();
				this.selectedThemesOrder.Add(addedTheme);
				this.PreviewedTheme = addedTheme;
			}
			else if (themeRemoved)
			{
				// Example: with order A,B,C and selection A,C, Except yields B. If B was being
				// previewed, the preview moves to C, the last one left, or to null once the order
				// is empty.
				WFPreviewableAssemblyTheme removedTheme = this.selectedThemesOrder.Except(this.SelectedThemes).First();
				this.selectedThemesOrder.Remove(removedTheme);

				// Themes are matched by Title here, not by reference.
				if (removedTheme.Title == this.PreviewedTheme.Title)
				{
					this.PreviewedTheme = this.selectedThemesOrder.LastOrDefault();
				}
			}
		}

		#endregion
	}
}
