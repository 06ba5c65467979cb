/*
 * Enumerates assemblies in the global assembly cache through the COM enumerator created by
 * GAC.CreateAssemblyEnum. The class is its own enumerator: GetEnumerator returns this instance, so
 * loops over one instance share a single cursor. New yields a fresh instance. MoveNext fetches the
 * next IAssemblyName into Current.
 */
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Telerik.VSX.Helpers.GlobalAssemblyCache
{
    public class GacEnumerable : IEnumerator<IAssemblyName>, IEnumerable<IAssemblyName>
    {
        readonly IAssemblyEnum enumeration;
        IAssemblyName enumCurrentAssembly;

        public GacEnumerable()
        {
            // A negative HRESULT throws here, so construction fails rather than continuing.
            HandleCom(GAC.CreateAssemblyEnum(out this.enumeration, null, null, 2u, 0));
        }

        public static GacEnumerable New
        {
            get
            {
                return new GacEnumerable();
            }
        }


        public IAssemblyName Current
        {
            get
            {
                return this.enumCurrentAssembly;
            }
        }

        object IEnumerator.Current
        {
            get
            {
                return this.Current;
            }
        }

        public IEnumerator<IAssemblyName> GetEnumerator()
        {
            return this;
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        bool IEnumerator.MoveNext()
        {
            IApplicationContext dummy;
            // Only a zero result counts as having produced an assembly; any other value ends
            // enumeration without throwing. The application context output is ignored.
            return this.enumeration.GetNextAssembly(out dummy, out this.enumCurrentAssembly, 0) == 0;
        }

        void IEnumerator.Reset()
        {
            this.enumeration.Reset();
        }

        public void Dispose()
        {
            this.enumCurrentAssembly = null;
        }

        internal static void HandleCom(int hResult)
        {
            // Only negative HRESULTs, which are failures, throw; zero and positive success codes
            // pass through.
            if (hResult < 0)
                Marshal.ThrowExceptionForHR(hResult);
        }
    }
}
