// Stand-in for the vendor analytics monitor. It sends nothing: tracked features and values are kept in memory.
using System.Collections.Generic;

namespace EQATEC.Analytics.Monitor
{
    public interface IAnalyticsMonitor
    {
        void Start();

        void TrackFeature(string featureName);

        void TrackFeatureValue(string featureName, long value);
    }

    public static class AnalyticsMonitorFactory
    {
        /// <summary>
        /// Ignores the key, which the vendor's factory uses to name the product whose data it
        /// sends.
        /// </summary>
        public static IAnalyticsMonitor CreateMonitor(string productKey)
        {
            return new AnalyticsMonitor();
        }

        private class AnalyticsMonitor : IAnalyticsMonitor
        {
            private readonly List<KeyValuePair<string, long?>> tracked = new List<KeyValuePair<string, long?>>();

            public void Start()
            {
            }

            public void TrackFeature(string featureName)
            {
                this.tracked.Add(new KeyValuePair<string, long?>(featureName, null));
            }

            public void TrackFeatureValue(string featureName, long value)
            {
                this.tracked.Add(new KeyValuePair<string, long?>(featureName, value));
            }
        }
    }
}
