using System;
using System.Collections.Generic;
using Telerik.VSX.Internal;
using Telerik.VSX.Models;

namespace Telerik.WinControls.VSX.ProjectManagement.NewProject.ProjectModels
{
    /// <summary>
    /// Represents Excel project type.
    /// </summary>
    public class ExcelProjectTypeModel : ProjectTypeModel
    {
        /// <summary>
        /// Gets the model name.
        /// </summary>
        /// <value>The name of the model.</value>
        public override string Name
        {
            get
            {
                return "Excel";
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
                return "EXCEL-INSPIRED";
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
                // A new array is built on every read, so a caller that changes it does not affect
                // later reads. Besides the base WinForms set, this template adds the spreadsheet
                // and document-processing libraries.
                return new string[]
                {
                    "Telerik.WinControls",
                    "Telerik.WinControls.GridView",
                    "Telerik.WinControls.RadSpreadsheet",
                    "Telerik.WinControls.Themes.TelerikMetroBlue",
                    "Telerik.WinControls.UI",
                    "Telerik.Windows.Documents.Core",
                    "Telerik.Windows.Documents.Spreadsheet",
                    "Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml",
                    "Telerik.Windows.Documents.Spreadsheet.FormatProviders.Pdf",
                    "TelerikCommon"
                };
            }
        }

        /// <inheritdoc />
        public override Version MinimumVersion
        {
            get
            {
                // new Version(2017, 3) leaves Build and Revision undefined (-1). It therefore
                // compares below 2017.3.0, and any 2017.3.x release meets it.
                return new Version(2017, 3);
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
                // In a pack URI the text before ";component" is the assembly short name. Renaming
                // that assembly or moving Excel.png breaks the preview image.
                return @"pack://application:,,,/Telerik.WinControls.VSX.2013.1.1020.0;component/ProjectManagement/NewProject/ProjectModels/Images/Excel.png";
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
                return 3;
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
                // has no Excel template.
                return new Dictionary<string, string>
                {
                    { "CSharp", "WellatixWFCSExcel.zip" },
                    { "VisualBasic", "WellatixWFVBExcel.zip" }
                };
            }
        }
    }
}
