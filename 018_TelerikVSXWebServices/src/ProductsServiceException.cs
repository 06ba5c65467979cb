/*
 * Defines the single exception type that ProductsService uses to wrap failures of its remote
 * calls.
 */
using System;

namespace Telerik.VSX.WebServices
{
    public class ProductsServiceException : Exception
    {
        public ProductsServiceException()
        {
        }

        public ProductsServiceException(string message) : base(message)
        {
        }

        public ProductsServiceException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
