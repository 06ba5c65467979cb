/*
 * Helpers for hand-written XmlReader parsing that test whether the reader is on an element with a
 * given name.
 */
#region usings

using Microsoft.VisualStudio.Shell;
using System;
using System.Xml;

#endregion usings

namespace Telerik.VSX.Helpers
{
    internal class XmlSerialization
    {
        #region public methods

        public static bool IsReaderStartElement(XmlReader reader, string elementName)
        {
            // MoveToContent skips whitespace, comments and processing instructions and advances
            // the reader. The reader's position therefore changes even when the method returns
            // false.
            var result = reader.MoveToContent();
            if (result != XmlNodeType.Element)
            {
                return false;
            }
            else
            {
                return ElementNameEquals(reader, elementName);
            }
        }

        public static bool ElementNameEquals(XmlReader reader, string elementName)
        {
            // Compares only the local name and ignores case, so an element x:Item matches "item".
            return reader.LocalName.Equals(elementName, StringComparison.InvariantCultureIgnoreCase);
        }

        #endregion public methods
    }
}
