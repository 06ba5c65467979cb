/*
 * Declares a store of checks of one Check type, with reading, adding, removing and a Flush step.
 */
using System.Collections.Generic;

namespace Telerik.VSX.Tracking.Serialization
{
    public interface IChecksRepository<TCheck>
        where TCheck : Check
    {
        IList<TCheck> GetChecks();

        void AddCheck(TCheck check);

        void RemoveCheck(TCheck check);

        void Flush();
    }
}
