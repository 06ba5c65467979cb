/*
 * Holds a display name and the command a list entry runs.
 */
using System;
using System.Windows.Input;

namespace Telerik.VSX.ViewModels
{
    public class CommandViewModel
    {
        public String Name { get; set; }

        public ICommand Command { get; set; }
    }
}
