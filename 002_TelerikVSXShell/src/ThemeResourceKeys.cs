/*
 * Supplies the theme resource keys whose colors feed the Telerik modern palette, all taken from a
 * single Visual Studio color category identified by one fixed GUID. Each getter builds a new key
 * on every call. MainColor and AccentColor name the same "ContentSelected" entry and differ only
 * in reading the foreground or the background color.
 */
namespace Telerik.VSX.Shell
{
	using System;
	using Microsoft.VisualStudio.Shell;

	public static class ThemeResourceKeys
	{
		private static readonly Guid NewProjectDialogColorsGuid = new Guid("c36c426e-31c9-4048-84cf-31c111d65ec0");

		public static ThemeResourceKey BasicColor
		{
			get
			{
				return new ThemeResourceKey(NewProjectDialogColorsGuid, "WonderbarTreeInactiveSelected", ThemeResourceKeyType.BackgroundColor);
			}
		}

		public static ThemeResourceKey MainColor
		{
			get
			{
				return new ThemeResourceKey(NewProjectDialogColorsGuid, "ContentSelected", ThemeResourceKeyType.ForegroundColor);
			}
		}

		public static ThemeResourceKey MarkerColor
		{
			get
			{
				return new ThemeResourceKey(NewProjectDialogColorsGuid, "Content", ThemeResourceKeyType.ForegroundColor);
			}
		}

		public static ThemeResourceKey AccentColor
		{
			get
			{
				return new ThemeResourceKey(NewProjectDialogColorsGuid, "ContentSelected", ThemeResourceKeyType.BackgroundColor);
			}
		}

		public static ThemeResourceKey StrongColor
		{
			get
			{
				return new ThemeResourceKey(NewProjectDialogColorsGuid, "ContentMouseOver", ThemeResourceKeyType.BackgroundColor);
			}
		}
	}
}
