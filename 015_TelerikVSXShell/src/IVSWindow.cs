/*
 * Declares window contracts. IVSWindow repeats members of the WPF Window class with the same names
 * and types, so window objects can be handled through it, and IScallableWindow exposes a read-only
 * scaling coefficient.
 */
using System;
using System.Windows;
using System.Windows.Media;

namespace Telerik.VSX.Shell
{
    public interface IScallableWindow
    {
        double ScalingCoefficient { get;}
    }

    public interface IVSWindow
    {
        bool AllowsTransparency { get; set; }

        bool? DialogResult { get; set; }

        ImageSource Icon { get; set; }

        double Left { get; set; }

        object DataContext { get; set; }

        ResizeMode ResizeMode { get; set; }

        bool ShowInTaskbar { get; set; }

        string Title { get; set; }

        double Top { get; set; }

        Visibility Visibility { get; set; }

        WindowStartupLocation WindowStartupLocation { get; set; }

        WindowStyle WindowStyle { get; set; }

        void Close();

        void Show();

        bool? ShowDialog();

        event System.EventHandler Closed;
    }
}
