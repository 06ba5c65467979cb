/*
 * Runs the distribution filters over small lists of tokens and compares the outcome as "version
 * kind configuration" strings, so the tests check both which tokens are kept and their order. The
 * filters used through GetFilteredItems hand back a sequence. TargetFrameworkDistributionFilter
 * and PriorityDistributionFilter change the list passed to Filter, which is why those tests filter
 * a copy. Every token comes from Token, so a test varies only version, kind and configuration, and
 * folder, name and search info follow from them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Telerik.VSX.DistributionListing.DistributionDiscovery;
using Telerik.VSX.Internal;
using Xunit;

namespace Tests.Vsx
{
    /// <summary>
    /// The filters the distribution choosers, the notifications and the wizards pick releases
    /// with. A release's version carries its target framework in the revision (.20, .40, .45...).
    /// </summary>
    public class DistributionFilterTests
    {
        /// <summary>
        /// Folder and the string argument both come from the version text, and Version is parsed
        /// from it, so "2020.1.1.40" gives folder C:\Dist\2020.1.1.40 and revision 40. Text that is
        /// not a valid version makes new Version throw. Kind defaults to InstallFolder and
        /// configuration to Commercial, the case most tests need.
        /// </summary>
        private static DistributionToken Token(string version, DistributionKind kind = DistributionKind.InstallFolder, DistributionConfiguration configuration = DistributionConfiguration.Commercial)
        {
            var searchInfo = new DistributionSearchInfo();
            searchInfo.DistributionIdentifierAssemblyNames.Add("Vendor.Controls");
            return new PathDistributionToken("C:\\Dist\\" + version, "Controls", kind, configuration, new Version(version), version, searchInfo);
        }

        /// <summary>
        /// Joins each token's Version, Kind and Configuration, e.g. "2019.3.1.40 InstallFolder
        /// Commercial". The list keeps the tokens' order, so assertions on it check order too.
        /// </summary>
        private static List<string> Describe(IEnumerable<DistributionToken> tokens)
        {
            return tokens.Select(t => t.Version + " " + t.Kind + " " + t.Configuration).ToList();
        }

        [Fact]
        public void LatestOnlyKeepsEveryTokenOfTheHighestVersionAndTheCopyLeavesTheInputAlone()
        {
            // Versions are out of order and 2020.1.1.40 appears twice, as a commercial download
            // and a trial custom build. Both must survive in input order, while every older
            // version goes.
            var tokens = new List<DistributionToken>
            {
                Token("2019.1.1.40"),
                Token("2020.1.1.40", DistributionKind.Download),
                Token("2019.3.1.40"),
                Token("2020.1.1.40", DistributionKind.Custom, DistributionConfiguration.Trial),
                Token("2018.1.1.40"),
            };

            var filtered = new LatestOnlyDistributionFilter().GetFilteredItems(tokens);

            Assert.Equal(new[] { "2020.1.1.40 Download Commercial", "2020.1.1.40 Custom Trial" }, Describe(filtered));
            // The input still holds all five tokens, so the filter built its result without
            // removing anything from the list it was given.
            Assert.Equal(5, tokens.Count);
        }

        [Fact]
        public void MinimumVersionKeepsTheMinimumItselfAndTrialToDevKeepsOnlyTheExactVersion()
        {
            // 2019.3.1.20 differs from the 2019.3.1.40 bound only in its revision. As a Version it
            // compares lower (20 < 40), so the minimum filter drops it, and the exact-version
            // filter drops it as well.
            var tokens = new List<DistributionToken> { Token("2019.1.1.40"), Token("2019.3.1.40"), Token("2020.1.1.40"), Token("2019.3.1.20") };

            var fromMinimum = new MinimumVersionDistributionFilterer(new Version("2019.3.1.40")).GetFilteredItems(tokens);
            var exact = new TrialToDevFilterer(new Version("2019.3.1.40")).GetFilteredItems(tokens);

            // The bound itself is kept, 2019.1.1.40 is dropped as lower, and the kept tokens stay
            // in input order.
            Assert.Equal(new[] { "2019.3.1.40", "2020.1.1.40" }, fromMinimum.Select(t => t.Version.ToString()));
            Assert.Equal(new[] { "2019.3.1.40" }, exact.Select(t => t.Version.ToString()));
        }

        [Fact]
        public void LatestDevSkipsNewerTrialsAndLeavesNothingWithoutADevRelease()
        {
            // The newest release here is a trial, so the latest commercial one, 2019.3.1.40, is
            // expected rather than 2020.1.1.40. 2019.1.1.40 goes for being older.
            var tokens = new List<DistributionToken>
            {
                Token("2020.1.1.40", configuration: DistributionConfiguration.Trial),
                Token("2019.3.1.40"),
                Token("2019.1.1.40"),
            };
            var trialsOnly = new List<DistributionToken> { Token("2020.1.1.40", configuration: DistributionConfiguration.Trial) };

            var latestDev = new LatestDevDistributionFilterer().GetFilteredItems(tokens);

            Assert.Equal(new[] { "2019.3.1.40 InstallFolder Commercial" }, Describe(latestDev));
            // With no commercial token at all, the filter returns an empty sequence rather than
            // null, since Assert.Empty would throw on null.
            Assert.Empty(new LatestDevDistributionFilterer().GetFilteredItems(trialsOnly));
        }

        [Fact]
        public void TargetFrameworkMatchesTheRevisionAndTakesTheNet45BuildForLaterFrameworks()
        {
            var tokens = new List<DistributionToken> { Token("2020.1.1.20"), Token("2020.1.1.40"), Token("2020.1.1.45"), Token("2020.1.1.48") };

            // Each call filters a fresh copy. Filter changes the list it gets, so without the copy
            // the .NET 2.0 pass would leave only the .20 token for the later calls.
            Func<Version, IEnumerable<string>> revisionsFor = framework =>
            {
                var list = new List<DistributionToken>(tokens);
                new TargetFrameworkDistributionFilter(framework).Filter(list);
                return list.Select(t => t.Version.Revision.ToString());
            };

            Assert.Equal(new[] { "20" }, revisionsFor(TargetFrameworkConstants.Net20Version));
            Assert.Equal(new[] { "40" }, revisionsFor(TargetFrameworkConstants.Net40Version));
            // For framework 4.8 both the .45 and the .48 builds stay, while .40 stays only for 4.0
            // and .20 only for 2.0.
            Assert.Equal(new[] { "45", "48" }, revisionsFor(new Version(4, 8)));
        }

        [Fact]
        public void PriorityPrefersCommercialOverTrialThenInstallOverDownloadOverCustom()
        {
            // Seven tokens over three versions, with one token per version expected back. For
            // 2020, InstallFolder beats Download and Custom. For 2019.3, Download beats Custom.
            // For 2019.1, the commercial Custom build beats the trial Download one, so
            // configuration is weighed before kind.
            var tokens = new List<DistributionToken>
            {
                Token("2020.1.1.40", DistributionKind.Custom),
                Token("2020.1.1.40", DistributionKind.Download),
                Token("2020.1.1.40", DistributionKind.InstallFolder),
                Token("2019.3.1.40", DistributionKind.Custom),
                Token("2019.3.1.40", DistributionKind.Download),
                Token("2019.1.1.40", DistributionKind.Download, DistributionConfiguration.Trial),
                Token("2019.1.1.40", DistributionKind.Custom),
            };

            var list = new List<DistributionToken>(tokens);
            new PriorityDistributionFilter().Filter(list);

            // Results come out newest first, as the versions stand in the input.
            Assert.Equal(
                new[] { "2020.1.1.40 InstallFolder Commercial", "2019.3.1.40 Download Commercial", "2019.1.1.40 Custom Commercial" },
                Describe(list));
        }
    }
}
