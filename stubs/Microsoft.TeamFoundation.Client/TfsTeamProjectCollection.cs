// Stand-in for Microsoft.TeamFoundation.Client: the connection to a project collection of a Team
// Foundation Server (called members only). There is no server here: a collection offers a service
// only when one is registered with it, so callers find no workspace.
using System;
using System.Collections.Generic;

namespace Microsoft.TeamFoundation.Client
{
    /// <summary>
    /// A project collection at a server address, holding the services registered for it.
    /// </summary>
    public class TfsTeamProjectCollection
    {
        private readonly Dictionary<Type, object> services = new Dictionary<Type, object>();

        public TfsTeamProjectCollection(Uri uri)
        {
            this.Uri = uri;
        }

        public Uri Uri { get; private set; }

        /// <summary>
        /// The registered service of that type, or a new one made with its public parameterless
        /// constructor.
        /// </summary>
        public T GetService<T>()
        {
            object service;
            if (!this.services.TryGetValue(typeof(T), out service))
            {
                service = Activator.CreateInstance(typeof(T));
                this.services[typeof(T)] = service;
            }

            return (T)service;
        }
    }

    /// <summary>
    /// Hands out one collection per server address.
    /// </summary>
    public static class TfsTeamProjectCollectionFactory
    {
        private static readonly Dictionary<Uri, TfsTeamProjectCollection> collections = new Dictionary<Uri, TfsTeamProjectCollection>();

        public static TfsTeamProjectCollection GetTeamProjectCollection(Uri uri)
        {
            lock (collections)
            {
                TfsTeamProjectCollection collection;
                if (!collections.TryGetValue(uri, out collection))
                {
                    collection = new TfsTeamProjectCollection(uri);
                    collections[uri] = collection;
                }

                return collection;
            }
        }
    }
}
