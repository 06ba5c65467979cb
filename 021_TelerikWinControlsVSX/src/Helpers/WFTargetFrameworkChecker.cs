using System;

using Telerik.VSX.Internal;
using Telerik.VSX.Internal.Helpers;
using Telerik.VSX.ProjectManagement;

namespace Telerik.WinControls.VSX.Helpers
{
     /// <summary>
     /// Provides methods useful for target framework checking.
     /// </summary>
     public class WFTargetFrameworkChecker
     {
          /// <summary>
          /// The framework an assembly was built for comes from its version's Revision. Targets
          /// below 4.0 accept only 2.0 builds, and targets of 4.0 or later accept only 4.0 builds.
          /// Any other build returns false, so a 3.5 target with a 4.0 build also returns false.
          /// </summary>
          public static bool CheckAssemblyMatchesFramework(Version assemblyVersion, Version targetFramework)
          {
               Version assemblyFrameworkVersion = TargetFrameworkVersionConverter.FromRevision(assemblyVersion.Revision);

               //for target framework lower than .Net 4.0 (3.5, 3.0 and 2.0), we should take the .Net 2.0 distributions
               if (targetFramework < TargetFrameworkConstants.Net40Version && assemblyFrameworkVersion == TargetFrameworkConstants.Net20Version)
               {
                    return true; //for .Net 3.5 and lower we should take only .Net 2.0 distributions
               }
               // for .Net 4.0 and higher we should take only .Net 4.0 distributions
               else if (targetFramework >= TargetFrameworkConstants.Net40Version && assemblyFrameworkVersion == TargetFrameworkConstants.Net40Version)
               {
                    return true;
               }

               return false;
          }
     }
}
