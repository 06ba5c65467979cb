/*
 * Resource dictionary loaded from its XAML; the constructor also refers to three Telerik control
 * types through typeof and hands them to GC.KeepAlive.
 */
using System;
using System.Windows;
using Telerik.Windows.Controls.External;
using Telerik.Windows.Controls;

namespace Telerik.VSX.Shell.Xaml
{
    public partial class CommonXaml : ResourceDictionary
    {
        public CommonXaml()
        {
            InitializeComponent();
            GC.KeepAlive(typeof(ModernThemeExternal));
            GC.KeepAlive(typeof(Direction));
            GC.KeepAlive(typeof(InputMode));
        }
    }
}
