using System;
using System.Runtime.InteropServices;

namespace Telerik.VSX.Helpers.GlobalAssemblyCache
{
    /// <summary>
    /// Holds the parsed details of an assembly taken from its display name.
    /// </summary>
    public class AssemblyDetail  
    {
        private string fullName;   
        private string majorName;  
        private string pkey;       
        private string[] version;  
        private string versionString;  
        private string rawname;        
        private string[] nameSplit;    

        /// <summary>
        /// Default constructor accpeting the assebmly name.
        /// </summary>
        /// <param name="currentAssembly">The <see cref="IAssemblyName"/> to extract necessary data from.</param>
        public AssemblyDetail(IAssemblyName currentAssembly)
        {
              // Parsing expects a display name of the form "Name, Version=a.b.c.d, Culture=x,
              // PublicKeyToken=y". Fewer than four comma-separated parts makes indexing throw.
              ExtractParsedDetail(currentAssembly);
        }

        #region Public Properties...
        /// <summary>
        /// Full name of the assembly.
        /// </summary>
        public string FullName
        {
            get { return fullName; }
        }
        /// <summary>
        /// Version assigend to the assembly.
        /// </summary>
        public string Version
        {
            get { return versionString; }
        }
        /// <summary>
        /// The Major version.
        /// </summary>
        public int Major
        {
            get { return VersionComponent(0); }
        }
        /// <summary>
        /// The Minor version.
        /// </summary>
        public int Minor
        {
            get { return VersionComponent(1); }
        }
        /// <summary>
        /// The Revision.
        /// </summary>
        public int Revision
        {
            get { return VersionComponent(3); }
        }
        /// <summary>
        /// The build version.
        /// </summary>
        public int Build
        {
            get { return VersionComponent(2); }
        }
        /// <summary>
        /// The public key token part of the assembly name.
        /// </summary>
        public string PublicKey
        {
            get { return pkey; }
        }
        /// <summary>
        /// Returns only the name section of the assembly.
        /// </summary>
        public string MajorName
        {
            get { return majorName; }
        }
        /// <summary>
        /// Alias to FullName.
        /// </summary>
        public string Name
        {
            get { return fullName; }
        }
        #endregion
        /// <summary>
        /// Helper fucntion to spot errors in work. This retrieves the version assigned to an
        /// apartiuclar position.
        /// </summary>
        /// <param name="position">position to return.</param>
        public int VersionComponent(int position)
        {
            // A position past the parsed parts gives 0. For example, "1.2" has Build 0 and
            // Revision 0.
            return version.Length >= (position + 1)
                        ? Convert.ToInt32(version[position]) : 0;
             
        }

        private static string ToCoreVersion(int versionPosition, string versionLiteral)
        {
            string result = string.Empty;
             
            if (!string.IsNullOrEmpty(versionLiteral))
            {
                int index = versionLiteral.IndexOf("=");
                if (index != -1)
                {                 
                    result = versionLiteral.Substring(versionPosition + index);
                }
            }  
            return result;
        }

        private static unsafe string GetDisplayName(IAssemblyName assemblyName)
        {
            AssemblyNameDisplayFlags flags = AssemblyNameDisplayFlags.ALL;
            string assemblyFullyQualifiedName = null;
            // Get required buffer size.
            uint displayNameLength = 0;
            // The first call, with a null buffer, only returns the required length in characters.
            assemblyName.GetDisplayName(IntPtr.Zero, ref displayNameLength, (uint)flags);
            if (displayNameLength != 0)
            {
                // Allocate space for return string.
                byte[] displayNameBytes = new byte[(displayNameLength + 1) * 2];

                fixed (byte* p = displayNameBytes)
                {
                    IntPtr displayName = new IntPtr(p);
                    assemblyName.GetDisplayName(displayName, ref displayNameLength, (uint)flags);
                    // Marshal the intptr to a string
                    assemblyFullyQualifiedName = Marshal.PtrToStringUni(displayName);
                }
            }
            return assemblyFullyQualifiedName;
        }    

        private void ExtractParsedDetail(IAssemblyName currentAssemblyName)
        {
            this.fullName = GetDisplayName(currentAssemblyName);
             
            string[] ParsedDetails = fullName.Split(new string[] { ", " }, StringSplitOptions.RemoveEmptyEntries);
 
            ExtractVersionInfo(1, ParsedDetails);
            ExtractAddition(3, ParsedDetails);
        }

        private void ExtractAddition(int stongKeyPosition, string[] parsedDetails)
        {
            // Holds the whole "PublicKeyToken=..." part, not just the token.
            this.pkey = parsedDetails[stongKeyPosition];
 
            this.rawname = parsedDetails[0].Trim();
            this.nameSplit = rawname.Split(new char[] { '.' });
            // MajorName is the text before the first dot, so "System.Web" gives "System".
            this.majorName = nameSplit[0].Trim();
        }

        private void ExtractVersionInfo(int versionPosition, string[] parsedDetails)
        {
            string versionOutput = parsedDetails[versionPosition];
            this.versionString = ToCoreVersion(versionPosition, versionOutput);  
       
            // A version part with no '=' leaves the version array null, and VersionComponent then
            // throws.
            if (this.versionString != string.Empty)
            {
                this.version = versionString.Split(new char[] { '.' }); 
            }
        }
    }

}
