/*
 * Base for template wizards that need the template's replacement tokens and the DTE automation
 * object in later wizard callbacks. RunStarted stores both. GetPackagesVersions flattens package
 * descriptions into an Id-to-Version map that installers consume.
 */
using System;
using System.Collections.Generic;
using EnvDTE;
using EnvDTE80;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.TemplateWizard;
using Telerik.VSX.Helpers;
using Telerik.VSX.Internal.FileSystem;
using Telerik.VSX.NuGet;
using Telerik.VSX.NuGet.Models;

namespace Telerik.VSX.VSPackage
{
    /// <summary>
    /// Provides <seealso cref="IWizard"/> implemementation that needs a custom NuGet repository
    /// </summary>
    public abstract class NuGetWizardBase : WizardBase
    {
        protected const string NuGetServiceExceptinMessage = "NuGet package {0} is missing.";

        protected const string NuGetPackagesDefaultNamespace = "http://schemas.microsoft.com/developer/vstemplate/2005";

        protected Dictionary<string, string> ReplacementsDictionary { get; private set; }

        protected DTE Dte { get; private set; }

        public override void RunStarted(object automationObject, Dictionary<string, string> replacementsDictionary, WizardRunKind runKind, object[] customParams)
        {
            this.ReplacementsDictionary = replacementsDictionary;
            // A direct cast, so an automation object that is not a DTE throws InvalidCastException
            // here.
            this.Dte = (DTE)automationObject;
        }

        protected Dictionary<string, string> GetPackagesVersions(IEnumerable<Package> packagesRepository)
        {
            var packages = new Dictionary<string, string>();

            foreach (var package in packagesRepository)
            {
                // Dictionary.Add throws ArgumentException on a repeated Id, so two entries for one
                // package in the same batch abort the whole call.
                packages.Add(package.Id, package.Version);
            }

            return packages;
        }
    }
}
