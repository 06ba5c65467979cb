/*
 * Exception for a setting whose value type has no matching editor control; the Type overload names
 * that type in its message.
 */
using System;

namespace Telerik.VSX.UserSettings.Editors
{
    public class UnsupportedEditorTypeException : ApplicationException
    {
        public UnsupportedEditorTypeException() : base() { }
        public UnsupportedEditorTypeException(Type type) : base(string.Format("No suitable editor available for data type {0}", type)){ }
    }
}
