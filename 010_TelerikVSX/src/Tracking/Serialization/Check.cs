/*
 * Keeps a timestamp as an invariant-culture UTC string in an XML attribute and reads it back as
 * UTC. It falls back to DateTime.MinValue when the text is missing or cannot be parsed.
 */
using System;
using System.Globalization;
using System.Xml.Serialization;

namespace Telerik.VSX.Tracking.Serialization
{
    /// <summary>
    /// A stored check: when something was last looked at, kept as invariant UTC text.
    /// </summary>
    public abstract class Check
    {
        protected Check()
        {
            // New checks start from DateTime.MinValue.
            this.SetLastChecked(DateTime.MinValue);
        }

        [XmlAttribute]
        public string LastChecked { get; set; }

        public DateTime GetLastChecked()
        {
            DateTime result;
            if (DateTime.TryParse(this.LastChecked, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal, out result))
            {
                return result;
            }

            return DateTime.MinValue;
        }

        public void SetLastChecked(DateTime lastChecked)
        {
            // Times are converted to UTC before formatting, so the stored text is read back as
            // UTC.
            this.LastChecked = lastChecked.ToUniversalTime().ToString(CultureInfo.InvariantCulture);
        }
    }
}
