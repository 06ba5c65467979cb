/*
 * Holds shared string keys for page, toolbox and target framework settings, framework names, and
 * Version values. The strings are compile-time constants, so other assemblies get the values
 * copied in when they build. The Version fields are static readonly and are compared by value
 * through Version's ordering.
 */
using System;
using System.Collections.Generic;

namespace Telerik.VSX.Internal
{
    public class TargetFrameworkConstants
    {
        /// <summary>
        /// In MSBuild, TargetFramework holds the short form such as "net6.0", and
        /// TargetFrameworkMoniker holds the long form such as ".NETFramework,Version=v4.8".
        /// </summary>
        public const string TargetFrameworkPropertyName = "TargetFramework";

        /// <summary>
        /// Each key's value is its field name without the Key suffix, e.g. ShouldShowNet48PageKey
        /// is "ShouldShowNet48Page".
        /// </summary>
        public const string ShouldShowNet20PageKey = "ShouldShowNet20Page";
        public const string ShouldShowNet35PageKey = "ShouldShowNet35Page";
        public const string ShouldShowNet40PageKey = "ShouldShowNet40Page";
        public const string ShouldShowNet462PageKey = "ShouldShowNet462Page";
        public const string ShouldShowNet45PageKey = "ShouldShowNet45Page";
        public const string ShouldShowNet48PageKey = "ShouldShowNet48Page";
        public const string ShouldShowNetCorePageKey = "ShouldShowNetCorePage";
        public const string ShouldShowNet50PageKey = "ShouldShowNet50Page";
        public const string ShouldShowNet60PageKey = "ShouldShowNet60Page";
        public const string ShouldShowNet70PageKey = "ShouldShowNet70Page";
        public const string ShouldShowNet80PageKey = "ShouldShowNet80Page";

        public const string Net20TargetFrameworkKey = "Net20TargetFramework";
        public const string Net35TargetFrameworkKey = "Net35TargetFramework";
        public const string Net40TargetFrameworkKey = "Net40TargetFramework";
        public const string Net45TargetFrameworkKey = "Net45TargetFramework";
        public const string Net462TargetFrameworkKey = "Net462TargetFramework";
        public const string Net48TargetFrameworkKey = "Net48TargetFramework";
        public const string NetMaximumTargetFrameworkKey = "NetMaximumTargetFramework";

        /// <summary>
        /// These are full names in the long moniker format, with identifier and version separated
        /// by a comma. Net30 has a full name here but no page key or toolbox key of its own.
        /// </summary>
        public const string Net20TargetFrameworkFullName = ".NETFramework,Version=v2.0";
        public const string Net30TargetFrameworkFullName = ".NETFramework,Version=v3.0";
        public const string Net35TargetFrameworkFullName = ".NETFramework,Version=v3.5";
        public const string Net40TargetFrameworkFullName = ".NETFramework,Version=v4.0";
        public const string Net45TargetFrameworkFullName = ".NETFramework,Version=v4.5";
        public const string Net462TargetFrameworkFullName = ".NETFramework,Version=v4.6.2";
        public const string Net48TargetFrameworkFullName = ".NETFramework,Version=v4.8";

        /// <summary>
        /// ShouldUpdateToolBox and the two ToolBox keys after it are not tied to one framework,
        /// unlike the per-version flags before them.
        /// </summary>
        public const string ShouldUpdateToolBoxWithNet20Key = "ShouldUpdateToolBoxWithNet20";
        public const string ShouldUpdateToolBoxWithNet35Key = "ShouldUpdateToolBoxWithNet35";
        public const string ShouldUpdateToolBoxWithNet40Key = "ShouldUpdateToolBoxWithNet40";
        public const string ShouldUpdateToolBoxWithNet45Key = "ShouldUpdateToolBoxWithNet45";
        public const string ShouldUpdateToolBoxWithNet462Key = "ShouldUpdateToolBoxWithNet462";
        public const string ShouldUpdateToolBoxWithNet48Key = "ShouldUpdateToolBoxWithNet48";
        public const string ShouldUpdateToolBox = "ShouldUpdateToolBox";
        public const string ToolBoxTargetFrameworkVersionKey = "ToolBoxTargetFrameworkVersion";
        public const string ToolBoxUseNoXamlKey = "ToolBoxUseNoXaml";

        public const string ShouldShowUpdateToolBoxPageKey = "ShouldShowUpdateToolBoxPage";

        public const string TargetFrameworkMonikerPropertyName = "TargetFrameworkMoniker";
        /// <summary>
        /// Each trial postfix is its plain postfix plus ".Trial", e.g. "Net60" and "Net60.Trial".
        /// </summary>
        public const string NetCoreVersionPostfix = "NetCore";
        public const string NetCoreVersionTrialPostfix = "NetCore.Trial";
        public const string Net50VersionPostfix = "Net50";
        public const string Net50VersionTrialPostfix = "Net50.Trial";
        public const string Net60VersionPostfix = "Net60";
        public const string Net60VersionTrialPostfix = "Net60.Trial";
        public const string Net70VersionPostfix = "Net70";
        public const string Net70VersionTrialPostfix = "Net70.Trial";
        public const string Net80VersionPostfix = "Net80";
        public const string Net80VersionTrialPostfix = "Net80.Trial";

        /// <summary>
        /// These are short framework names as written in SDK-style project files, as opposed to the
        /// long full names above.
        /// </summary>
        public const string WebNetFramework60Moniker = "net6.0";
        public const string WebNetFramework70Moniker = "net7.0";
        public const string WebNetFramework80Moniker = "net8.0";

        #region TargetFrameworkVersions

        /// <summary>
        /// new Version() is 0.0, which sorts below every other version listed here.
        /// </summary>
        public static readonly Version EmptyTargetFrameworkVersion = new Version();
        public static readonly Version Net20Version = new Version("2.0");
        public static readonly Version Net30Version = new Version("3.0");
        public static readonly Version Net35Version = new Version("3.5");
        public static readonly Version Net40Version = new Version("4.0");
        public static readonly Version Net44Version = new Version("4.4");
        public static readonly Version Net45Version = new Version("4.5");
        public static readonly Version Net461Version = new Version("4.6.1");
        public static readonly Version Net462Version = new Version("4.6.2");
        public static readonly Version Net48Version = new Version("4.8");
        /// <summary>
        /// These are upper bounds for range checks. Version compares component by component and
        /// treats a missing build as lower than any build, so 4.8 &lt; 4.8.1 &lt; 4.8.99.
        /// Net40MaxVersion holds the same value as Net461Version.
        /// </summary>
        public static readonly Version Net40MaxVersion = new Version("4.6.1");
        public static readonly Version Net47MaxVersion = new Version("4.7.9");
        public static readonly Version Net48MaxVersion = new Version("4.8.99");

        /// <summary>
        /// Versions are compared as numbers, not as text, so 4.8 is below 10.0 even though "4.8"
        /// sorts after "10.0" as a string.
        /// </summary>
        public static readonly Version NetMaximumSupportedVersion = new Version("10.0");

        /// <summary>
        /// NetCore30Version equals Net30Version, and NetStandard20Version equals Net20Version, by
        /// value, so a bare Version cannot tell these families apart.
        /// </summary>
        public static readonly Version NetCore30Version = new Version("3.0");
        public static readonly Version NetCore31Version = new Version("3.1");
        public static readonly Version NetCore319Version = new Version("3.1.9");

        public static readonly Version Net50Version = new Version("5.0");
        public static readonly Version Net60Version = new Version("6.0");
        public static readonly Version Net70Version = new Version("7.0");
        public static readonly Version Net80Version = new Version("8.0");

        /// <summary>
        /// Each maximum caps its major line at x.9.9, e.g. 6.0.25 &lt;= 6.9.9 &lt; 7.0. A version
        /// such as 6.10 exceeds it, because minor 10 &gt; 9.
        /// </summary>
        public static readonly Version NetCoreMaximumSupportedVersion = new Version("3.9.9");
        public static readonly Version Net50MaximumSupportedVersion = new Version("5.9.9");
        public static readonly Version Net60MaximumSupportedVersion = new Version("6.9.9");
        public static readonly Version Net70MaximumSupportedVersion = new Version("7.9.9");

        public static readonly Version NetStandard10Version = new Version("1.0");
        public static readonly Version NetStandard11Version = new Version("1.1");
        public static readonly Version NetStandard12Version = new Version("1.2");
        public static readonly Version NetStandard13Version = new Version("1.3");
        public static readonly Version NetStandard14Version = new Version("1.4");
        public static readonly Version NetStandard15Version = new Version("1.5");
        public static readonly Version NetStandard16Version = new Version("1.6");
        public static readonly Version NetStandard20Version = new Version("2.0");
        public static readonly Version NetStandard21Version = new Version("2.1");

        /// <summary>
        /// Lists seven .NET Framework versions in ascending order. 3.0 is included, while 4.4,
        /// 4.6.1 and the Core, 5+ and Standard versions are not.
        /// </summary>
        public static readonly IEnumerable<Version> KnownFrameworks = new List<Version>
        {
            Net20Version, Net30Version, Net35Version, Net40Version, Net45Version, Net462Version, Net48Version
        };

        #endregion
    }
}
