/*
 * Writes and reads real keys through RegistryOperator and its key wrapper, under a GUID-named
 * subkey of HKEY_CURRENT_USER. Dispose deletes that whole subtree after each test.
 */
using System;
using System.Linq;
using Microsoft.Win32;
using Telerik.VSX.Internal.Registry;
using Xunit;

namespace Tests.Shell
{
    /// <summary>
    /// 013's RegistryOperator and RegistryKeyWrap on the registry of the runtime (Mono keeps it
    /// in files under the user's profile).
    /// </summary>
    public class RegistryOperatorTests : IDisposable
    {
        private readonly string root = @"Software\VsxShellTests\" + Guid.NewGuid().ToString("N");

        public void Dispose()
        {
            // The false argument lets Dispose pass when a test never created the root key.
            Registry.CurrentUser.DeleteSubKeyTree(this.root, false);
        }

        [Fact]
        public void WritesReadsListsAndDeletesKeysAndValues()
        {
            var registryOperator = RegistryOperator.CurrentUser;

            // SetValue creates the root key itself, since no CreateSubKey call comes before it.
            registryOperator.SetValue(this.root, "Name", "value");
            registryOperator.SetValue(this.root, "Count", 3);
            registryOperator.CreateSubKey(this.root + @"\Child");

            Assert.Equal("value", registryOperator.GetValue(this.root, "Name"));
            // The int is stored as a number and comes back boxed as an int, so it compares equal
            // to 3.
            Assert.Equal(3, registryOperator.GetValue(this.root, "Count"));
            Assert.Null(registryOperator.GetValue(this.root, "Absent"));
            // Key names are case-insensitive (Mono keeps them in lower case).
            Assert.Equal(new[] { "child" }, registryOperator.GetSubKeyNames(this.root).Select(n => n.ToLowerInvariant()).ToArray());

            // DeleteSubKey takes the child name first and the parent path second.
            registryOperator.DeleteSubKey("Child", this.root);
            Assert.Empty(registryOperator.GetSubKeyNames(this.root));
        }

        [Fact]
        public void MissingKeysGiveNullOrEmpty()
        {
            var registryOperator = RegistryOperator.CurrentUser;

            // Under a missing key, each read answers null or an empty list instead of throwing.
            Assert.Null(registryOperator.OpenSubKey(this.root + @"\Absent", false));
            Assert.Empty(registryOperator.GetSubKeyNames(this.root + @"\Absent"));
            Assert.Null(registryOperator.GetValue(this.root + @"\Absent", "Name"));
        }

        [Fact]
        public void OpenedKeyReadsAndWritesThroughTheWrapper()
        {
            var registryOperator = RegistryOperator.CurrentUser;
            registryOperator.CreateSubKey(this.root + @"\Installs\2013.1");

            // Writable is true because the wrapper's SetValue below writes through this key.
            var key = registryOperator.OpenSubKey(this.root, true);
            key.SetValue("Path", @"C:\Program Files\Vendor", RegistryValueKind.String);
            var installs = key.OpenSubKey("Installs", false);

            Assert.Equal(@"C:\Program Files\Vendor", key.GetValue("Path"));
            Assert.Equal(RegistryValueKind.String, key.GetValueKind("Path"));
            // Subkey names come back as created; here that is the one version-named child made at
            // the start of the test.
            Assert.Equal(new[] { "2013.1" }, installs.GetSubKeyNames());
            Assert.Null(installs.OpenSubKey("Absent", false));
            key.Close();
        }
    }
}
