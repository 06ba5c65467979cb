/*
 * Converts an integer modal result to WPF's nullable bool: 0 gives null, 1 gives true, anything
 * else false.
 */
namespace Telerik.VSX.Shell
{
	using System;

	public class DialogResultConverter
	{
		public static Nullable<bool> ToWpfDialogResult(int dialogResult)
		{
			if (dialogResult == 0)
			{
				return null;
			}

			return dialogResult == 1;
		}
	}
}
