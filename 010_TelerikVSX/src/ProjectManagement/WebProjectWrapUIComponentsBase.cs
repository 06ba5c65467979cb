/*
 * Project wrap that tells web site projects, web application projects and other projects apart by
 * project type GUID. For web sites it redirects the name, language, output path and assembly
 * reference handling to web-site-specific code, and every other kind falls back to the base class.
 * ProjectKind is evaluated again on each access, while ProjectLanguage is worked out once and
 * cached.
 */
using EnvDTE;
using System.Collections.Generic;
using Telerik.VSX.Helpers;
using Telerik.VSX.Internal.ProjectManagement;
using Telerik.VSX.ProjectConfigurators;

namespace Telerik.VSX.ProjectManagement
{
    internal abstract class WebProjectWrapUIComponentsBase : ProjectWrapUIComponentsBase
    {
        private ProjectLanguage projectLanguage;
        /// <summary>
        /// Guards the cached language, so the lookup runs only once even when it yields Unknown.
        /// </summary>
        private bool projectLanguageDetermined = false;

        public WebProjectWrapUIComponentsBase(Project dteProject)
            : base(dteProject)
        {
        }

        public override string ProjectName
        {
            get
            {
                if (this.ProjectKind == ProjectKind.WebSite)
                {
                    // Web site projects get the name produced by WebSiteFriendlyNameHelper from
                    // the base name instead of the raw name.
                    return WebSiteFriendlyNameHelper.GetFriendlyName(base.ProjectName);
                }
                else
                    return base.ProjectName;
            }
        }

        public override ProjectKind ProjectKind
        {
            get
            {
                // The WebSite type GUID is tested first, so a project matching both GUIDs is
                // treated as a web site; a project matching neither counts as Windows.
                if (this.CheckIsProjectOfType("{E24C65DC-7377-472b-9ABA-BC803B73C61A}"))
                {                    
                    return ProjectKind.WebSite;
                }
                else if(this.CheckIsProjectOfType("{349C5851-65DF-11DA-9384-00065B846F21}"))
                {
                    return ProjectKind.Web;
                }
                else
                    return ProjectKind.Windows;
            }
        }


        public override ProjectLanguage ProjectLanguage
        {
            get
            {
                if (!this.projectLanguageDetermined)
                {
                    if (this.ProjectKind == ProjectKind.WebSite)
                    {
                        // Web sites carry their language as a display string in the
                        // CurrentWebsiteLanguage property. Only the exact strings "Visual C#" and
                        // "Visual Basic" are recognised, and anything else becomes Unknown.
                        var websiteLanguage = ((string)ProjectWrapBase.GetProjectProperty(this.DteProject, "CurrentWebsiteLanguage"));
                        if (websiteLanguage == "Visual C#")
                        {
                            this.projectLanguage = ProjectLanguage.CSharp;
                        }
                        else if (websiteLanguage == "Visual Basic")
                        {
                            this.projectLanguage = ProjectLanguage.VisualBasic;
                        }
                        else
                        {
                            this.projectLanguage = ProjectLanguage.Unknown;
                        }
                    }
                    else
                    {
                        this.projectLanguage = base.ProjectLanguage;
                    }

                    this.projectLanguageDetermined = true;
                }

                return this.projectLanguage;
            }

        }

        protected override string OutputPath
        {
            get
            {
                if (this.ProjectKind == ProjectKind.WebSite)
                {
                    // For web sites the Bin folder serves as the output path.
                    return this.BinFolder;
                }
                else
                    return base.OutputPath;
            }
        }

        public override ProjectAssemblyReferenceBase GetAssemblyReference(string assemblyShortName)
        {
            if (this.ProjectKind == ProjectKind.WebSite)
            {
                return WebSiteProjectAssemblyReference.Retrieve(this.DteProject, assemblyShortName);
            }
            else
                return base.GetAssemblyReference(assemblyShortName);
        }

        public override IList<ProjectAssemblyReferenceBase> GetAssemblyReferences()
        {
            if (this.ProjectKind != ProjectKind.WebSite)
            {
                return base.GetAssemblyReferences();
            }
            else
            {
                // Web site references are read from the VSWebSite automation object instead of
                // through the base class.
                var webSite = this.DteProject.Object as VsWebSite.VSWebSite;

                if (webSite == null)
                {
                    // Returns null, not an empty list, when the project object is not a VSWebSite,
                    // so callers must check for null.
                    return null;
                }
                else
                {
                    List<ProjectAssemblyReferenceBase> result = new List<ProjectAssemblyReferenceBase>();

                    foreach (VsWebSite.AssemblyReference reference in webSite.References)
                    {
                        result.Add(this.CreateWebSiteProjectAssemblyReference(reference));
                    }

                    return result;
                }
            }
        }

        public override ProjectAssemblyReferenceBase CreateAssemblyReference()
        {
            if (this.ProjectKind == ProjectKind.WebSite)
            {                
                // The new web site reference starts without an underlying VsWebSite reference.
                return new WebSiteProjectAssemblyReference(this.DteProject, null);
            }
            else
                return base.CreateAssemblyReference();
        }

        /// <summary>
        /// Virtual so subclasses can supply their own wrapper for each listed reference.
        /// </summary>
        protected virtual WebSiteProjectAssemblyReference CreateWebSiteProjectAssemblyReference(VsWebSite.AssemblyReference reference)
        {
            return new WebSiteProjectAssemblyReference(this.DteProject, reference);
        }
    }
}
