/*
 * Abstract description of a project type. Subclasses supply names, versions and a per-language
 * template table, and this class derives the hint text, the template lookup and the display string
 * from them.
 */
using System;
using System.Collections.Generic;
using Telerik.VSX.Internal;

namespace Telerik.VSX.Models
{
    public abstract class ProjectTypeModel : IDisplayOrder
    {
        public abstract string Name { get; }

        public abstract string FriendlyName { get; }

        public virtual string FallbackThemeName => null;

        public abstract string ThemeName { get; }

        public abstract string[] ReferenceNames { get; }

        public virtual string MinimumVersionHintText
        {
            // For example, a MinimumVersion of 2.0 gives "Minimum supported version: 2.0", and a
            // null version leaves the text after the colon empty.
            get { return string.Format("Minimum supported version: {0}", this.MinimumVersion); }
        }

        public bool IsSupportedProjectType { get; set; }

        public abstract Version MinimumVersion { get; }

        public virtual Version MinimumSupportedFrameworkVersion => TargetFrameworkConstants.EmptyTargetFrameworkVersion;

        public abstract string Image { get; }

        public abstract int DisplayOrder { get; }

        protected abstract IDictionary<string, string> ProjectTemplateNames { get; }

        public virtual string GetTemplateName(string language)
        {
            // An unlisted language is rejected with ArgumentOutOfRangeException instead of
            // returning null.
            if (!this.ProjectTemplateNames.ContainsKey(language))
            {
                throw new ArgumentOutOfRangeException("language");
            }

            return this.ProjectTemplateNames[language];
        }

        public override string ToString()
        {
            return this.FriendlyName;
        }
    }
}
