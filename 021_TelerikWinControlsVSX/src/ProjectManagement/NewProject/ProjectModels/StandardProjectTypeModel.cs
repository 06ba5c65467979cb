using System;
using System.Collections.Generic;
using Telerik.VSX.Models;

namespace Telerik.WinControls.VSX.ProjectManagement.NewProject.ProjectModels
{
    /// <summary>
    /// Represents Standard project type.
    /// </summary>
    public class StandardProjectTypeModel : ProjectTypeModel
    {
        /// <summary>
        /// Gets the model name.
        /// </summary>
        /// <value>The name of the model.</value>
        public override string Name
        {
            get
            {
                return "Standard";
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
                return "BLANK";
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
                // These three libraries are the base set that every other template also lists. A
                // new array is built on every read.
                return new string[]
                {
                    "Telerik.WinControls", 
                    "Telerik.WinControls.UI", 
                    "TelerikCommon"
                };
            }
        }

        /// <inheritdoc />
        public override Version MinimumVersion
        {
            get
            {
                // new Version() is 0.0, which compares at or below every other Version instance,
                // so this template sets no lower bound.
                return new Version();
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
                // assembly or moving Standard.png breaks the preview image.
                return @"pack://application:,,,/Telerik.WinControls.VSX.2013.1.1020.0;component/ProjectManagement/NewProject/ProjectModels/Images/Standard.png";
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
                return 1;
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
                // has no blank template.
                return new Dictionary<string, string>
                {
                    { "CSharp", "WellatixWFCSApp.zip" },
                    { "VisualBasic", "WellatixWFVBApp.zip" }
                };
            }
        }
    }
}
