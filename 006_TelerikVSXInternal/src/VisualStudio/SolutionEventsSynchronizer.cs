/*
 * Holds one process-wide flag, starting true, behind a singleton created in the static
 * constructor. Every read and every write of the flag takes the same static lock. A read followed
 * by a write takes two separate lock acquisitions.
 */
namespace Telerik.VSX.Internal.VisualStudio
{
    public class SolutionEventsSynchronizer
    {
        private static readonly SolutionEventsSynchronizer InstanceObj;
        private static readonly object SynchObject;

        private bool shouldHandleSoulutionOpenedEvent;

        static SolutionEventsSynchronizer()
        {
            InstanceObj = new SolutionEventsSynchronizer();
            SynchObject = new object();
        }

        /// <summary>
        /// The constructor is private, so Instance is the only object of this type.
        /// </summary>
        private SolutionEventsSynchronizer()
        {
            this.shouldHandleSoulutionOpenedEvent = true;
        }

        public static SolutionEventsSynchronizer Instance
        {
            get
            {
                return InstanceObj;
            }
        }

        public bool ShouldHandleSoulutionOpenedEvent
        {
            get
            {
                lock (SynchObject)
                {
                    return this.shouldHandleSoulutionOpenedEvent;
                }
            }
            set
            {
                lock (SynchObject)
                {
                    this.shouldHandleSoulutionOpenedEvent = value;
                }
            }
        }
    }
}
