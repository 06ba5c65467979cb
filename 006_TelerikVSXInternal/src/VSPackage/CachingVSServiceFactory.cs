using System;
using System.Collections.Specialized;
using System.Runtime.Caching;
using System.Threading;
using System.Threading.Tasks;

namespace Telerik.VSX.Internal.VSPackage
{
    /// <summary>
    /// Process-wide cache in front of VSServiceFactory, keyed by service type. Each entry expires
    /// after 12 hours without access.
    /// </summary>
    public class CachingVSServiceFactory
    {
        private const string CacheName = "ServiceCache";

        private static readonly CachingVSServiceFactory ServiceFactory = new CachingVSServiceFactory(new VSServiceFactory());

        private readonly VSServiceFactory serviceFactory;

        private readonly MemoryCache serviceCache;
        private readonly TimeSpan cacheSlidingExpiration = TimeSpan.FromHours(12);

        private CachingVSServiceFactory(VSServiceFactory serviceFactory)
        {
            this.serviceFactory = serviceFactory;

            // A separately named cache, so its entries never mix with MemoryCache.Default. Null
            // configuration means default memory limits.
            serviceCache = new MemoryCache(CacheName, null);
        }

        public static CachingVSServiceFactory Instance
        {
            get
            {
                return ServiceFactory;
            }
        }

        /// <summary>
        /// Must run before the overloads that take no provider, because those go through the
        /// package.
        /// </summary>
        public void Initialize(IAsyncPackage package, CancellationToken cancellationToken)
        {
            this.serviceFactory.Initialize(package, cancellationToken);
        }

        /// <summary>
        /// Gets service from the global service provider without casting it to requested type.
        /// Useful for services that are implemented in managed code without interop (example: Microsoft.VisualStudio.TextManager.Interop.SVsTextManager).
        /// </summary>
        /// <typeparam name="T">The type of service to get. It has to be a class.</typeparam>
        public object GetGlobalService<T>() where T : class
        {
            // The key is only typeof(T).ToString(). All overloads for the same T therefore share
            // one entry: whichever call runs first decides the cached object, and later calls that
            // pass a different provider still get it.
            var cacheKey = this.GetCacheItemKey<T>();

            return GetOrCreate(cacheKey, () => this.serviceFactory.GetGlobalService<T>());
        }

        /// <summary>
        /// Gets service from the global service provider.
        /// </summary>
        /// <typeparam name="T">Type of service to get. It has to be a class.</typeparam>
        public object GetService<T>() where T : class
        {
            var cacheKey = this.GetCacheItemKey<T>();

            return GetOrCreate(cacheKey, () => this.serviceFactory.GetService<T>());
        }

        /// <summary>
        /// Gets service from the specified service provider.
        /// </summary>
        /// <typeparam name="T">Type of service to get.</typeparam>
        /// <param name="serviceProvider">Service provider to get service from.</param>
        public object GetService<T>(IServiceProvider serviceProvider)
        {
            var cacheKey = this.GetCacheItemKey<T>();

            return GetOrCreate(cacheKey, () => this.serviceFactory.GetService<T>(serviceProvider));
        }

        /// <summary>
        /// Gets service from the global service provider without casting it to requested type.
        /// Useful for services that are implemented in managed code without interop (example: Microsoft.VisualStudio.TextManager.Interop.SVsTextManager).
        /// </summary>
        /// <typeparam name="T">The type of service to get. It has to be a class.</typeparam>
        public async Task<object> GetGlobalServiceAsync<T>() where T : class
        {
            var cacheKey = this.GetCacheItemKey<T>();
            // A null from Get means the entry is missing or expired, so the service is fetched
            // again.
            object globalService = Get(cacheKey);

            if (globalService != null)
            {
                return globalService;
            }

            globalService = await this.serviceFactory.GetGlobalServiceAsync<T>();
            // Add does nothing if another caller cached this key meanwhile. This call still
            // returns its own instance.
            Add(cacheKey, globalService);

            return globalService;
        }

        /// <summary>
        /// Gets service from the specified service provider.
        /// </summary>
        /// <typeparam name="T">Type of service to get.</typeparam>
        /// <param name="serviceProvider">Service provider to get service from.</param>
        public async Task<object> GetServiceAsync<T>(IServiceProvider serviceProvider)
        {
            var cacheKey = this.GetCacheItemKey<T>();
            object service = Get(cacheKey);

            if (service != null)
            {
                return service;
            }

            service = await this.serviceFactory.GetServiceAsync<T>(serviceProvider);
            Add(cacheKey, service);

            return service;
        }

        public async Task<object> GetServiceAsync<T>()
        {
            var cacheKey = this.GetCacheItemKey<T>();
            object service = Get(cacheKey);

            if (service != null)
            {
                return service;
            }

            service = await this.serviceFactory.GetServiceAsync<T>();
            Add(cacheKey, service);

            return service;
        }

        /// <summary>
        /// Goes straight to the provider and is never cached.
        /// </summary>
        public int QueryService(Microsoft.VisualStudio.OLE.Interop.IServiceProvider serviceProvider, ref Guid guidService, ref Guid riid, out IntPtr ppvObject)
        {
            return this.serviceFactory.QueryService(
                serviceProvider,
                ref guidService,
                ref riid,
                out ppvObject);
        }

        /// <summary>
        /// On a miss, creates the service, stores it with the sliding policy and returns the
        /// created object. On a hit, returns the cached object.
        /// </summary>
        private object GetOrCreate(string key, Func<object> createItem)
        {
            if (!serviceCache.Contains(key))
            {
                var cachedItem = createItem.Invoke();
                var item = new CacheItem(key, cachedItem);
                var policy = GetCacheItemPolicy(cacheSlidingExpiration);
                if (cachedItem != null)
                {
                    this.serviceCache.Add(item, policy);
                }

                return cachedItem;
            }

            return this.serviceCache.Get(key);
        }

        private void Add(string key, object item)
        {
            if (item != null && !this.serviceCache.Contains(key))
            {
                var policy = GetCacheItemPolicy(this.cacheSlidingExpiration);
                this.serviceCache.Add(new CacheItem(key, item), policy);
            }
        }

        private object Get(string key)
        {
            return this.serviceCache.Get(key);
        }

        private string GetCacheItemKey<T>()
        {
            return typeof(T).ToString();
        }

        private CacheItemPolicy GetCacheItemPolicy(TimeSpan slidingExpiration)
        {
            return new CacheItemPolicy { SlidingExpiration = slidingExpiration };
        }
    }
}
