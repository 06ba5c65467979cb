/*
 * Installs and removes GAC assemblies by running gacutil.exe as a hidden child process, and treats
 * a zero exit code as success. The gacutil path comes from a GacUtilLocator for the Visual Studio
 * version given to the constructor and is then cached. Both the locator factory and the path
 * property are virtual, so subclasses can supply their own. Single installs and removals pass the
 * path or name on the command line. Batch installs write the paths to a temporary list file, pass
 * it with /il, and delete it after gacutil exits.
 */
using System;
using Telerik.VSX.Internal.FileSystem;
using Telerik.VSX.Internal.Registry;
using System.Collections.Generic;

namespace Telerik.VSX.Helpers.GlobalAssemblyCache
{
    public class GacUtilExecutor : IGacOperator
    {
        /// <summary>
        /// This yields, for example, /i "C:\lib\A.dll" or /u "A". The quotes keep a path with
        /// spaces as one argument.
        /// </summary>
        private const string ArgumentsFormat = "/{0} \"{1}\"";
        private const string InstallSwitch = "i";
        private const string UninstallSwitch = "u";

        private readonly IFileOperator fileOperator;
        private string gacUtilFilePath;
        private string visualStudioVersion;

        public GacUtilExecutor(string visualStudioVersion)
        {
            this.visualStudioVersion = visualStudioVersion;
            this.fileOperator = new FileOperator();
        }

        protected virtual string GacUtilFilePath
        {
            get
            {
                // A null or empty lookup result is not cached, so a failed lookup is retried on
                // every access.
                if (string.IsNullOrEmpty(this.gacUtilFilePath))
                {
                    this.gacUtilFilePath = GetGacUtilFilePath();
                }

                return this.gacUtilFilePath;
            }
        }

        public bool AddAssemblyToGAC(string assemblyFilePath)
        {
            return StartGacUtil(string.Format(ArgumentsFormat, InstallSwitch, assemblyFilePath));
        }

        // http://msdn.microsoft.com/en-us/library/8zy3zw7e(v=vs.80).aspx
        public bool AddAssembliesToGAC(IEnumerable<string> assemblyLoadInformations)
        {
            string assemblyLoadFilePath = null;

            try
            {
                // The finally block deletes the file only after StartGacUtil returns, and
                // StartGacUtil waits for gacutil to exit. A failure while building the file
                // surfaces as GacUtilException.
                assemblyLoadFilePath = GetAssemblyPathListFile(assemblyLoadInformations);
                return StartGacUtil(string.Format("/il \"{0}\"", assemblyLoadFilePath));
            }
            finally
            {
                if (this.fileOperator.CheckExists(assemblyLoadFilePath))
                {
                    this.fileOperator.DeleteFile(assemblyLoadFilePath);
                }
            }
        }

        public bool RemoveAssemblyFromGAC(string assemblyName)
        {
            return StartGacUtil(string.Format(ArgumentsFormat, UninstallSwitch, assemblyName));
        }

        protected virtual GacUtilLocator CreateGacUtilLocator()
        {
            return new GacUtilLocator();
        }

        private bool StartGacUtil(string arguments)
        {
            try
            {
                // When no gacutil is found, every operation reports false without starting a
                // process.
                if (string.IsNullOrEmpty(this.GacUtilFilePath))
                {
                    return false;
                }

                var gacUtilExecutor = new System.Diagnostics.Process();
                gacUtilExecutor.StartInfo.CreateNoWindow = true;
                gacUtilExecutor.StartInfo.WorkingDirectory = this.fileOperator.GetDirectoryName(this.GacUtilFilePath);
                gacUtilExecutor.StartInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden;

                gacUtilExecutor.StartInfo.FileName = this.GacUtilFilePath;
                // Elevation is requested except on OS major version 5 (the Windows 2000/XP/Server
                // 2003 line), which has no UAC prompt.
                if (System.Environment.OSVersion.Version.Major != 5)
                {
                    //Support for Admin mode
                    gacUtilExecutor.StartInfo.Verb = "runas";
                }

                gacUtilExecutor.StartInfo.Arguments = arguments;

                gacUtilExecutor.Start();

                // Blocking here makes ExitCode readable. It also lets callers clean up files named
                // in the arguments.
                gacUtilExecutor.WaitForExit();

                return gacUtilExecutor.ExitCode == 0;
            }
            catch
            {
                // Any exception, such as the process failing to start or elevation being declined,
                // becomes false instead of propagating.
                return false;
            }
        }

        private string GetGacUtilFilePath()
        {
            var gacUtilLocator = this.CreateGacUtilLocator();
            return gacUtilLocator.GetGacUtilLocation(this.visualStudioVersion);
        }

        private string GetAssemblyPathListFile(IEnumerable<string> assemblyLoadInformations)
        {
            try
            {
                string assemblyLoadFilePath = this.fileOperator.GetTempFileName();
                string assemblyLoadFileContent = GetAssemblyPathListFileContent(assemblyLoadInformations);
                // The file holds one path per line in the system default encoding. Deleting it is
                // left to AddAssembliesToGAC.
                this.fileOperator.WriteTextToFile(assemblyLoadFilePath, assemblyLoadFileContent, false, System.Text.Encoding.Default);

                return assemblyLoadFilePath;
            }
            catch (Exception ex)
            {
                throw new GacUtilException("Unable to add assemblies to GAC.", ex);
            }
        }

        private string GetAssemblyPathListFileContent(IEnumerable<string> assemblyLoadInformations)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            foreach (var item in assemblyLoadInformations)
            {
                sb.AppendLine(item);
            }

            return sb.ToString();
        }
    }
}
