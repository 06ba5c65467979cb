/*
 * Runs a Windows Forms message loop on one empty form until closed.
 */
using System;
using System.Windows.Forms;

namespace Plain
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.Run(new Form());
        }
    }
}
