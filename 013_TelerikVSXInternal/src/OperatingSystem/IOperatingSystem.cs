using System;

namespace Telerik.VSX.Internal.OperatingSystem
{
    /// <summary>
    /// The details of the running operating system that the error reports and the SDK lookup read.
    /// </summary>
    public interface IOperatingSystem
    {
        string Name { get; }

        Version Version { get; }

        string ServicePack { get; }

        string Architecture { get; }

        string GetProgramFilesPath();

        string GetProgramFilesx86Path();
    }
}
