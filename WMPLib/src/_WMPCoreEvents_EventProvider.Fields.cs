namespace WMPLib
{
    using System;
    using System.Collections;
    using System.Threading;
    using System.Runtime.InteropServices;
    using ComTypes = System.Runtime.InteropServices.ComTypes;

    internal sealed partial class _WMPCoreEvents_EventProvider
    {
        // The player, from the constructor.
        private ComTypes.IConnectionPointContainer m_ConnectionPointContainer;
        // The advised _WMPCoreEvents_SinkHelper objects; null while the connection point is released.
        private ArrayList m_aEventSinkHelpers;
        // The _WMPCoreEvents connection point; null until the first add and after the last remove or Dispose.
        private ComTypes.IConnectionPoint m_ConnectionPoint;

        // Also run by Dispose: unadvises every helper and releases the connection point. Errors are swallowed, as a finalizer must.
        ~_WMPCoreEvents_EventProvider()
        {
            bool lockTaken = false;
            try
            {
                Monitor.Enter(this, ref lockTaken);
                if (m_ConnectionPoint != null)
                {
                    foreach (_WMPCoreEvents_SinkHelper helper in m_aEventSinkHelpers)
                        m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                    Marshal.ReleaseComObject(m_ConnectionPoint);
                    // As after the last remove: a second Dispose finds nothing to release (Mono aborts on a
                    // released wrapper instead of throwing), and a later add opens the connection point again.
                    m_ConnectionPoint = null;
                    m_aEventSinkHelpers = null;
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                if (lockTaken) Monitor.Exit(this);
            }
        }
    }
}
