/*
 * Turns a requested item name into one that produces no existing file. Invalid file name
 * characters are removed first. Then every target path containing $ItemName$ is built through
 * FileNameBuilder and checked in the selected folder, and while any of those files exists a
 * trailing number is increased.
 */
using System.Collections.Generic;
using System.IO;
using Telerik.VSX.Internal.ProjectManagement;
using Telerik.VSX.TextTemplating.Configuration;
using FileInfo = Telerik.VSX.TextTemplating.Configuration.FileInfo;

namespace Telerik.VSX.TextTemplating.Helpers
{
    internal class ItemNameGenerator
    {
        private string selectedFolder;
        private ProjectLanguage selectedLanguage;
        private IList<FileInfo> files;

        public ItemNameGenerator(string selectedFolder, ProjectLanguage selectedLanguage, IList<FileInfo> files)
        {
            this.files = files;
            this.selectedFolder = selectedFolder;
            this.selectedLanguage = selectedLanguage;
        }

        public string GetValidItemName(string itemName)
        {
            string currentItemName = itemName;

            foreach (var invalidFileNameChar in Path.GetInvalidFileNameChars())
            {
                // Characters are removed rather than replaced, so the name can only shrink.
                currentItemName = currentItemName.Replace(invalidFileNameChar.ToString(), string.Empty);
            }

            if (!CheckTargetFileNamesValid(currentItemName))
            {
                string itemNameString = GetItemNameString(currentItemName);
                // Continues from an existing trailing number: Form3 with Form3.cs present starts
                // at 3, retries Form3 and then Form4, while Widget starts at 1 and gives Widget1.
                int appendingNumber = GetAppendingNumber(currentItemName);

                while (!CheckTargetFileNamesValid(currentItemName))
                {
                    currentItemName = string.Format("{0}{1}", itemNameString, appendingNumber);
                    appendingNumber++;
                }
            }

            return currentItemName;
        }

        /// <summary>
        /// The path is taken relative to selectedFolder; the method is virtual so a subclass can
        /// replace the disk check.
        /// </summary>
        protected virtual bool FileExists(string filePath)
        {
            string destinationFile = Path.Combine(this.selectedFolder, filePath);
            return File.Exists(destinationFile);
        }

        private int GetAppendingNumber(string itemName)
        {
            if (char.IsDigit(itemName[itemName.Length - 1]))
            {
                // Parses the digits after the text part; for example, Form12 gives 12.
                return int.Parse(itemName.Substring(GetItemNameString(itemName).Length));
            }

            return 1;
        }

        private string GetItemNameString(string itemName)
        {
            if (char.IsDigit(itemName[itemName.Length - 1]))
            {
                int itemNumber = itemName.Length - 1;
                // Walks back over the trailing digits, and Remove(itemNumber + 1) keeps only the
                // text before them.
                while (char.IsDigit(itemName[itemNumber]))
                {
                    itemNumber--;
                }

                itemName = itemName.Remove(itemNumber + 1);
            }

            return itemName;
        }

        private bool CheckTargetFileNamesValid(string itemName)
        {
            foreach (var fileInfo in this.files)
            {
                if (!CheckTargetFileNameValid(itemName, fileInfo.TargetPath))
                {
                    return false;
                }
            }

            return true;
        }

        private bool CheckTargetFileNameValid(string itemName, string targetFileName)
        {
            // A target without the item name token cannot collide because of the name, so it never
            // forces a rename.
            if (!targetFileName.Contains("$ItemName$"))
            {
                return true;
            }

            var fileNameBuilder = new FileNameBuilder(itemName, this.selectedLanguage);
            var finalFileName = fileNameBuilder.GetFileName(targetFileName);
            return !FileExists(finalFileName);
        }
    }
}
