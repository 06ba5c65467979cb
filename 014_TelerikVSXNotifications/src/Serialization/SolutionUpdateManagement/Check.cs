/*
 * Base for XML-serialized check records that keep their last-checked time as text. SetLastChecked
 * converts the time to UTC and formats it with the invariant culture. GetLastChecked parses it
 * back the same way and returns DateTime.MinValue when the text is missing or unreadable. The
 * parameterless constructor, which XmlSerializer uses, starts at MinValue.
 */
using System;
using System.Globalization;
using System.Xml.Serialization;

namespace Telerik.VSX.Notifications.Serialization.SolutionUpdateManagement
{
    public class Check
    {
        [XmlAttribute]
        public string LastChecked { get; set; }

        [XmlAttribute("ShouldCheck")]
        [Obsolete]
        public string ShouldCheck { get; set; }

        public Check()
        {
            this.SetLastChecked(DateTime.MinValue);
        }

        public Check(DateTime checkTime)
        {
            this.SetLastChecked(checkTime);
        }

        public DateTime GetLastChecked()
        {
            DateTime result;
            if (DateTime.TryParse(LastChecked, CultureInfo.InvariantCulture, DateTimeStyles.None, out result))
            {
                return result;
            }

            return DateTime.MinValue;
        }

        public void SetLastChecked(DateTime lastChecked)
        {
            LastChecked = lastChecked.ToUniversalTime().ToString(CultureInfo.InvariantCulture);
        }
    }
}
