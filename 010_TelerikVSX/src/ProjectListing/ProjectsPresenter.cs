/*
 * Holds a project group's heading title, its framework and an expansion flag that raises
 * PropertyChanged only when the value actually changes. Equality and hashing both use the
 * framework alone, so the two agree when presenters are used as dictionary keys.
 */
using System;
using System.ComponentModel;

namespace Telerik.VSX.ProjectListing
{
    /// <summary>
    /// The heading of a group of listed projects that target the same framework. Two presenters
    /// are equal when their frameworks are, so a presenter made for a framework finds its group.
    /// </summary>
    public class ProjectsPresenter : INotifyPropertyChanged
    {
        private bool isExpanded;

        public ProjectsPresenter(string title, Version targetFramework)
        {
            this.Title = title;
            this.TargetFramework = targetFramework;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public string Title { get; private set; }

        public Version TargetFramework { get; private set; }

        public bool IsExpanded
        {
            get
            {
                return this.isExpanded;
            }
            set
            {
                if (this.isExpanded != value)
                {
                    this.isExpanded = value;
                    // The name passed must match the property name for bindings to IsExpanded to
                    // refresh.
                    this.RaisePropertyChanged("IsExpanded");
                }
            }
        }

        public override bool Equals(object obj)
        {
            var other = obj as ProjectsPresenter;
            // The title is ignored, and object.Equals treats two null frameworks as equal, so two
            // presenters with different titles but the same framework compare equal.
            return other != null && object.Equals(this.TargetFramework, other.TargetFramework);
        }

        public override int GetHashCode()
        {
            // A null framework hashes to 0, which keeps hashing consistent with Equals for
            // presenters without a framework.
            return this.TargetFramework == null ? 0 : this.TargetFramework.GetHashCode();
        }

        public override string ToString()
        {
            return this.Title;
        }

        protected void RaisePropertyChanged(string propertyName)
        {
            // Copying the handler to a local keeps a subscriber that unsubscribes between the null
            // check and the call from causing a null invocation.
            var handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
