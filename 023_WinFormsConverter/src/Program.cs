using System;
using System.Diagnostics.CodeAnalysis;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Formatting;
using Microsoft.CodeAnalysis.CSharp.Syntax;

namespace WinFormsConverter
{
    internal class Program
    {
        [STAThread]
        private static void Main(string[] args)
        {
            // Fixed path to the solution. Wait() blocks so the process does not exit before the
            // asynchronous conversion finishes.
            string slnPath = @"C:\delme\WindowsFormsApplication3\WindowsFormsApplication3.sln";
            WinFormsConvertor wfconverter = new WinFormsConvertor();
            wfconverter.ConvertSolution(slnPath).Wait();
        }
    }
}
