// Stands in for the service provider that Visual Studio hands to a package when it sites it
// (OLE IServiceProvider), and for its asynchronous service provider.
namespace DevEnv
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.InteropServices;
    using System.Threading.Tasks;
    using Microsoft.VisualStudio.Shell.Interop;
    using OleServiceProvider = Microsoft.VisualStudio.OLE.Interop.IServiceProvider;

    /// <summary>
    /// Services of the stand-in shell, keyed by the GUID of the type a caller asks with.
    /// </summary>
    public class ServiceContainer : OleServiceProvider, IServiceProvider,
        Microsoft.VisualStudio.Shell.IAsyncServiceProvider,
        Microsoft.VisualStudio.Shell.Interop.COMAsyncServiceProvider.IAsyncServiceProvider
    {
        private const int E_NOINTERFACE = unchecked((int)0x80004002);

        private readonly Dictionary<Guid, object> services = new Dictionary<Guid, object>();

        /// <summary>
        /// Offers the service under the GUID of each type given (a service type and the interfaces callers ask with).
        /// </summary>
        public void Add(object service, params Type[] serviceTypes)
        {
            foreach (var serviceType in serviceTypes)
            {
                this.services[serviceType.GUID] = service;
            }
        }

        public object GetService(Type serviceType)
        {
            object service;
            this.services.TryGetValue(serviceType.GUID, out service);
            return service;
        }

        public int QueryService(ref Guid guidService, ref Guid riid, out IntPtr ppvObject)
        {
            ppvObject = IntPtr.Zero;
            object service;
            if (!this.services.TryGetValue(guidService, out service))
            {
                return E_NOINTERFACE;
            }

            ppvObject = Marshal.GetIUnknownForObject(service);
            return 0;
        }

        public Task<object> GetServiceAsync(Type serviceType)
        {
            return Task.FromResult(this.GetService(serviceType));
        }

        IVsTask Microsoft.VisualStudio.Shell.Interop.COMAsyncServiceProvider.IAsyncServiceProvider.QueryServiceAsync(ref Guid guidService)
        {
            throw new NotImplementedException();
        }
    }
}
