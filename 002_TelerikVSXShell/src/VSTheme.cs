/*
 * A resource dictionary theme that merges the Telerik ModernTheme and keeps one ModernPalette,
 * rebuilt whenever the Visual Studio theme changes.
 */
namespace Telerik.VSX.Shell
{
	using System;
	using System.Windows;
	using Palettes;
	using Themes;

	class VSTheme : ThemeBase
	{
		private readonly ThemeUpdater themeUpdater;
		private ModernPalette currentPalette;

		public VSTheme()
		{
			this.MergedDictionaries.Add(new ModernTheme());

			this.themeUpdater = new ThemeUpdater();
			this.themeUpdater.ThemeUpdated += OnThemeUpdated;
			// Activate raises ThemeUpdated at once, so the handler must be attached before this
			// call for the initial palette to be added.
			this.themeUpdater.Activate();
		}

		private void OnThemeUpdated(object sender, EventArgs e)
		{
			var newPalette = new ModernPalette();

			// Removes the old palette before adding the new one, so at most one palette stays
			// merged.
			if (this.currentPalette != null)
			{
				this.MergedDictionaries.Remove(this.currentPalette);
				this.currentPalette = null;
			}

			this.MergedDictionaries.Add(newPalette);
			this.currentPalette = newPalette;
		}
	}
}
