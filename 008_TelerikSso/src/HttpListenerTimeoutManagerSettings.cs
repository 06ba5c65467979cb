/*
 * Holds five HttpListener timeout spans and copies them onto an HttpListenerTimeoutManager in one
 * call. The single-value constructor chains to the five-value one, so every timeout gets the same
 * span. Nothing changes on a listener until ApplySettings is called with its timeout manager.
 */
using System;
using System.Net;

namespace Telerik.Sso
{
	internal class HttpListenerTimeoutManagerSettings
	{
		private readonly TimeSpan entityBody;
		private readonly TimeSpan drainEntityBody;
		private readonly TimeSpan requestQueue;
		private readonly TimeSpan idleConnection;
		private readonly TimeSpan headerWait;

		/// <summary>
		/// Example: passing 30 seconds sets all five timeouts to 30 seconds.
		/// </summary>
		public HttpListenerTimeoutManagerSettings(TimeSpan generalTimeout) : this(
			generalTimeout,
			generalTimeout,
			generalTimeout,
			generalTimeout,
			generalTimeout)
		{
		}

		public HttpListenerTimeoutManagerSettings(TimeSpan entityBodyTimeout,
			TimeSpan drainEntityBodyTimeout,
			TimeSpan requestQueueTimeout,
			TimeSpan idleConnectionTimeout,
			TimeSpan headerWaitTimeout)
		{
			entityBody = entityBodyTimeout;
			drainEntityBody = drainEntityBodyTimeout;
			requestQueue = requestQueueTimeout;
			idleConnection = idleConnectionTimeout;
			headerWait = headerWaitTimeout;
		}

		/// <summary>
		/// Overwrites all five properties on the given manager. A null manager throws
		/// NullReferenceException on the first assignment.
		/// </summary>
		internal void ApplySettings(HttpListenerTimeoutManager httpListenerTimeoutManager)
		{
			httpListenerTimeoutManager.RequestQueue = requestQueue;
			httpListenerTimeoutManager.HeaderWait = headerWait;
			httpListenerTimeoutManager.EntityBody = entityBody;
			httpListenerTimeoutManager.DrainEntityBody = drainEntityBody;
			httpListenerTimeoutManager.IdleConnection = idleConnection;
		}
	}
}
