/*
 * Abstract task runner reached through a lazily created singleton whose concrete class comes from
 * the companion assembly for the running Visual Studio major version. Unlike
 * CreateInstanceOrDefault there is no fallback, so the DTE service must be available on first
 * access.
 */
using EnvDTE;
using EnvDTE80;
using Microsoft.VisualStudio.Shell;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;
using System.Windows;
using Telerik.VSX.Shell.Helpers;

namespace Telerik.VSX.Shell
{
    /// <summary>
    /// Infrastructure Helper class
    /// </summary>
    public abstract class TaskScheduler
    {
        private static TaskScheduler instance;

        public abstract T ExecuteTask<T>(Func<T> func);

        public static TaskScheduler Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = VSActivator.CreateInstance<TaskScheduler>(new Version(((DTE)Package.GetGlobalService(typeof(DTE))).Version).Major);
                }

                return instance;
            }
        }
    }
}
