/*
 * Reports facts about the running Windows installation. The product name comes from the registry,
 * version and service pack from Environment.OSVersion, and architecture and product type from the
 * WMI Win32_OperatingSystem class; it also returns special folder paths. Name and Architecture are
 * read lazily and kept in fields, but only a non-empty result is kept, so an empty or failed
 * lookup is repeated on the next read. The registry is reached only through the IRegistryOperator
 * passed to the constructor, and that operator decides which hive ProductName is read from.
 */
using System;
using Telerik.VSX.Internal.Registry;
using System.Management;

namespace Telerik.VSX.Internal.OperatingSystem
{
    public class OperatingSystem : IOperatingSystem
    {
        private const string WindowsNTKeyPath = @"SOFTWARE\Microsoft\Windows NT\CurrentVersion";
        private const string ProductNameValue = "ProductName";

        private const string GetWindowsProductNameErrorMessage = @"Fail to get Windows product name from Windows Registry.";

        private const string ServicePackInfoPrefix = "Service Pack ";

        private const string Win32OperatingSystemClass = "Win32_OperatingSystem";
        private const string Win32OperatingSystemClassRetrievalError = "Failed to retrieve Win32_OperatingSystem instance.";

	    private readonly IRegistryOperator registryOperator;        

        private string name;

        private string architecture;        

        public OperatingSystem(IRegistryOperator registryOperator)
        {
            this.registryOperator = registryOperator;
        }        

	    /// <summary>
	    /// While the ProductName value is missing or empty, each read throws
	    /// InvalidOperationException, because GetWindowsNTKeyValue throws before anything is
	    /// cached.
	    /// </summary>
	    public string Name
        {
            get
            {
                if (string.IsNullOrEmpty(this.name))
                {
                    this.name = this.GetName();
                }

                return this.name; 
            }
        }

        public Version Version 
        { 
            get 
            {
                return Environment.OSVersion.Version;
            } 
        }

	    public string ServicePack 
        { 
            get
            {
                return Environment.OSVersion.ServicePack;
            } 
        }        

        /// <summary>
        /// Returns an empty string when the WMI query fails; because an empty result is not cached,
        /// the next read queries WMI again.
        /// </summary>
        public string Architecture 
        { 
            get 
            {
                if (string.IsNullOrEmpty(this.architecture))
                {
                    this.architecture = this.GetArchitecture();
                }

                return this.architecture;
            } 
        }

	    /// <summary>
	    /// Parses the number after the prefix. For "Service Pack 2" the substring starts one
	    /// character early, at " 2", which int.TryParse still accepts because its default style
	    /// allows leading white space, so the result is 2. A null or empty string, a string without
	    /// the exact case-sensitive prefix, or a non-numeric tail gives 0.
	    /// </summary>
	    public int GetServicePackVersion()
        {
            int servicePackVersion = 0;
            if (string.IsNullOrEmpty(this.ServicePack) || 
                !this.ServicePack.StartsWith(ServicePackInfoPrefix) || 
                !int.TryParse(this.ServicePack.Substring(ServicePackInfoPrefix.Length - 1), out servicePackVersion))
            {
                return 0;
            }

            return servicePackVersion;
        }

	    public string GetProgramFilesPath()
	    {
	        return Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles);
	    }

	    public string GetProgramFilesx86Path()
	    {
	        return Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86);
	    }

	    /// <summary>
	    /// Reads ProductType from the first Win32_OperatingSystem instance; the value 1 sets
	    /// isWorkStation to true and any other value sets it to false. Any exception, including an
	    /// empty instance collection or a missing or null property value, returns false with
	    /// isWorkStation false. Callers must check the return value before trusting the out value.
	    /// </summary>
	    public bool TryCheckIsWorkStation(out bool isWorkStation)
	    {
            try
            {
                using (var querySearch = new ManagementClass(Win32OperatingSystemClass))
                {
                    using (var queryCollection = querySearch.GetInstances())
                    {
                        using (var enumerator = queryCollection.GetEnumerator())
                        {
                            if (!enumerator.MoveNext())
                            {
                                // An empty instance collection is turned into an exception so that
                                // the catch below reports it as a failure.
                                throw new InvalidOperationException(Win32OperatingSystemClassRetrievalError);
                            }

                            using (var managementObject = enumerator.Current)
                            {
                                var productType = (uint)managementObject.Properties["ProductType"].Value;
                                isWorkStation = productType == 1;
                            }
                        }
                    }
                }

                return true;
            }
            catch (Exception)
            {
                isWorkStation = false;

                return false;
            }
	    }

        private string GetName()
        {
            var osName = this.GetWindowsNTKeyValue(OperatingSystem.ProductNameValue, GetWindowsProductNameErrorMessage);

            return osName;
        }

        private string GetWindowsNTKeyValue(string value, string errorMessage)
        {
            // The as-string cast treats a value that is not a string the same as an absent value,
            // so both lead to the exception.
            var windowsNTVersion = this.registryOperator.GetValue(WindowsNTKeyPath, value) as string;
            if (string.IsNullOrEmpty(windowsNTVersion))
            {
                throw new InvalidOperationException(errorMessage);
            }

            return windowsNTVersion;
        }

        /// <summary>
        /// Queries WMI afresh on each call and leaves caching to the Architecture property. Only
        /// the first instance is read, and any exception, including an empty collection, yields
        /// string.Empty.
        /// </summary>
        private string GetArchitecture()
        {
            try
            {
                using (var querySearch = new ManagementClass(Win32OperatingSystemClass))
                {
                    using (var queryCollection = querySearch.GetInstances())
                    {
                        using (var enumerator = queryCollection.GetEnumerator())
                        {
                            if (!enumerator.MoveNext())
                            {
                                throw new InvalidOperationException(Win32OperatingSystemClassRetrievalError);
                            }

                            using (var managementObject = enumerator.Current)
                            {
                                var architecutre = (string)managementObject.Properties["OSArchitecture"].Value;
                                return architecutre;
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }
    }
}
