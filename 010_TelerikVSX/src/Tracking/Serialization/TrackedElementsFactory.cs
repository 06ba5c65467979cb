/*
 * Loads the saved state of a TrackedElements subclass from its XML file. A fresh instance supplies
 * the file path and also serves as the fallback result.
 */
using System;
using System.IO;
using System.Xml.Serialization;

namespace Telerik.VSX.Tracking.Serialization
{
    /// <summary>
    /// Reads the saved checks; a missing or unreadable file gives an empty set.
    /// </summary>
    public static class TrackedElementsFactory<TTrackedElements, TCheck>
        where TTrackedElements : TrackedElements<TTrackedElements, TCheck>, new()
        where TCheck : Check
    {
        public static TTrackedElements CreateInstance()
        {
            var empty = new TTrackedElements();
            try
            {
                if (File.Exists(empty.FilePath))
                {
                    var serializer = new XmlSerializer(typeof(TTrackedElements));
                    using (var stream = File.OpenRead(empty.FilePath))
                    {
                        // If deserialization yields null, the fresh empty instance is returned
                        // instead.
                        return (TTrackedElements)serializer.Deserialize(stream) ?? empty;
                    }
                }
            }
            catch (Exception)
            {
            }

            // Reached when the file is missing, or when opening or parsing it threw.
            return empty;
        }
    }
}
