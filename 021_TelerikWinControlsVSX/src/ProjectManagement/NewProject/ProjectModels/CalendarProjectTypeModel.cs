/*
 * Describes the calendar project type: its names, the assemblies a generated project references,
 * the minimum product and framework versions, its picture, its display position and its template
 * archive for each language. Every member returns a fixed value, and the collection members build
 * a new array or dictionary each time they are read.
 */
using Telerik.VSX.Internal;
using System;
using System.Collections.Generic;
using Telerik.VSX.Models;

namespace Telerik.WinControls.VSX.ProjectManagement.NewProject.ProjectModels
{
    public class CalendarProjectTypeModel : ProjectTypeModel
    {
        public override string Name
        {
            get { return "Calendar"; }
        }
        public override string FriendlyName
        {
            get { return "CALENDAR"; }
        }
        public override string ThemeName
        {
            // Returns an empty string rather than null, so callers get no theme name for this
            // type.
            get { return string.Empty; }
        }

        public override string[] ReferenceNames
        {
            get
            {
                // A new array is built on every read, so a caller that changes it does not change
                // what later reads return.
                return new string[]
                {
                    "Telerik.WinControls",
                    "Telerik.WinControls.UI",
                    "TelerikCommon",
                    "Telerik.WinControls.RadDock",
                    "Telerik.WinControls.Scheduler",
                    "Telerik.WinControls.Themes.TelerikMetroBlue"
                };
            }
        }

        public override Version MinimumVersion
        {
            // Version 2015.1 is the lowest version this project type declares.
            get { return new Version(2015,1); }
        }

        public override Version MinimumSupportedFrameworkVersion
        {
            get { return TargetFrameworkConstants.Net40Version; }
        }
        public override string Image
        {
            get { return "pack://application:,,,/Telerik.WinControls.VSX.2013.1.1020.0;component/ProjectManagement/NewProject/ProjectModels/Images/Calendar.png"; }
        }
        public override int DisplayOrder
        {
            get { return 2; }
        }
        protected override IDictionary<string, string> ProjectTemplateNames
        {
            get
            {
                // Keys are the language names CSharp and VisualBasic, and each maps to that
                // language's template archive; a lookup with any other key finds nothing.
                return new Dictionary<string, string>()
                       {
                           {"CSharp", "WellatixWFCSCalendar.zip"},
                           {"VisualBasic", "WellatixWFVBCalendar.zip" }
                       };
            }
        }

    }
}
