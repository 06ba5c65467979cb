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
            // The solution is the first argument, the fixed path when there is none. Wait() blocks
            // so the process does not exit before the asynchronous conversion finishes.
            string slnPath = args.Length > 0 ? args[0] : @"C:\delme\WindowsFormsApplication3\WindowsFormsApplication3.sln";
            WinFormsConvertor wfconverter = new WinFormsConvertor();
            wfconverter.DocumentConverted += (sender, e) =>
            {
                if (!string.IsNullOrEmpty(e.Log))
                {
                    Console.WriteLine(e.DocumentName);
                    Console.Write(e.Log);
                }
            };
            wfconverter.ConvertSolution(slnPath).Wait();
        }
    }
}
