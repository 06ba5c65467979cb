// Stands in for Visual Studio's task scheduler service (SVsTaskSchedulerService): it hands out
// the host's JoinableTaskContext, which the shell's ThreadHelper takes as Visual Studio's own.
namespace DevEnv
{
    using System.Threading.Tasks;
    using Microsoft.VisualStudio.Shell.Interop;
    using Microsoft.VisualStudio.Threading;

    public partial class TaskSchedulerService : IVsTaskSchedulerService, IVsTaskSchedulerService2
    {
        private readonly JoinableTaskContext context;

        public TaskSchedulerService(JoinableTaskContext context)
        {
            this.context = context;
        }

        public object GetAsyncTaskContext()
        {
            return this.context;
        }

        public object GetTaskScheduler(uint context)
        {
            return TaskScheduler.Default;
        }
    }
}
