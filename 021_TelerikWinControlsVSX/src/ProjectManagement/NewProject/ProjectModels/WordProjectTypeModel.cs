using System;
using System.Collections.Generic;
using Telerik.VSX.Internal;
using Telerik.VSX.Models;

namespace Telerik.WinControls.VSX.ProjectManagement.NewProject.ProjectModels
{
    /// <summary>
    /// Represents Word project type.
    /// </summary>
    public class WordProjectTypeModel : ProjectTypeModel
    {
        /// <summary>
        /// Gets the model name.
        /// </summary>
        /// <value>The name of the model.</value>
        public override string Name
        {
            get
            {
                return "Word";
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
                return "WORD-INSPIRED";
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
                // This template references the TelerikMetro theme assembly, while the other styled
                // templates use TelerikMetroBlue. A new array is built on every read.
                return new string[]
                {
                    "Telerik.WinControls",
                    "Telerik.WinControls.UI",
                    "TelerikCommon",
                    "Telerik.WinControls.RichTextEditor",
                    "Telerik.WinControls.Themes.TelerikMetro"
                };
            }
        }

        /// <inheritdoc />
        public override Version MinimumVersion
        {
            get
            {
                // new Version(2014, 3) leaves Build and Revision undefined (-1). It therefore
                // compares below 2014.3.0, and any 2014.3.x release meets it.
                return new Version(2014, 3);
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
                // assembly or moving Word.png breaks the preview image.
                return @"pack://application:,,,/Telerik.WinControls.VSX.2013.1.1020.0;component/ProjectManagement/NewProject/ProjectModels/Images/Word.png";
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
                return 4;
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
                // has no Word template.
                return new Dictionary<string, string>
                {
                    { "CSharp", "WellatixWFCSWord.zip" },
                    { "VisualBasic", "WellatixWFVBWord.zip" }
                };
            }
        }
    }
}
