/*
 * Copies the current Visual Studio theme colors into the Telerik ModernColors palette and raises
 * ThemeUpdated after each copy. Activate applies the colors once straight away and then subscribes
 * to Visual Studio theme changes. Deactivate removes that subscription. Each update reads five
 * colors through the IVsUIShell5 service obtained when the instance is built.
 */
namespace Telerik.VSX.Shell
{
	using System;
	using ErrorReporting;
	using Microsoft.VisualStudio.PlatformUI;
	using Microsoft.VisualStudio.Shell;
	using Microsoft.VisualStudio.Shell.Interop;
	using Telerik.Windows.Controls;

	public class ThemeUpdater
	{
		public event EventHandler ThemeUpdated;

		private readonly IVsUIShell5 shell = Package.GetGlobalService(typeof(SVsUIShell)) as IVsUIShell5;

		public void Activate()
		{
			// Call immediatelly to update the theme.
			this.OnVSColorThemeChanged(null);

			// Attach to the VS theme changed event.
			VSColorTheme.ThemeChanged += this.OnVSColorThemeChanged;
		}

		public void Deactivate()
		{
			VSColorTheme.ThemeChanged -= this.OnVSColorThemeChanged;
		}

		private void SetColors()
		{
			ModernColors.PaletteInstance.BasicColor = VsColors.GetThemedWPFColor(this.shell, ThemeResourceKeys.BasicColor);
			ModernColors.PaletteInstance.MainColor = VsColors.GetThemedWPFColor(this.shell, ThemeResourceKeys.MainColor);
			ModernColors.PaletteInstance.MarkerColor = VsColors.GetThemedWPFColor(this.shell, ThemeResourceKeys.MarkerColor);
			ModernColors.PaletteInstance.AccentColor = VsColors.GetThemedWPFColor(this.shell, ThemeResourceKeys.AccentColor);
			ModernColors.PaletteInstance.StrongColor = VsColors.GetThemedWPFColor(this.shell, ThemeResourceKeys.StrongColor);
		}

		/// <summary>
		/// Failures while reading colors, or thrown by ThemeUpdated subscribers, are sent to
		/// ErrorReporter and not rethrown. A failed update can therefore leave the palette partly
		/// changed, and later subscribers unnotified.
		/// </summary>
		void OnVSColorThemeChanged(ThemeChangedEventArgs e)
		{
			try
			{
				this.SetColors();
				this.RaiseThemeUpdated();
			}
			catch (Exception ex)
			{
				var errorReport = new ErrorReport(ex, "VSExtensions", "Telerik", "Failed to update theme.", "");
				var errorReporter = new ErrorReporter();
				errorReporter.Report(errorReport, false);
			}
		}

		private void RaiseThemeUpdated()
		{
			// With no subscribers the event field is null, so raising is skipped.
			if (this.ThemeUpdated != null)
			{
				this.ThemeUpdated(this, EventArgs.Empty);
			}
		}
	}
}
