/*
 * Keeps a list of checks that is loaded lazily through TrackedElementsFactory, and lets callers
 * add, remove and persist them. Add, remove and flush run under one static lock, so every
 * repository with the same generic arguments shares it. GetChecks returns the live list without
 * taking the lock. Flush writes the current state through SaveObjectState.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Telerik.VSX.Tracking.Serialization;

namespace Telerik.VSX.Tracking
{
    public class ChecksRepository<TTrackedElements, TCheck> : IChecksRepository<TCheck>
        where TTrackedElements : TrackedElements<TTrackedElements, TCheck>, new()
        where TCheck : Check, IEquatable<TCheck>
    {
        private TTrackedElements trackedElements;
        private static readonly object RepositoryLock = new object();

        private TTrackedElements TrackedElements
        {
            get
            {
                if (this.trackedElements == null)
                {
                    this.trackedElements = TrackedElementsFactory<TTrackedElements, TCheck>.CreateInstance();
                }

                return this.trackedElements;
            }
        }

        public IList<TCheck> GetChecks()
        {
            return this.TrackedElements.Checks;
        }

        public void AddCheck(TCheck check)
        {
            lock (RepositoryLock)
            {
                // Duplicates are found with TCheck's Equals, so adding an equal check twice leaves
                // a single entry.
                TCheck elementCheck = this.TrackedElements.Checks.FirstOrDefault(c => c.Equals(check));
                if (elementCheck == null)
                {
                    this.TrackedElements.Checks.Add(check);
                }
            }
        }

        public void RemoveCheck(TCheck check)
        {
            lock (RepositoryLock)
            {
                // Every entry equal to the given check is dropped; an absent check changes
                // nothing.
                this.TrackedElements.Checks.RemoveAll(c => c.Equals(check));
            }
        }

        public void Flush()
        {
            lock (RepositoryLock)
            {
                this.TrackedElements.SaveObjectState();
            }
        }
    }
}
