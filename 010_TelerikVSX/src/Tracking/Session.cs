using System;
using System.Collections.Generic;

namespace Telerik.VSX.Tracking
{
    /// <summary>
    /// The process-wide session shared by every package, so two packages never report the same
    /// solution twice.
    /// </summary>
    public class Session : ISession
    {
        private static readonly Session instance = new Session();

        private readonly HashSet<string> markedKeys = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        public static Session Instance
        {
            get
            {
                return Session.instance;
            }
        }

        public bool IsStarted { get; private set; }

        /// <summary>
        /// Starting again forgets what the previous session reported.
        /// </summary>
        public void Start()
        {
            lock (this.markedKeys)
            {
                this.markedKeys.Clear();
                this.IsStarted = true;
            }
        }

        public void Stop()
        {
            lock (this.markedKeys)
            {
                this.markedKeys.Clear();
                this.IsStarted = false;
            }
        }

        public bool TryMark(string key)
        {
            lock (this.markedKeys)
            {
                return this.markedKeys.Add(key);
            }
        }
    }
}
