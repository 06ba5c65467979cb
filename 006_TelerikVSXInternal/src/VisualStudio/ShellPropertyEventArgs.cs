/*
 * Carries the property id and new value from one shell property change callback. Both are
 * read-only after construction, and PropValue is untyped, so each consumer casts it for the
 * property it expects.
 */
using System;

namespace Telerik.VSX.Internal.VisualStudio
{
    public class ShellPropertyEventArgs : EventArgs
    {
        private int propId;
        private object propValue;

        public ShellPropertyEventArgs(int propId, object propValue)
        {
            this.propId = propId;
            this.propValue = propValue;
        }

        public int PropId
        {
            get
            {
                return propId;
            }
        }

        public object PropValue
        {
            get
            {
                return propValue;
            }
        }
    }
}
