/*
 * Runs a function through the Visual Studio task scheduler service at UI-thread background
 * priority and blocks until its result is available.
 */
namespace Telerik.VSX.Shell
{
	using System;
	using Microsoft.VisualStudio.Shell;
	using Microsoft.VisualStudio.Shell.Interop;

	internal class VSTaskScheduler : TaskScheduler
	{
		public override T ExecuteTask<T>(Func<T> func)
		{
			IVsTaskSchedulerService vsTaskSchedulerService = Package.GetGlobalService(typeof(SVsTaskSchedulerService)) as IVsTaskSchedulerService;
			// GetResult returns an object, and the dynamic cast converts it to T at run time.
			return (dynamic)VsTaskLibraryHelper.CreateAndStartTask(vsTaskSchedulerService, VsTaskRunContext.UIThreadBackgroundPriority, VsTaskLibraryHelper.CreateTaskBody(() => func())).GetResult();
		}
	}
}
