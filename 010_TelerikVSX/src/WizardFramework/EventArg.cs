/*
 * Event arguments that carry a single object payload, set once in the constructor and exposed
 * read-only through EventData.
 */
using System;

namespace Telerik.VSX.WizardFramework
{
    public class EventArg : EventArgs
    {
        private readonly object eventData;

        public EventArg(object eventData)
        {
            this.eventData = eventData;
        }

        public object EventData
        {
            get
            {
                return this.eventData;
            }
        }
    }
}
