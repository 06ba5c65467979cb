/*
 * Tests the newer-version notification and the download it starts, against the services fixture's
 * folder of served releases. The constructor points the user's download folder at a fresh
 * temporary folder through the saved user settings. It then writes the installed release there as
 * a folder with a generated identifier assembly. AddRelease puts a newer release on the served
 * side as a real archive, a file that is no archive, or only a listed name. The nested subclasses
 * plug a product, settings kept in memory, a searcher of Bin folders and scripted user answers
 * into the package's retriever and acquirer. As a result, executing the accept command runs
 * sign-in, download and unpacking to the end before it returns. Dispose removes what a test added
 * and puts the settings file back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using System.Threading;
using System.Threading.Tasks;
using Telerik.VSX.DistributionListing;
using Telerik.VSX.DistributionListing.DistributionDiscovery;
using Telerik.VSX.Helpers;
using Telerik.VSX.Helpers.AutoUpdateSettingsManagement;
using Telerik.VSX.Internal.Assembly;
using Telerik.VSX.LatestVersionProcessing;
using Telerik.VSX.LatestVersionProcessing.UI;
using Telerik.VSX.NotificationRetrievers;
using Telerik.VSX.Notifications.Serialization.SolutionUpdateManagement;
using Telerik.VSX.Notifications.ViewModels;
using Telerik.VSX.Notifications.ViewModels.Immutable;
using Telerik.VSX.UserSettings;
using Telerik.VSX.VSDispatcher;
using Telerik.VSX.WebServices;
using Telerik.VSX.WebServices.DownloadsService.DataModels;
using Telerik.VSX.WizardEngine.Helpers;
using Telerik.WebSite.DataContracts;
using Tests.Package;
using Tests.WebServices;
using Xunit;

namespace Tests.Notifications
{
    /// <summary>
    /// The solution-open notifications and the download of the latest release, against the
    /// services stand-in: the user's download folder is a temporary one (set in the user's
    /// settings file, kept and put back afterwards) holding the installed release 2024.1.312.
    /// </summary>
    [Collection(ServicesCollection.Name)]
    public sealed class NotificationsTests : IDisposable
    {
        /// <summary>
        /// Equal to the server fixture's latest version, so unless AddRelease adds one, the server
        /// offers nothing newer; NoNewerReleaseOnTheServer relies on this.
        /// </summary>
        private const string InstalledVersion = ServicesFixture.LatestVersion;
        /// <summary>
        /// Must compare above InstalledVersion for the server to offer it as a newer release.
        /// </summary>
        private const string NewerVersion = "2024.3.500";
        /// <summary>
        /// Name of the assembly the Searcher looks for in Bin. WriteDistribution emits it as
        /// Controls.dll, stamped with the release's version.
        /// </summary>
        private const string IdentifierAssembly = "Controls";

        /// <summary>
        /// Its bytes are kept before the constructor saves new user settings. Dispose writes them
        /// back, or deletes the file, so the machine's own settings survive the tests.
        /// </summary>
        private static readonly string SettingsFile = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), @"Telerik\Settings.xml");

        private readonly ServicesFixture services;
        private readonly PackageHostFixture package;
        private readonly string downloadFolder;
        private readonly string workFolder;
        private readonly byte[] savedSettings;
        /// <summary>
        /// Folders AddRelease creates under the services fixture's shared releases folder. They lie
        /// outside workFolder, so Dispose deletes them one by one so the next test's server offers
        /// only the installed version.
        /// </summary>
        private readonly List<string> addedReleases = new List<string>();

        public NotificationsTests(ServicesFixture services, PackageHostFixture package)
        {
            this.services = services;
            this.package = package;
            // xUnit builds the class anew for each test, so each test gets its own GUID-named work
            // folder holding the downloads and archive contents.
            this.workFolder = Path.Combine(Path.GetTempPath(), "vsx-notif-" + Guid.NewGuid().ToString("N"));
            this.downloadFolder = Path.Combine(this.workFolder, "Downloads");
            Directory.CreateDirectory(this.downloadFolder);

            // Null records that no file existed, which tells Dispose to delete rather than
            // restore.
            this.savedSettings = File.Exists(SettingsFile) ? File.ReadAllBytes(SettingsFile) : null;
            var settings = new Telerik.UserSettings.Data.UserSettingCollection();
            settings.UserSettings.Add(new Telerik.UserSettings.Data.UserSetting { Id = "DownloadFolderPath", Value = this.downloadFolder });
            Telerik.UserSettings.Data.UserSettingsRepository.GetInstance().SaveUserSettings(settings);

            // The release the user has: unpacked earlier into the download folder.
            WriteDistribution(Path.Combine(this.downloadFolder, "UI.WinForms." + InstalledVersion), InstalledVersion);
            // Called after writing the assembly so the searchers read the release just written,
            // not data kept from an earlier test.
            AssemblyWrapFactory.Instance.Invalidate();

            // The processes raise their events on threads of their own, not on a test's context.
            SynchronizationContext.SetSynchronizationContext(null);
        }

        public void Dispose()
        {
            // Releases first, then the settings file, and the work folder last; the test fails in
            // Dispose if a folder is missing.
            foreach (var release in this.addedReleases)
            {
                Directory.Delete(release, true);
            }

            if (this.savedSettings == null)
            {
                File.Delete(SettingsFile);
            }
            else
            {
                File.WriteAllBytes(SettingsFile, this.savedSettings);
            }

            Directory.Delete(this.workFolder, true);
        }

        /// <summary>
        /// Through the package: the stand-in opens the package fixture's solution (its Suite
        /// project uses the suite) while the services stand-in serves a release newer than every
        /// one on this machine; the package's solution-open notifications hold the newer-version
        /// model. No sign-in is stored, so the subscription notifications show nothing.
        /// </summary>
        [Fact]
        public async Task SolutionOpened_NewerReleaseOnTheServer_IsAmongThePackagesNotifications()
        {
            // true without otherContent makes AddRelease zip a real distribution.
            this.AddRelease(NewerVersion, true);

            // Opening the solution and asking for notifications both run on the package host's UI
            // thread. Each notification comes back as its own task, and WhenAll awaits them off
            // that thread and gathers their results into one array.
            var tasks = this.package.OnUiThread(() =>
            {
                this.package.Host.OpenSolution(Path.Combine(this.package.Folder, "Jobs.sln"));
                return this.package.Package.GetOnSolutionOpenedNotifications();
            });
            var notifications = await Task.WhenAll(tasks);

            // Assert.Single checks there is exactly one newer-version model and returns it for the
            // following asserts.
            var newerVersion = Assert.Single(notifications.OfType<NewerVersionNotificationViewModel>());
            Assert.True(newerVersion.ShouldShow);
            Assert.Equal(ServicesFixture.ProductCode, newerVersion.ProductCode);
            Assert.Equal(NewerVersion, newerVersion.NewerVersion.Version);
            // Single throws if a model is absent, so both subscription models must be present even
            // though they are hidden.
            Assert.False(notifications.OfType<ExpiringSubscriptionsNotificationViewModel>().Single().ShouldShow);
            Assert.False(notifications.OfType<ExpiredSubscriptionsNotificationViewModel>().Single().ShouldShow);
        }

        [Fact]
        public void NewerVersionNotificationAccepted_ReleaseIsDownloadedAndUnpackedWhereTheSearchersFindIt()
        {
            this.AddRelease(NewerVersion, true);
            var user = new Product();
            // The retriever's LocalVersions searches the download folder, which at this point
            // holds only the installed release.
            var retriever = new Retriever(user);

            var notification = retriever.GetViewModel();
            Assert.IsType<NewerVersionNotificationViewModel>(notification);
            // The AtOnce dispatcher and the blocking Run overrides make Execute return only after
            // sign-in, download and unpacking have ended, so the state read below is final.
            notification.AcceptCommand.Execute(null);

            var acquirer = retriever.Acquirer;
            Assert.True(acquirer.Succeeded);
            Assert.Empty(acquirer.Errors);
            // The credentials the user typed are kept once the service accepted them.
            Assert.Equal("user@example.com", acquirer.Login.Stored.Name);
            Assert.Equal(NewerVersion, acquirer.OfferedRelease.Version.SemanticVersion);
            // ChooseDownloadFile took the release's first file; its URL ends with the archive name
            // AddRelease wrote.
            Assert.EndsWith("/files/UI.WinForms." + NewerVersion + ".zip", acquirer.OfferedRelease.Files.Single().DownloadUrl);
            // The archive is unpacked into a folder named like the installed one, with the
            // generated Controls.dll under Bin.
            Assert.True(File.Exists(Path.Combine(this.downloadFolder, "UI.WinForms." + NewerVersion, "Bin", IdentifierAssembly + ".dll")));

            // The distribution searchers now find the new release in the download folder, so it
            // is the latest local version and no newer-version notification remains.
            AssemblyWrapFactory.Instance.Invalidate();
            // "2024.3.500" plus ".0" gives Version 2024.3.500.0, the four-part version
            // WriteDistribution stamped on the downloaded assembly.
            Assert.Equal(new Version(NewerVersion + ".0"), new LocalVersions(user).GetLatestLocalVersion());
            // A fresh retriever compares the server's release with the new local one and finds
            // nothing newer; DummyNotificationViewModel stands for no notification.
            Assert.IsType<DummyNotificationViewModel>(new Retriever(user).GetViewModel());
        }

        [Fact]
        public void NoNewerReleaseOnTheServer_GivesNoNotification()
        {
            // The server's latest release is the installed one.
            var notification = new Retriever(new Product()).GetViewModel();

            Assert.IsType<DummyNotificationViewModel>(notification);
            Assert.False(notification.ShouldShow);
        }

        [Fact]
        public void ReleaseFileMissingOnTheServer_DownloadFailsAndLeavesNothingBehind()
        {
            // Only files.txt names the archive, so the server lists a file it cannot serve and the
            // download gets a 404.
            this.AddRelease(NewerVersion, false);
            var retriever = new Retriever(new Product());

            retriever.GetViewModel().AcceptCommand.Execute(null);

            var acquirer = retriever.Acquirer;
            Assert.False(acquirer.Succeeded);
            // Exactly one warning was shown, and its text carries the 404 status.
            Assert.Contains("404", Assert.Single(acquirer.Errors));
            // Only the installed release's folder remains, so the failed download left no partial
            // folder behind.
            Assert.Equal(new[] { Path.Combine(this.downloadFolder, "UI.WinForms." + InstalledVersion) }, Directory.GetDirectories(this.downloadFolder));
        }

        [Fact]
        public void ReleaseFileIsNoArchive_UnpackingFailsAndLeavesNothingBehind()
        {
            // The file downloads, but its text content is no zip, so the failure comes at
            // unpacking and its message is the general one.
            this.AddRelease(NewerVersion, true, "not an archive");
            var retriever = new Retriever(new Product());

            retriever.GetViewModel().AcceptCommand.Execute(null);

            var acquirer = retriever.Acquirer;
            Assert.False(acquirer.Succeeded);
            Assert.Equal("The download did not succeed.", Assert.Single(acquirer.Errors));
            Assert.Equal(new[] { Path.Combine(this.downloadFolder, "UI.WinForms." + InstalledVersion) }, Directory.GetDirectories(this.downloadFolder));
        }

        /// <summary>
        /// Adds a release to the served folder: its archive holding a distribution, an archive of
        /// other content, or (without a file) only its name in files.txt.
        /// </summary>
        private void AddRelease(string version, bool withFile, string otherContent = null)
        {
            var fileName = "UI.WinForms." + version + ".zip";
            // Releases are served from ReleasesFolder/ProductCode/version; CreateDirectory also
            // succeeds when the folder already exists.
            var folder = Directory.CreateDirectory(Path.Combine(this.services.ReleasesFolder, ServicesFixture.ProductCode, version)).FullName;
            // Recorded before anything is written, so Dispose removes the folder even if writing
            // throws.
            this.addedReleases.Add(folder);
            if (!withFile)
            {
                // Then the folder holds no file under the listed name.
                File.WriteAllText(Path.Combine(folder, "files.txt"), fileName);
            }
            else if (otherContent != null)
            {
                File.WriteAllText(Path.Combine(folder, fileName), otherContent);
            }
            else
            {
                // The content folder lies in workFolder and goes with it. CreateFromDirectory
                // leaves out the folder's own name, so Bin sits at the archive's root.
                var content = Path.Combine(this.workFolder, "content-" + version);
                WriteDistribution(content, version);
                ZipFile.CreateFromDirectory(content, Path.Combine(folder, fileName));
            }
        }

        /// <summary>
        /// A distribution folder: its identifier assembly, of the given version, in Bin.
        /// </summary>
        private static void WriteDistribution(string folder, string version)
        {
            var bin = Directory.CreateDirectory(Path.Combine(folder, "Bin")).FullName;
            // "2024.3.500" becomes Version 2024.3.500.0, since the version string has only three
            // parts.
            var name = new AssemblyName(IdentifierAssembly) { Version = new Version(version + ".0") };
            // AssemblyBuilderAccess.Save emits into the bin folder. The assembly holds one empty
            // module, so its name and version are all it carries.
            var assembly = AppDomain.CurrentDomain.DefineDynamicAssembly(name, AssemblyBuilderAccess.Save, bin);
            // The module's file name equals the name given to Save, so manifest and module are
            // written as one Controls.dll.
            assembly.DefineDynamicModule(IdentifierAssembly, IdentifierAssembly + ".dll");
            assembly.Save(IdentifierAssembly + ".dll");
        }

        /// <summary>
        /// Wraps one ProductInfo so the retriever and its LocalVersions share the same product and
        /// product code.
        /// </summary>
        private class Product
        {
            public ProductInfo ProductInfo { get; } = new WinFormsInfo();

            private class WinFormsInfo : ProductInfo
            {
                public WinFormsInfo()
                    : base("WinForms controls", ServicesFixture.ProductCode, null, "Update available", "A newer version is available.")
                {
                }
            }
        }

        /// <summary>
        /// The product's local latest version over its distribution searcher, as the package
        /// makes it.
        /// </summary>
        private class LocalVersions : LocalLatestVersionRetriever
        {
            private readonly Product product;

            public LocalVersions(Product product)
            {
                this.product = product;
                // Built once, so every CreateDistributionSearcher call returns the same searcher.
                this.Searcher = new Searcher();
            }

            public DistributionSearcher Searcher { get; }

            protected override DistributionSearcher CreateDistributionSearcher() => this.Searcher;

            protected override ProductInfo CreateProductInfo() => this.product.ProductInfo;

            protected override GeneralUserSettings CreateUserSettings() => new Settings();
        }

        private class Searcher : DistributionSearcher
        {
            private readonly DistributionSearchInfo searchInfo = new DistributionSearchInfo
            {
                ProductInstallationKeyName = "NotInstalledProduct",
                BinaryFileFolderNames = { "Bin" },
                DistributionIdentifierAssemblyNames = { IdentifierAssembly },
            };

            /// <summary>
            /// Each get builds a new factory over the same search info.
            /// </summary>
            internal override DistributionTokenFactory DistributionTokenFactory => new TokenFactory(this.searchInfo);

            /// <summary>
            /// Null: no assembly outside the searched folders has been picked.
            /// </summary>
            internal override string LastSelectedMiscDistributionPath => null;

            protected override DistributionSearchInfo SearchInfo => this.searchInfo;
        }

        private class TokenFactory : DistributionTokenFactory
        {
            public TokenFactory(DistributionSearchInfo searchInfo)
                : base(searchInfo)
            {
            }

            protected override string DistributionName => "WinForms controls";

            protected override string GetDistributionTitle(AssemblyWrap assemblyWrap, DistributionKind kind, DistributionConfiguration configuration)
            {
                // The title is the assembly's version, such as "2024.3.500.0", instead of a
                // product name.
                return assemblyWrap.AssemblyName.Version.ToString();
            }
        }

        /// <summary>
        /// The user's settings for the product: online checks allowed, kept in memory.
        /// </summary>
        private class Settings : GeneralUserSettings
        {
            public override string LastSelectedMiscAssembly { get; set; }

            /// <summary>
            /// An interval of 1 and ShouldCheckForOnlineUpdates true let the retriever ask the
            /// server on every test.
            /// </summary>
            public override int PerProductUpdateCheckInterval { get; set; } = 1;

            public override bool ShouldCheckForOnlineUpdates { get; set; } = true;

            public override bool ShouldUseInternalBuilds { get; set; }

            /// <summary>
            /// Loading gives an empty collection and saving does nothing, so these settings never
            /// touch the settings file.
            /// </summary>
            protected override Telerik.UserSettings.Data.UserSettingCollection LoadSettings()
            {
                return new Telerik.UserSettings.Data.UserSettingCollection();
            }

            protected override void SaveSettings(Telerik.UserSettings.Data.UserSettingCollection userSettings)
            {
            }
        }

        private class UnsavedUpdateChecks : UpdateCheckSettings
        {
            /// <summary>
            /// Nothing is written, so update-check records stay in memory for the one retriever.
            /// </summary>
            public override void Save()
            {
            }
        }

        /// <summary>
        /// The package's newer-version retriever; its notification's action starts an acquirer
        /// whose views are answered as the user would, and whose dispatcher runs at once.
        /// </summary>
        private class Retriever : NewerVersionNotificationViewModelRetriever
        {
            private readonly LocalVersions localVersions;

            public Retriever(Product product)
                : this(new LocalVersions(product))
            {
            }

            /// <summary>
            /// Chained so the same LocalVersions goes to the base and is kept for
            /// GetLatestReleaseAsyncAction; its settings and product code feed
            /// OnlineUpdateSettings.
            /// </summary>
            private Retriever(LocalVersions localVersions)
                : base(true, localVersions, ProductsService.Instance, new OnlineUpdateSettings(localVersions.UserSettings, new UnsavedUpdateChecks(), localVersions.ProductInfo.ProductCode))
            {
                this.localVersions = localVersions;
            }

            /// <summary>
            /// Given to each UserAcquirer, whose AskForCredentials answers with it.
            /// </summary>
            public string Password { get; set; } = "secret";

            public StoredLogin StoredLogin { get; } = new StoredLogin();

            public UserAcquirer Acquirer { get; private set; }

            /// <summary>
            /// Each call makes a new UserAcquirer and exposes it as Acquirer; the returned action
            /// is the acquisition the accept command runs.
            /// </summary>
            protected override Action GetLatestReleaseAsyncAction(Release release)
            {
                this.Acquirer = new UserAcquirer(this.localVersions.ProductInfo, release, this.StoredLogin, this.Password);
                return this.Acquirer.GetLatestReleaseAsync;
            }
        }

        /// <summary>
        /// Keeps the login in memory; ClearLoginData sets it to null, so ReadLoginData then gives
        /// null.
        /// </summary>
        internal class StoredLogin : ILoginDataPersister
        {
            public UserCredential Stored { get; set; }

            public void SaveLoginData(string username, string password) => this.Stored = new UserCredential { Name = username, Password = password };

            public UserCredential ReadLoginData() => this.Stored;

            public void ClearLoginData() => this.Stored = null;
        }

        private class Warnings : MessageBoxHelper
        {
            public List<string> Shown { get; } = new List<string>();

            /// <summary>
            /// Warnings are collected instead of shown; the acquirer exposes them as Errors.
            /// </summary>
            public override void ShowWarning(string message, string title) => this.Shown.Add(message);
        }

        private class AtOnce : IVSDispatcher
        {
            /// <summary>
            /// Runs the method on the calling thread before returning. An exception it throws
            /// arrives wrapped in TargetInvocationException.
            /// </summary>
            public void BeginInvoke(Delegate method, params object[] args) => method.DynamicInvoke(args);
        }

        /// <summary>
        /// The acquirer with the user at its views: signs in with the given password, takes the
        /// first file and accepts its licence agreement, and waits out each process. Its
        /// dispatcher runs the queued steps at once, so they have ended when the notification's
        /// action returns.
        /// </summary>
        internal class UserAcquirer : LatestVersionAcquirer
        {
            private readonly string password;
            private readonly Warnings warnings;

            public UserAcquirer(ProductInfo productInfo, Release release, ILoginDataPersister login, string password)
                : this(productInfo, release, login, password, new Warnings())
            {
            }

            private UserAcquirer(ProductInfo productInfo, Release release, ILoginDataPersister login, string password, Warnings warnings)
                : base(productInfo, release, login, warnings, new AtOnce())
            {
                this.password = password;
                this.warnings = warnings;
                // The cast throws unless the persister is a StoredLogin, which Retriever always
                // passes.
                this.Login = (StoredLogin)login;
            }

            public StoredLogin Login { get; }

            public Release OfferedRelease { get; private set; }

            public bool Succeeded { get; private set; }

            public List<string> Errors => this.warnings.Shown;

            protected override UserCredential AskForCredentials()
            {
                // Always the same user name, with the retriever's password.
                return new UserCredential { Name = "user@example.com", Password = this.password };
            }

            protected override DownloadFile ChooseDownloadFile(Release release)
            {
                this.OfferedRelease = release;
                // Records the offered release for the asserts; First throws if the release lists
                // no files.
                return release.Files.First();
            }

            protected override void RunWhileContactingServer(IMonitoredProcess process)
            {
                // Subscribed before Start, so a process that completes at once still sets the
                // event.
                using (var completed = new ManualResetEventSlim())
                {
                    process.Complete += (s, e) => completed.Set();
                    process.Start();
                    // Blocks the calling thread; after 60 seconds without Complete the test fails
                    // with this message.
                    Assert.True(completed.Wait(60000), "The server did not answer.");
                }
            }

            protected override CompleteEventArgs RunWhileDownloading(IRevertibleTrackableMonitoredProcess process)
            {
                CompleteEventArgs outcome = null;
                using (var completed = new ManualResetEventSlim())
                {
                    process.Complete += (s, e) =>
                    {
                        // The cast throws if Complete is raised with other arguments.
                        outcome = (CompleteEventArgs)e;
                        completed.Set();
                    };
                    process.Start();
                    Assert.True(completed.Wait(60000), "The download did not complete.");
                }

                // Only DownloadSuccessEventArgs counts as success; a 404 or an archive that cannot
                // be unpacked leaves it false. The outcome goes back to the base either way.
                this.Succeeded = outcome is DownloadSuccessEventArgs;
                return outcome;
            }
        }
    }
}
