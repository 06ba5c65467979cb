/*
 * Base for managers that decide when a component's usage check is due, using a checks repository
 * and a tracking interval. A check counts as expired once at least the interval has passed since
 * its last-checked UTC time. UpdateComponentsTrackingData removes the expired checks and then
 * flushes the repository to storage. Subclasses map widget components to checks through
 * GetComponentCheck and SetComponentCheck.
 */
using System;
using EnvDTE;
using Telerik.VSX.Tracking.Serialization;

namespace Telerik.VSX.Tracking
{
    public abstract class ComponentUsedTrackingManager<TCheck, TWidgetComponent>
        where TCheck : ComponentCheck
        where TWidgetComponent : WidgetComponent
    {
        protected readonly IChecksRepository<TCheck> TrackedComponentsRepository;
        protected readonly TimeSpan TrackingInterval;

        public ComponentUsedTrackingManager(IChecksRepository<TCheck> trackedComponentsRepository, TimeSpan trackingInterval)
        {
            this.TrackedComponentsRepository = trackedComponentsRepository;
            this.TrackingInterval = trackingInterval;
        }

        public abstract TCheck GetComponentCheck(TWidgetComponent component);

        public abstract void SetComponentCheck(TWidgetComponent component);

        public bool CheckIsExpired(TCheck componentCheck)
        {
            // Inclusive: with a one-day interval, a check last set exactly 24 hours ago is already
            // expired.
            if (DateTime.UtcNow - componentCheck.GetLastChecked() >= this.TrackingInterval)
            {
                return true;
            }
            return false;
        }

        public void SetLastChecked(TCheck componentCheck)
        {
            componentCheck.SetLastChecked(DateTime.UtcNow);
        }

        public virtual void UpdateComponentsTrackingData()
        {
            this.RemoveOldComponentChecks();
            this.TrackedComponentsRepository.Flush();
        }

        private void RemoveOldComponentChecks()
        {
            // Iterates over a copy because RemoveCheck changes the repository's own list, which
            // would break enumeration of that list.
            var componentChecks = new System.Collections.Generic.List<TCheck>(this.TrackedComponentsRepository.GetChecks());
            foreach (var check in componentChecks)
            {
                if (this.CheckIsExpired(check))
                {
                    this.TrackedComponentsRepository.RemoveCheck(check);
                }
            }
        }
    }
}
