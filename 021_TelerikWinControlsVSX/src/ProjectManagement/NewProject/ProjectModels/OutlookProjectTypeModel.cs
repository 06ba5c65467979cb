using System;
using System.Collections.Generic;
using Telerik.VSX.Internal;
using Telerik.VSX.Models;

namespace Telerik.WinControls.VSX.ProjectManagement.NewProject.ProjectModels
{
    /// <summary>
    /// Represents Outlook project type.
    /// </summary>
    public class OutlookProjectTypeModel : ProjectTypeModel
    {
        /// <summary>
        /// Gets the model name.
        /// </summary>
        /// <value>The name of the model.</value>
        public override string Name
        {
            get
            {
                return "Outlook";
            }
        }

        /// <summary>
        /// Gets the friendly name of the model.
        /// </summary>
        /// <value>The friendly name of the model.</value>
        public override string FriendlyName
        {
            get
            {
                return "OUTLOOK-INSPIRED";
            }
        }

        /// <summary>
        /// Gets the name of the theme.
        /// </summary>
        /// <value>The name of the theme.</value>
        public override string ThemeName
        {
            get
            {
                return String.Empty;
            }
        }

        /// <summary>
        /// Gets the reference names.
        /// </summary>
        /// <value>The reference names.</value>
        public override string[] ReferenceNames
        {
            get
            {
                // A new array is built on every read. It is the Mail list plus
                // Telerik.WinControls.Scheduler, which the calendar part of this template needs.
                return new string[]
                {
                    "Telerik.WinControls",
                    "Telerik.WinControls.UI",
                    "TelerikCommon",
                    "Telerik.WinControls.GridView",
                    "Telerik.WinControls.RadDock",
                    "Telerik.WinControls.RichTextEditor",
                    "Telerik.WinControls.Scheduler",
                    "Telerik.WinControls.UI.Design",
                    "Telerik.WinControls.Themes.TelerikMetroBlue"
                };
            }
        }

        /// <inheritdoc />
        public override Version MinimumVersion
        {
            get
            {
                // new Version(2015, 1) leaves Build and Revision undefined (-1). It therefore
                // compares below 2015.1.0, and any 2015.1.x release meets it.
                return new Version(2015, 1);
            }
        }

        /// <inheritdoc />
        public override Version MinimumSupportedFrameworkVersion
        {
            get
            {
                return TargetFrameworkConstants.Net40Version;
            }
        }

        /// <summary>
        /// Gets the image.
        /// </summary>
        /// <value>The image.</value>
        public override string Image
        {
            get
            {
                // The segment before ";component" is the assembly short name. Renaming that
                // assembly or moving Outlook.png breaks the preview image.
                return @"pack://application:,,,/Telerik.WinControls.VSX.2013.1.1020.0;component/ProjectManagement/NewProject/ProjectModels/Images/Outlook.png";
            }
        }

        /// <summary>
        /// Gets the display order.
        /// </summary>
        /// <value>The display order.</value>
        public override int DisplayOrder
        {
            get
            {
                return 5;
            }
        }

        /// <summary>
        /// Gets the name of the project template.
        /// </summary>
        /// <value>The name of the project template.</value>
        protected override IDictionary<string, string> ProjectTemplateNames
        {
            get
            {
                // There is one template archive per language key, so a language without a key here
                // has no Outlook template.
                return new Dictionary<string, string>
                {
                    { "CSharp", "WellatixWFCSOutlook.zip" },
                    { "VisualBasic", "WellatixWFVBOutlook.zip" }
                };
            }
        }
    }
}
