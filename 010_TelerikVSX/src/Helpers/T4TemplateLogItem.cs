/*
 * A log entry that also carries the absolute URI of its image, fixed at construction; the
 * imagePath argument is stored as that URI unchanged.
 */
using Telerik.VSX.WizardEngine.Helpers;

namespace Telerik.VSX.Helpers
{
    public class T4TemplateLogItem : LogItem
    {
        private string imageAbsoluteUri;

        public T4TemplateLogItem(LogItemType logItemType, string title, string subTitle, string details, string imagePath)
            : base(logItemType, title, subTitle, details)
        {
            this.imageAbsoluteUri = imagePath;
        }

        public string ImageAbsoluteUri
        {
            get { return imageAbsoluteUri; }
        }
    }
}
