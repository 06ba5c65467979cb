// Stand-in for the vendor's telemetry client: product names and the client that posts usage records.
// Nothing leaves the machine: posted records are kept in memory, where a host or test can read them.
using System.Collections.Generic;
using System.Threading.Tasks;
using Telerik.CallHome.OpenAPI.Model;

namespace Telerik.CallHome
{
    public static class ProductNames
    {
        public static string ProductName(ProductCode productCode)
        {
            return productCode.ToString();
        }
    }
}

namespace Telerik.CallHome.Shared
{
    public class CallHome
    {
        private readonly List<object> posted = new List<object>();

        public static CallHome Instance { get; } = new CallHome();

        /// <summary>Every record posted so far, in order.</summary>
        public IList<object> Posted
        {
            get
            {
                lock (this.posted)
                {
                    return this.posted.ToArray();
                }
            }
        }

        public Task PostComponentUsedAsync(params ComponentUsedArgs[] args)
        {
            return this.Post(args);
        }

        public Task PostFeatureUsedAsync(params FeatureUsedArgs[] args)
        {
            return this.Post(args);
        }

        private Task Post(IEnumerable<object> records)
        {
            lock (this.posted)
            {
                this.posted.AddRange(records);
            }

            return Task.CompletedTask;
        }
    }
}
