/*
 * Wraps a native fiscal library for one named printer, reporting failures through two events and
 * releasing native state on disposal. The protected raise helpers fire the events, and callers
 * dispose through Dispose, which reaches Cleanup.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace FiscalNET
{
    public enum DriverError { NoPort, NoPrinter, ErrCommand };
    public delegate void FiscalErrorHandler(uint a, uint b);
    public delegate void DriverErrorHandler(DriverError err);

    public partial class DriverFiscal : IDisposable
    {
        public event FiscalErrorHandler OnFiscalError;
        public event DriverErrorHandler OnDriverError;
        IntPtr m_hFiscalModule = IntPtr.Zero;
        bool m_bTrace = false;
        bool m_fNoEvents = false;
        IntPtr m_hFiscalPort = IntPtr.Zero;
        String m_strPrinter;
        String m_strSerialNum;

        std.DllMap m_mapDll;

        Dictionary<string, string> m_dict;

        [DllImport("fiscal")]
        static extern int IF_CLOSE();

        public DriverFiscal(String printer)
        {
            m_strPrinter = printer;
        }

        /// <summary>
        /// The event is copied to a local before the null test, so a handler removed by another
        /// thread between the test and the call cannot cause a null invocation.
        /// </summary>
        protected void raise_OnFiscalError(UInt32 value0, UInt32 value1)
        {
            FiscalErrorHandler t = OnFiscalError;
            if (t != null)
                t(value0, value1);
        }

        protected void raise_OnDriverError(DriverError err)
        {
            DriverErrorHandler t = OnDriverError;
            if (t != null)
                t(err);
        }

        void Cleanup()
        {
            // A value of -1 marks the port as closed, so a second Cleanup call skips IF_CLOSE.
            if (m_hFiscalPort != -1)
            {
                IF_CLOSE();
                m_hFiscalPort = -1;
            }
            if (m_mapDll != null)
            {
                m_mapDll = null;
            }
        }

        public String Printer
        {
            get { return m_strPrinter; }
        }

        public bool NoEvents
        {
            [param: MarshalAs(UnmanagedType.U1)]
            set { m_fNoEvents = value; }
            [return: MarshalAs(UnmanagedType.U1)]
            get { return m_fNoEvents; }
        }

        /// <summary>
        /// Cleanup runs only when disposing is true, as it is from the public Dispose.
        /// </summary>
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
                Cleanup();
        }

        public void Dispose()
        {
            Dispose(true);
            // Resources are already released, so the garbage collector need not finalize this
            // object.
            GC.SuppressFinalize(this);
        }
    }
}
