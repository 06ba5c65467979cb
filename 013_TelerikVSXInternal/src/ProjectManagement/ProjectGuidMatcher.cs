using System;
using System.Linq;

namespace Telerik.VSX.Internal.ProjectManagement
{
    /// <summary>
    /// Tells whether a project is of a given project type: its kind or one of its aggregate
    /// project type GUIDs equals the GUID, without regard to case or braces.
    /// </summary>
    internal class ProjectGuidMatcher
    {
        private readonly IProjectWrap project;

        public ProjectGuidMatcher(IProjectWrap project)
        {
            this.project = project;
        }

        public bool IsMatch(string projectTypeGuid)
        {
            Guid expected;
            if (!Guid.TryParse(projectTypeGuid, out expected))
            {
                return false;
            }

            var dteProject = this.project.DteProject;
            if (dteProject != null && ProjectGuidMatcher.AreEqual(dteProject.Kind, expected))
            {
                return true;
            }

            return this.project.GetProjectTypeGuids().Any(g => ProjectGuidMatcher.AreEqual(g, expected));
        }

        private static bool AreEqual(string guid, Guid expected)
        {
            Guid actual;
            return Guid.TryParse(guid, out actual) && actual == expected;
        }
    }
}
