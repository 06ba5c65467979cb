/*
 * Decides whether the HDPI scaling option can be offered and supplies the reason text when it
 * cannot. The product version must be at least 2019.1.0, and the project must not build a class
 * library.
 */
using System;
using Telerik.VSX.Internal.ProjectManagement;
using VSLangProj;

namespace Telerik.WinControls.VSX.Helpers
{
    public class HDPIScalingHelper
    {
        private readonly Version minHDPIScalingSupportedVersion = new Version(2019, 1, 0);

        public string GetHDPIScalingOptionDisabledMessage(IProjectWrap project)
        {
            // The library check runs first, so a class library project on an old version gets the
            // project-type message; every other case gets the version message.
            if (this.IsClassLibraryProject(project.ProjectOutputType))
            {
                return "Unsupported project type";
            }

            return "Minimum supported version: 2019.1";
        }

        public bool IsHDPIScalingSupported(string currentVersionString)
        {
            var isHDPIScalingSupported = false;
            // Null or empty text returns false, while non-empty text that is not a valid version
            // makes the Version constructor throw. For example, "2019.1.0" passes and
            // "2018.3.1023" does not.
            if (!string.IsNullOrEmpty(currentVersionString))
            {
                var currentVersion = new Version(currentVersionString);
                if (currentVersion >= this.minHDPIScalingSupportedVersion)
                {
                    isHDPIScalingSupported = true;
                }
            }

            return isHDPIScalingSupported;
        }

        public bool IsHDPIScalingSupported(string currentVersionString, IProjectWrap project)
        {
            if (this.IsHDPIScalingSupported(currentVersionString) &&
                !this.IsClassLibraryProject(project.ProjectOutputType))
            {
                return true;
            }

            return false;
        }

        private bool IsClassLibraryProject(prjOutputType projectOutputType)
        {
            return projectOutputType == prjOutputType.prjOutputTypeLibrary;
        }
    }
}
