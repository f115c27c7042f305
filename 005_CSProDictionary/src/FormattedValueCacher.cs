/*
 * Holds a native pointer and a two-level string-keyed map of value/label pairs; each disposal
 * path, explicit or through ReleaseResources, ends in DisposeUnmanaged.
 */
using System;
using System.Collections.Generic;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace CSPro.Dictionary
{

    public sealed class FormattedValue
    {
        public string Value;
        public string Label;
    }


    public sealed partial class FormattedValueCacher : IDisposable
    {
        private unsafe std.ab* m_valueProcessors;
        private Dictionary<string, Dictionary<string, FormattedValue>> m_formattedValuesMap;

        private void ReleaseResources()
        {
            DisposeUnmanaged();
        }


        [HandleProcessCorruptedStateExceptions]
        protected void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // Both branches call DisposeUnmanaged, so the disposing flag does not change what is
            // released.
            if (disposing)
            {
                DisposeUnmanaged();
                return;
            }
            DisposeUnmanaged();
        }


        public void Dispose()
        {
            Dispose(true);
            // Tells the garbage collector not to run a finalizer for this object once it has been
            // disposed.
            GC.SuppressFinalize(this);
        }
    }


}
