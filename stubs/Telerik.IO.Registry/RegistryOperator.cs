// Stand-in for Telerik.IO.Registry.RegistryOperator of the vendor's registry helper: reads through
// Microsoft.Win32.Registry (Mono keeps its registry in files).
using Microsoft.Win32;

namespace Telerik.IO.Registry
{
    public class RegistryOperator : IRegistryOperator
    {
        private readonly RegistryKey root;

        public RegistryOperator(RegistryKey root)
        {
            this.root = root;
        }

        public static IRegistryOperator CurrentUser
        {
            get { return new RegistryOperator(Microsoft.Win32.Registry.CurrentUser); }
        }

        public object GetValue(string keyPath, string valueName)
        {
            using (var key = this.root.OpenSubKey(keyPath, false))
            {
                return key == null ? null : key.GetValue(valueName);
            }
        }
    }
}
