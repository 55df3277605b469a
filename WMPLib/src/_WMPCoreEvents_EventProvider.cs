/*
 * Connects .NET event handlers to a COM object's outgoing event interface. Each handler added to
 * one of the events gets its own _WMPCoreEvents_SinkHelper, which is registered with the object's
 * connection point through Advise; the cookie that comes back is stored in that helper so the
 * registration can later be ended with Unadvise. The constructor only keeps the object as an
 * IConnectionPointContainer. Init looks up the connection point lazily on the first add, and it is
 * released again when a remove empties the helper list. m_ConnectionPoint and m_aEventSinkHelpers
 * are shared by all the event accessors, so every add and remove runs under Monitor on this
 * instance. Dispose runs the type's Finalize method by reflection and then stops the garbage
 * collector from finalizing the instance again.
 */
namespace WMPLib
{
    using System;
    using System.Collections;
    using System.Reflection;
    using System.Threading;
    using System.Runtime.InteropServices;

    using ComTypes = System.Runtime.InteropServices.ComTypes;
    
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    [ClassInterface(ClassInterfaceType.None)]
    internal sealed partial class _WMPCoreEvents_EventProvider : IDisposable
    {
        /// <summary>
        /// Looks up the connection point for the outgoing interface named by the Guid below on the
        /// container given to the constructor, then starts a new, empty helper list. The accessors
        /// call it only while holding the instance lock and only when m_ConnectionPoint is null. If
        /// FindConnectionPoint throws, neither field has been assigned yet, so the next add simply
        /// tries the lookup again.
        /// </summary>
        private void Init()
        {
            ComTypes.IConnectionPoint pCPoint = null;
            // The sixteen bytes form the interface identifier that FindConnectionPoint matches
            // against the connection points the container offers. The Guid(byte[]) constructor
            // requires an array of exactly sixteen bytes.
            Guid tmp = new Guid(new byte[] { 0x96, 0xca, 0x4c, 0xd8, 0xe2, 0xcc, 0xd2, 0x11, 0x9e, 0xcc, 0x00, 0x00, 0xf8, 0x08, 0x59, 0x81 });
            // The identifier is passed by ref because the interop signature of FindConnectionPoint
            // takes it by reference. The connection point that is found comes back through
            // pCPoint.
            m_ConnectionPointContainer.FindConnectionPoint(ref tmp, out pCPoint);
            m_ConnectionPoint = pCPoint;
            // The list is created here rather than in the constructor. Remove nulls it together
            // with m_ConnectionPoint when the last helper goes, and the next add reaches this line
            // through Init to start over.
            m_aEventSinkHelpers = new ArrayList();
        }
        /// <summary>
        /// Each handler added here gets its own sink helper and its own Advise cookie. Adding the
        /// same handler twice therefore creates two helpers and two COM registrations, and a single
        /// remove drops only the first of them.
        /// </summary>
        public event _WMPCoreEvents_PlaylistCollectionPlaylistSetAsDeletedEventHandler PlaylistCollectionPlaylistSetAsDeleted
        {
            add
            {
                // lockTaken starts false, and Monitor.Enter sets it to true only once the lock is
                // held. The finally block therefore never calls Exit on a lock this thread does
                // not own, even if Enter itself is interrupted.
                bool lockTaken = false;
                try
                {
                    Monitor.Enter(this, ref lockTaken);
                    // This is the first subscriber, or the first one since the last handler was
                    // removed. Init finds the connection point and creates the helper list before
                    // Advise and Add need them.
                    if (m_ConnectionPoint == null) Init();
                    _WMPCoreEvents_SinkHelper helper = new _WMPCoreEvents_SinkHelper();
                    int cookie = 0;
                    // Advise registers the helper as a sink on the COM object and returns a cookie
                    // for that one registration. If Advise throws, the helper is never listed, and
                    // the exception passes through the finally, which still releases the lock.
                    m_ConnectionPoint.Advise(helper, out cookie);
                    // The cookie has to stay with the helper because remove passes it back to
                    // Unadvise to end exactly this registration.
                    helper.m_dwCookie = cookie;
                    // Only this delegate field is assigned on the helper. The remove accessors of
                    // the other events test their own fields, so this helper is found only by this
                    // event's remove.
                    helper.m_PlaylistCollectionPlaylistSetAsDeletedDelegate = value;
                    // The helper is listed only after Advise has succeeded, so each helper in the
                    // list carries a cookie from a completed Advise.
                    m_aEventSinkHelpers.Add(helper);
                }
                finally
                {
                    if(lockTaken) Monitor.Exit(this);
                }
            }
            // Searches the shared helper list in insertion order for the first helper whose
            // PlaylistCollectionPlaylistSetAsDeleted delegate equals value, unadvises it and
            // stops. A handler that was never added, or a null value, matches nothing, and the
            // call then changes nothing.
            remove
            {
                bool lockTaken = false;
                try
                {
                    Monitor.Enter(this, ref lockTaken);
                    // When the list is null, as it is after the last helper was removed, remove
                    // returns without touching anything.
                    if (m_aEventSinkHelpers != null)
                    {
                        // Count is read once, before any removal. The loop ends with break right
                        // after a RemoveAt, so the stale bound is never used to index the
                        // shortened list, and Count still holds the size before removal for the
                        // test below.
                        int n, Count = m_aEventSinkHelpers.Count;
                        for (n = 0; n < Count; n++)
                        {
                            _WMPCoreEvents_SinkHelper helper = (_WMPCoreEvents_SinkHelper)(m_aEventSinkHelpers[n]);
                            // Delegate.Equals compares target and method, and for multicast
                            // delegates the whole invocation list. An equivalent new delegate
                            // built from the same method and target therefore also matches.
                            if ((null != helper.m_PlaylistCollectionPlaylistSetAsDeletedDelegate) && (helper.m_PlaylistCollectionPlaylistSetAsDeletedDelegate.Equals(value)))
                            {
                                // Example: with the list [h1 for ModeChange, h2 for this event, h3
                                // for this event with the same handler], a remove of that handler
                                // finds h2 at n=1, removes it and unadvises its cookie. h3 stays
                                // registered until a second remove.
                                m_aEventSinkHelpers.RemoveAt(n);
                                m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                // Count is the size before RemoveAt, so 1 means the list has just
                                // become empty; only then is the connection point released. With
                                // Count 3, the list keeps two helpers and the connection point
                                // stays.
                                if (Count == 1)
                                {
                                    // ReleaseComObject drops this wrapper's reference on the COM
                                    // connection point. Nulling both fields afterwards makes the
                                    // next add call Init to obtain a new one.
                                    Marshal.ReleaseComObject(m_ConnectionPoint);
                                    m_ConnectionPoint = null;
                                    m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                        }
                    }
                }
                finally
                {
                    if (lockTaken)
                        Monitor.Exit(this);
                }
            }
        }
        /// <summary>
        /// Wired like every other event here: the add accessor stores value in the helper's
        /// m_ModeChangeDelegate, and that field alone is what the matching remove looks at.
        /// </summary>
        public event _WMPCoreEvents_ModeChangeEventHandler ModeChange
        {
            add
            {
                bool lockTaken = false;
                try
                {
                    Monitor.Enter(this, ref lockTaken);
                    // Init runs under the lock, so two threads adding the first handlers at the
                    // same time cannot both look up the connection point. The second thread finds
                    // it already set.
                    if (m_ConnectionPoint == null) Init();
                    _WMPCoreEvents_SinkHelper helper = new _WMPCoreEvents_SinkHelper();
                    int cookie = 0;
                    // Each add is a separate Advise on the same connection point. Three handlers
                    // spread over ModeChange and other events mean three registrations and three
                    // cookies.
                    m_ConnectionPoint.Advise(helper, out cookie);
                    helper.m_dwCookie = cookie;
                    helper.m_ModeChangeDelegate = value;
                    m_aEventSinkHelpers.Add(helper);
                }
                finally
                {
                    if(lockTaken) Monitor.Exit(this);
                }
            }
            remove
            {
                bool lockTaken = false;
                try
                {
                    Monitor.Enter(this, ref lockTaken);
                    if (m_aEventSinkHelpers != null)
                    {
                        int n, Count = m_aEventSinkHelpers.Count;
                        for (n = 0; n < Count; n++)
                        {
                            _WMPCoreEvents_SinkHelper helper = (_WMPCoreEvents_SinkHelper)(m_aEventSinkHelpers[n]);
                            // A helper created by another event's add leaves m_ModeChangeDelegate
                            // unassigned and is skipped. This holds even if the very same delegate
                            // object was added to that other event.
                            if ((null != helper.m_ModeChangeDelegate) && (helper.m_ModeChangeDelegate.Equals(value)))
                            {
                                m_aEventSinkHelpers.RemoveAt(n);
                                m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                // Count covers the helpers of every event, not just ModeChange.
                                // With one ModeChange helper and one PlayStateChange helper
                                // listed, removing the ModeChange handler sees Count 2 and keeps
                                // the connection point for the other helper.
                                if (Count == 1)
                                {
                                    Marshal.ReleaseComObject(m_ConnectionPoint);
                                    m_ConnectionPoint = null;
                                    m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                        }
                    }
                }
                finally
                {
                    if (lockTaken)
                        Monitor.Exit(this);
                }
            }
        }
        /// <summary>
        /// Adding null is accepted: a helper is still advised and listed, with a null
        /// m_MediaErrorDelegate. Because remove skips helpers whose field is null, no remove call
        /// matches that helper.
        /// </summary>
        public event _WMPCoreEvents_MediaErrorEventHandler MediaError
        {
            add
            {
                bool lockTaken = false;
                try
                {
                    Monitor.Enter(this, ref lockTaken);
                    // m_ConnectionPoint is the marker for whether Init has to run. It is null
                    // until Init first succeeds and again after the last helper is removed.
                    if (m_ConnectionPoint == null) Init();
                    _WMPCoreEvents_SinkHelper helper = new _WMPCoreEvents_SinkHelper();
                    int cookie = 0;
                    // If Advise fails, the interop layer raises the COM error as an exception. The
                    // helper is dropped without being listed, and the finally still releases the
                    // lock.
                    m_ConnectionPoint.Advise(helper, out cookie);
                    helper.m_dwCookie = cookie;
                    helper.m_MediaErrorDelegate = value;
                    m_aEventSinkHelpers.Add(helper);
                }
                finally
                {
                    if(lockTaken) Monitor.Exit(this);
                }
            }
            remove
            {
                bool lockTaken = false;
                try
                {
                    Monitor.Enter(this, ref lockTaken);
                    if (m_aEventSinkHelpers != null)
                    {
                        int n, Count = m_aEventSinkHelpers.Count;
                        for (n = 0; n < Count; n++)
                        {
                            _WMPCoreEvents_SinkHelper helper = (_WMPCoreEvents_SinkHelper)(m_aEventSinkHelpers[n]);
                            // value is compared with the stored delegate through Equals, not by
                            // reference, so a delegate rebuilt from the same method and target
                            // removes the earlier subscription.
                            if ((null != helper.m_MediaErrorDelegate) && (helper.m_MediaErrorDelegate.Equals(value)))
                            {
                                m_aEventSinkHelpers.RemoveAt(n);
                                m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                if (Count == 1)
                                {
                                    Marshal.ReleaseComObject(m_ConnectionPoint);
                                    m_ConnectionPoint = null;
                                    m_aEventSinkHelpers = null;
                                }
                                // Stopping at the first match means a handler that was added twice
                                // needs two removes. After a RemoveAt the loop never reaches the
                                // old bound Count.
                                break;
                            }
                        }
                    }
                }
                finally
                {
                    if (lockTaken)
                        Monitor.Exit(this);
                }
            }
        }
        /// <summary>
        /// Subscribing connects this instance's COM source to a new sink helper that carries
        /// m_OpenPlaylistSwitchDelegate. Unsubscribing with an equal delegate disconnects that one
        /// helper.
        /// </summary>
        public event _WMPCoreEvents_OpenPlaylistSwitchEventHandler OpenPlaylistSwitch
        {
            add
            {
                // Declared before the try so that the finally can tell whether Enter actually
                // acquired the lock before it decides to call Monitor.Exit.
                bool lockTaken = false;
                try
                {
                    Monitor.Enter(this, ref lockTaken);
                    if (m_ConnectionPoint == null) Init();
                    _WMPCoreEvents_SinkHelper helper = new _WMPCoreEvents_SinkHelper();
                    int cookie = 0;
                    // Advise happens while the lock is held, so the list and the COM registrations
                    // stay in step. No other accessor can see or remove this helper before its
                    // cookie is set.
                    m_ConnectionPoint.Advise(helper, out cookie);
                    helper.m_dwCookie = cookie;
                    helper.m_OpenPlaylistSwitchDelegate = value;
                    m_aEventSinkHelpers.Add(helper);
                }
                finally
                {
                    if(lockTaken) Monitor.Exit(this);
                }
            }
            remove
            {
                bool lockTaken = false;
                try
                {
                    Monitor.Enter(this, ref lockTaken);
                    // A remove made after everything was removed finds the list null and returns
                    // at once, and m_ConnectionPoint is not touched.
                    if (m_aEventSinkHelpers != null)
                    {
                        int n, Count = m_aEventSinkHelpers.Count;
                        for (n = 0; n < Count; n++)
                        {
                            _WMPCoreEvents_SinkHelper helper = (_WMPCoreEvents_SinkHelper)(m_aEventSinkHelpers[n]);
                            if ((null != helper.m_OpenPlaylistSwitchDelegate) && (helper.m_OpenPlaylistSwitchDelegate.Equals(value)))
                            {
                                // Worked trace: with the list [hA for OpenStateChange, hB for
                                // OpenPlaylistSwitch with handler X], removing X goes as follows.
                                // At n=0, hA is skipped because it has no OpenPlaylistSwitch
                                // delegate. At n=1, hB matches, RemoveAt(1) leaves [hA] and hB's
                                // cookie goes to Unadvise. Count was 2, so nothing is released.
                                m_aEventSinkHelpers.RemoveAt(n);
                                m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                if (Count == 1)
                                {
                                    Marshal.ReleaseComObject(m_ConnectionPoint);
                                    m_ConnectionPoint = null;
                                    m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                        }
                    }
                }
                finally
                {
                    if (lockTaken)
                        Monitor.Exit(this);
                }
            }
        }
        /// <summary>
        /// The same accessor pair as the others, keyed on m_DomainChangeDelegate. Handlers of this
        /// event share the one connection point and the one list with all the other events of the
        /// class.
        /// </summary>
        public event _WMPCoreEvents_DomainChangeEventHandler DomainChange
        {
            add
            {
                bool lockTaken = false;
                try
                {
                    // Locking on this serializes the add and remove accessors of all 36 events of
                    // an instance against each other. Other code that locks the same provider
                    // object also contends for this lock.
                    Monitor.Enter(this, ref lockTaken);
                    if (m_ConnectionPoint == null) Init();
                    _WMPCoreEvents_SinkHelper helper = new _WMPCoreEvents_SinkHelper();
                    int cookie = 0;
                    m_ConnectionPoint.Advise(helper, out cookie);
                    helper.m_dwCookie = cookie;
                    // The cookie and the delegate are written to the helper after Advise. Both
                    // writes and the Add happen before the lock is released.
                    helper.m_DomainChangeDelegate = value;
                    m_aEventSinkHelpers.Add(helper);
                }
                finally
                {
                    if(lockTaken) Monitor.Exit(this);
                }
            }
            remove
            {
                bool lockTaken = false;
                try
                {
                    Monitor.Enter(this, ref lockTaken);
                    if (m_aEventSinkHelpers != null)
                    {
                        int n, Count = m_aEventSinkHelpers.Count;
                        for (n = 0; n < Count; n++)
                        {
                            _WMPCoreEvents_SinkHelper helper = (_WMPCoreEvents_SinkHelper)(m_aEventSinkHelpers[n]);
                            // Only helpers created by DomainChange's add carry a DomainChange
                            // delegate, so this test limits the search to this event's
                            // subscriptions.
                            if ((null != helper.m_DomainChangeDelegate) && (helper.m_DomainChangeDelegate.Equals(value)))
                            {
                                m_aEventSinkHelpers.RemoveAt(n);
                                m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                if (Count == 1)
                                {
                                    // ReleaseComObject runs after Unadvise because Unadvise needs
                                    // the live connection point; calling it through an already
                                    // released wrapper would fail.
                                    Marshal.ReleaseComObject(m_ConnectionPoint);
                                    m_ConnectionPoint = null;
                                    m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                        }
                    }
                }
                finally
                {
                    if (lockTaken)
                        Monitor.Exit(this);
                }
            }
        }
        /// <summary>
        /// Removing a handler from a different event does not affect this one. Remove tests only
        /// m_StringCollectionChangeDelegate, so the same method subscribed to several events must
        /// be removed from each of them.
        /// </summary>
        public event _WMPCoreEvents_StringCollectionChangeEventHandler StringCollectionChange
        {
            add
            {
                bool lockTaken = false;
                try
                {
                    // Enter with ref lockTaken is the overload that sets lockTaken to true exactly
                    // when the lock was taken, even if an exception interrupts Enter.
                    Monitor.Enter(this, ref lockTaken);
                    // After the last helper of any event has been removed the connection point is
                    // gone, so this check also re-establishes it for a later subscriber.
                    if (m_ConnectionPoint == null) Init();
                    _WMPCoreEvents_SinkHelper helper = new _WMPCoreEvents_SinkHelper();
                    int cookie = 0;
                    // Example: two handlers added here produce two helpers, each holding its own
                    // cookie from its own Advise call, so either one can be unadvised on its own.
                    m_ConnectionPoint.Advise(helper, out cookie);
                    helper.m_dwCookie = cookie;
                    helper.m_StringCollectionChangeDelegate = value;
                    m_aEventSinkHelpers.Add(helper);
                }
                finally
                {
                    if(lockTaken) Monitor.Exit(this);
                }
            }
            remove
            {
                bool lockTaken = false;
                try
                {
                    Monitor.Enter(this, ref lockTaken);
                    if (m_aEventSinkHelpers != null)
                    {
                        int n, Count = m_aEventSinkHelpers.Count;
                        for (n = 0; n < Count; n++)
                        {
                            _WMPCoreEvents_SinkHelper helper = (_WMPCoreEvents_SinkHelper)(m_aEventSinkHelpers[n]);
                            // The short-circuit && keeps Equals from being called on the
                            // unassigned field of a helper that belongs to some other event.
                            if ((null != helper.m_StringCollectionChangeDelegate) && (helper.m_StringCollectionChangeDelegate.Equals(value)))
                            {
                                m_aEventSinkHelpers.RemoveAt(n);
                                m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                if (Count == 1)
                                {
                                    Marshal.ReleaseComObject(m_ConnectionPoint);
                                    m_ConnectionPoint = null;
                                    m_aEventSinkHelpers = null;
                                }
                                // break also stops n from advancing past the slot that RemoveAt
                                // has just filled with the next helper.
                                break;
                            }
                        }
                    }
                }
                finally
                {
                    if (lockTaken)
                        Monitor.Exit(this);
                }
            }
        }
        /// <summary>
        /// Subscriptions are kept per handler rather than combined into one multicast delegate.
        /// Each add yields its own entry in m_aEventSinkHelpers, with
        /// m_MediaCollectionMediaAddedDelegate set.
        /// </summary>
        public event _WMPCoreEvents_MediaCollectionMediaAddedEventHandler MediaCollectionMediaAdded
        {
            add
            {
                bool lockTaken = false;
                try
                {
                    Monitor.Enter(this, ref lockTaken);
                    // This line is reached only when m_ConnectionPoint is null. Remove nulls it
                    // together with the list, so Init rebuilds both from scratch.
                    if (m_ConnectionPoint == null) Init();
                    _WMPCoreEvents_SinkHelper helper = new _WMPCoreEvents_SinkHelper();
                    int cookie = 0;
                    // The helper instance itself is what Advise receives as the sink. The list
                    // keeps the helper reachable, and the cookie ties the two together for
                    // Unadvise.
                    m_ConnectionPoint.Advise(helper, out cookie);
                    helper.m_dwCookie = cookie;
                    helper.m_MediaCollectionMediaAddedDelegate = value;
                    m_aEventSinkHelpers.Add(helper);
                }
                finally
                {
                    if(lockTaken) Monitor.Exit(this);
                }
            }
            remove
            {
                bool lockTaken = false;
                try
                {
                    Monitor.Enter(this, ref lockTaken);
                    if (m_aEventSinkHelpers != null)
                    {
                        int n, Count = m_aEventSinkHelpers.Count;
                        for (n = 0; n < Count; n++)
                        {
                            _WMPCoreEvents_SinkHelper helper = (_WMPCoreEvents_SinkHelper)(m_aEventSinkHelpers[n]);
                            // A delegate equal to value but stored in another event's field is not
                            // considered here; only m_MediaCollectionMediaAddedDelegate is
                            // compared.
                            if ((null != helper.m_MediaCollectionMediaAddedDelegate) && (helper.m_MediaCollectionMediaAddedDelegate.Equals(value)))
                            {
                                m_aEventSinkHelpers.RemoveAt(n);
                                m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                // Example: if the only listed helper is this event's, Count is 1.
                                // After RemoveAt the list is empty, so the connection point is
                                // released and both fields return to null.
                                if (Count == 1)
                                {
                                    Marshal.ReleaseComObject(m_ConnectionPoint);
                                    m_ConnectionPoint = null;
                                    m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                        }
                    }
                }
                finally
                {
                    if (lockTaken)
                        Monitor.Exit(this);
                }
            }
        }
        /// <summary>
        /// add and remove mirror each other around the cookie. add stores what Advise returns, and
        /// remove hands the same value to Unadvise after taking the helper out of the list.
        /// </summary>
        public event _WMPCoreEvents_MediaCollectionMediaRemovedEventHandler MediaCollectionMediaRemoved
        {
            add
            {
                bool lockTaken = false;
                try
                {
                    // The lock is held across the COM calls, so a slow Advise or Unadvise blocks
                    // every other subscription change on this provider until it returns.
                    Monitor.Enter(this, ref lockTaken);
                    if (m_ConnectionPoint == null) Init();
                    _WMPCoreEvents_SinkHelper helper = new _WMPCoreEvents_SinkHelper();
                    int cookie = 0;
                    // The initial 0 is never read. Because the parameter is out, Advise must
                    // assign cookie before the next line reads it.
                    m_ConnectionPoint.Advise(helper, out cookie);
                    helper.m_dwCookie = cookie;
                    helper.m_MediaCollectionMediaRemovedDelegate = value;
                    m_aEventSinkHelpers.Add(helper);
                }
                finally
                {
                    if(lockTaken) Monitor.Exit(this);
                }
            }
            remove
            {
                bool lockTaken = false;
                try
                {
                    Monitor.Enter(this, ref lockTaken);
                    if (m_aEventSinkHelpers != null)
                    {
                        int n, Count = m_aEventSinkHelpers.Count;
                        for (n = 0; n < Count; n++)
                        {
                            _WMPCoreEvents_SinkHelper helper = (_WMPCoreEvents_SinkHelper)(m_aEventSinkHelpers[n]);
                            // Helpers are visited from index 0 upward, so among duplicates of the
                            // same handler the one added earliest is removed first.
                            if ((null != helper.m_MediaCollectionMediaRemovedDelegate) && (helper.m_MediaCollectionMediaRemovedDelegate.Equals(value)))
                            {
                                m_aEventSinkHelpers.RemoveAt(n);
                                m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                // The teardown condition depends only on the list size, not on
                                // which event the removed helper served.
                                if (Count == 1)
                                {
                                    Marshal.ReleaseComObject(m_ConnectionPoint);
                                    m_ConnectionPoint = null;
                                    m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                        }
                    }
                }
                finally
                {
                    if (lockTaken)
                        Monitor.Exit(this);
                }
            }
        }
        /// <summary>
        /// Each subscription adds one COM sink registration, so there is one outstanding Advise on
        /// the connection point for each listed helper, whatever its event.
        /// </summary>
        public event _WMPCoreEvents_OpenStateChangeEventHandler OpenStateChange
        {
            add
            {
                bool lockTaken = false;
                try
                {
                    Monitor.Enter(this, ref lockTaken);
                    // When this is the first subscription, the lookup happens here, on the
                    // caller's thread and inside the lock, before the helper is created.
                    if (m_ConnectionPoint == null) Init();
                    _WMPCoreEvents_SinkHelper helper = new _WMPCoreEvents_SinkHelper();
                    int cookie = 0;
                    // helper is passed as the sink object to Advise, on the connection point that
                    // Init found for the outgoing interface.
                    m_ConnectionPoint.Advise(helper, out cookie);
                    helper.m_dwCookie = cookie;
                    helper.m_OpenStateChangeDelegate = value;
                    m_aEventSinkHelpers.Add(helper);
                }
                finally
                {
                    if(lockTaken) Monitor.Exit(this);
                }
            }
            remove
            {
                bool lockTaken = false;
                try
                {
                    Monitor.Enter(this, ref lockTaken);
                    if (m_aEventSinkHelpers != null)
                    {
                        int n, Count = m_aEventSinkHelpers.Count;
                        for (n = 0; n < Count; n++)
                        {
                            _WMPCoreEvents_SinkHelper helper = (_WMPCoreEvents_SinkHelper)(m_aEventSinkHelpers[n]);
                            // Matching uses the delegate stored at add time. If the caller passes
                            // a different but equal delegate instance, Delegate.Equals still finds
                            // it.
                            if ((null != helper.m_OpenStateChangeDelegate) && (helper.m_OpenStateChangeDelegate.Equals(value)))
                            {
                                m_aEventSinkHelpers.RemoveAt(n);
                                m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                // Because Count was captured before RemoveAt, testing Count == 1
                                // here is the same as testing that the list has just become empty.
                                if (Count == 1)
                                {
                                    Marshal.ReleaseComObject(m_ConnectionPoint);
                                    m_ConnectionPoint = null;
                                    m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                        }
                    }
                }
                finally
                {
                    if (lockTaken)
                        Monitor.Exit(this);
                }
            }
        }
        /// <summary>
        /// Example: adding handlers P1 and P2 here gives the list [hP1, hP2] with two cookies.
        /// Removing P2 checks n=0, where P1 differs, then matches at n=1, so hP2 is removed and
        /// unadvised while hP1 stays advised.
        /// </summary>
        public event _WMPCoreEvents_PlayStateChangeEventHandler PlayStateChange
        {
            add
            {
                bool lockTaken = false;
                try
                {
                    // Nothing in the add path runs before the lock is held. The null test on
                    // m_ConnectionPoint, and the Init it may trigger, therefore cannot interleave
                    // with a remove that is tearing the connection point down.
                    Monitor.Enter(this, ref lockTaken);
                    if (m_ConnectionPoint == null) Init();
                    _WMPCoreEvents_SinkHelper helper = new _WMPCoreEvents_SinkHelper();
                    int cookie = 0;
                    // There is no duplicate check before Advise, so the list can hold several
                    // helpers with equal m_PlayStateChangeDelegate values.
                    m_ConnectionPoint.Advise(helper, out cookie);
                    helper.m_dwCookie = cookie;
                    helper.m_PlayStateChangeDelegate = value;
                    m_aEventSinkHelpers.Add(helper);
                }
                finally
                {
                    if(lockTaken) Monitor.Exit(this);
                }
            }
            remove
            {
                bool lockTaken = false;
                try
                {
                    Monitor.Enter(this, ref lockTaken);
                    if (m_aEventSinkHelpers != null)
                    {
                        int n, Count = m_aEventSinkHelpers.Count;
                        for (n = 0; n < Count; n++)
                        {
                            _WMPCoreEvents_SinkHelper helper = (_WMPCoreEvents_SinkHelper)(m_aEventSinkHelpers[n]);
                            // m_PlayStateChangeDelegate is the only field compared, so a helper
                            // created for PositionChange or any other event never matches here.
                            if ((null != helper.m_PlayStateChangeDelegate) && (helper.m_PlayStateChangeDelegate.Equals(value)))
                            {
                                m_aEventSinkHelpers.RemoveAt(n);
                                m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                if (Count == 1)
                                {
                                    // The wrapper is released while the lock is held. A concurrent
                                    // add therefore waits, then finds m_ConnectionPoint null and
                                    // calls Init instead of using the released object.
                                    Marshal.ReleaseComObject(m_ConnectionPoint);
                                    m_ConnectionPoint = null;
                                    m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                        }
                    }
                }
                finally
                {
                    if (lockTaken)
                        Monitor.Exit(this);
                }
            }
        }
        /// <summary>
        /// Adding and later removing the same handler puts the helper list back as it was. If that
        /// handler was the only subscription of any event, the connection point is released as
        /// well.
        /// </summary>
        public event _WMPCoreEvents_AudioLanguageChangeEventHandler AudioLanguageChange
        {
            add
            {
                bool lockTaken = false;
                try
                {
                    // An exception thrown between Enter and the end of the try still reaches the
                    // finally, which checks lockTaken before calling Exit.
                    Monitor.Enter(this, ref lockTaken);
                    if (m_ConnectionPoint == null) Init();
                    _WMPCoreEvents_SinkHelper helper = new _WMPCoreEvents_SinkHelper();
                    int cookie = 0;
                    // Advise runs on the connection point shared with every other event, but with
                    // a helper that belongs to this subscription alone.
                    m_ConnectionPoint.Advise(helper, out cookie);
                    helper.m_dwCookie = cookie;
                    helper.m_AudioLanguageChangeDelegate = value;
                    m_aEventSinkHelpers.Add(helper);
                }
                finally
                {
                    if(lockTaken) Monitor.Exit(this);
                }
            }
            remove
            {
                bool lockTaken = false;
                try
                {
                    Monitor.Enter(this, ref lockTaken);
                    if (m_aEventSinkHelpers != null)
                    {
                        int n, Count = m_aEventSinkHelpers.Count;
                        for (n = 0; n < Count; n++)
                        {
                            _WMPCoreEvents_SinkHelper helper = (_WMPCoreEvents_SinkHelper)(m_aEventSinkHelpers[n]);
                            // A helper added with a null value for this event fails the first
                            // test, so it is never matched.
                            if ((null != helper.m_AudioLanguageChangeDelegate) && (helper.m_AudioLanguageChangeDelegate.Equals(value)))
                            {
                                m_aEventSinkHelpers.RemoveAt(n);
                                m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                // Example: with helpers [hA, hB] both for this event, removing
                                // hA's handler sees Count 2; it removes and unadvises hA, and the
                                // connection point stays for hB. Removing hB next sees Count 1 and
                                // tears everything down.
                                if (Count == 1)
                                {
                                    Marshal.ReleaseComObject(m_ConnectionPoint);
                                    m_ConnectionPoint = null;
                                    m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                        }
                    }
                }
                finally
                {
                    if (lockTaken)
                        Monitor.Exit(this);
                }
            }
        }
        /// <summary>
        /// Follows the same per-handler helper scheme. Only the stored field,
        /// m_StatusChangeDelegate, differs from the accessors of the other events.
        /// </summary>
        public event _WMPCoreEvents_StatusChangeEventHandler StatusChange
        {
            add
            {
                bool lockTaken = false;
                try
                {
                    Monitor.Enter(this, ref lockTaken);
                    // A connection point released by an earlier remove is not reused. This call
                    // obtains a new one through the container kept from the constructor.
                    if (m_ConnectionPoint == null) Init();
                    _WMPCoreEvents_SinkHelper helper = new _WMPCoreEvents_SinkHelper();
                    int cookie = 0;
                    // Once Advise returns, the connection point holds this helper, so the helper
                    // must be listed before the lock is released for remove to be able to find it.
                    m_ConnectionPoint.Advise(helper, out cookie);
                    helper.m_dwCookie = cookie;
                    helper.m_StatusChangeDelegate = value;
                    m_aEventSinkHelpers.Add(helper);
                }
                finally
                {
                    if(lockTaken) Monitor.Exit(this);
                }
            }
            remove
            {
                bool lockTaken = false;
                try
                {
                    Monitor.Enter(this, ref lockTaken);
                    if (m_aEventSinkHelpers != null)
                    {
                        int n, Count = m_aEventSinkHelpers.Count;
                        for (n = 0; n < Count; n++)
                        {
                            _WMPCoreEvents_SinkHelper helper = (_WMPCoreEvents_SinkHelper)(m_aEventSinkHelpers[n]);
                            // The null test comes first, so helpers whose StatusChange field was
                            // never assigned are skipped without calling Equals.
                            if ((null != helper.m_StatusChangeDelegate) && (helper.m_StatusChangeDelegate.Equals(value)))
                            {
                                m_aEventSinkHelpers.RemoveAt(n);
                                m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                if (Count == 1)
                                {
                                    // Nulling the list as well means the null check at the top of
                                    // a later remove returns early until Init creates a new list.
                                    Marshal.ReleaseComObject(m_ConnectionPoint);
                                    m_ConnectionPoint = null;
                                    m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                        }
                    }
                }
                finally
                {
                    if (lockTaken)
                        Monitor.Exit(this);
                }
            }
        }
        /// <summary>
        /// value is stored in m_ScriptCommandDelegate of a new helper. It is never combined with
        /// earlier ScriptCommand handlers, each of which keeps its own helper and cookie.
        /// </summary>
        public event _WMPCoreEvents_ScriptCommandEventHandler ScriptCommand
        {
            add
            {
                bool lockTaken = false;
                try
                {
                    // Exit in the finally runs only when this thread acquired the lock. An
                    // exception before the lock was acquired therefore does not lead to a
                    // SynchronizationLockException from Exit.
                    Monitor.Enter(this, ref lockTaken);
                    if (m_ConnectionPoint == null) Init();
                    _WMPCoreEvents_SinkHelper helper = new _WMPCoreEvents_SinkHelper();
                    int cookie = 0;
                    // The cookie from Advise is the only handle the provider keeps for ending this
                    // registration. Without it, Unadvise could not be called for this helper.
                    m_ConnectionPoint.Advise(helper, out cookie);
                    helper.m_dwCookie = cookie;
                    helper.m_ScriptCommandDelegate = value;
                    m_aEventSinkHelpers.Add(helper);
                }
                finally
                {
                    if(lockTaken) Monitor.Exit(this);
                }
            }
            remove
            {
                bool lockTaken = false;
                try
                {
                    Monitor.Enter(this, ref lockTaken);
                    if (m_aEventSinkHelpers != null)
                    {
                        int n, Count = m_aEventSinkHelpers.Count;
                        for (n = 0; n < Count; n++)
                        {
                            _WMPCoreEvents_SinkHelper helper = (_WMPCoreEvents_SinkHelper)(m_aEventSinkHelpers[n]);
                            // Equal delegates compare equal even when they were created
                            // separately, for example two new
                            // _WMPCoreEvents_ScriptCommandEventHandler instances wrapping the same
                            // instance method of the same object.
                            if ((null != helper.m_ScriptCommandDelegate) && (helper.m_ScriptCommandDelegate.Equals(value)))
                            {
                                m_aEventSinkHelpers.RemoveAt(n);
                                m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                // A provider with one ScriptCommand helper and one StatusChange
                                // helper sees Count 2 when the ScriptCommand one is removed, so it
                                // skips the release.
                                if (Count == 1)
                                {
                                    Marshal.ReleaseComObject(m_ConnectionPoint);
                                    m_ConnectionPoint = null;
                                    m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                        }
                    }
                }
                finally
                {
                    if (lockTaken)
                        Monitor.Exit(this);
                }
            }
        }
        /// <summary>
        /// There is no backing delegate field for this event. The set of NewStream handlers exists
        /// only as helpers in m_aEventSinkHelpers whose m_NewStreamDelegate is set.
        /// </summary>
        public event _WMPCoreEvents_NewStreamEventHandler NewStream
        {
            add
            {
                bool lockTaken = false;
                try
                {
                    Monitor.Enter(this, ref lockTaken);
                    // The check and the Init call sit inside the lock. Outside it, two first
                    // subscribers could each run Init, and the second list would replace the first
                    // along with the helper added to it.
                    if (m_ConnectionPoint == null) Init();
                    _WMPCoreEvents_SinkHelper helper = new _WMPCoreEvents_SinkHelper();
                    int cookie = 0;
                    // If Advise throws, nothing is added to the list, and m_ConnectionPoint keeps
                    // whatever it held, including a connection point that Init has just obtained.
                    m_ConnectionPoint.Advise(helper, out cookie);
                    helper.m_dwCookie = cookie;
                    helper.m_NewStreamDelegate = value;
                    m_aEventSinkHelpers.Add(helper);
                }
                finally
                {
                    if(lockTaken) Monitor.Exit(this);
                }
            }
            remove
            {
                bool lockTaken = false;
                try
                {
                    Monitor.Enter(this, ref lockTaken);
                    if (m_aEventSinkHelpers != null)
                    {
                        int n, Count = m_aEventSinkHelpers.Count;
                        for (n = 0; n < Count; n++)
                        {
                            _WMPCoreEvents_SinkHelper helper = (_WMPCoreEvents_SinkHelper)(m_aEventSinkHelpers[n]);
                            // Only a helper created through this event's add can pass this test,
                            // because each add accessor here assigns exactly one delegate field on
                            // its helper.
                            if ((null != helper.m_NewStreamDelegate) && (helper.m_NewStreamDelegate.Equals(value)))
                            {
                                m_aEventSinkHelpers.RemoveAt(n);
                                m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                // Order of teardown: the helper is taken out of the list and
                                // unadvised before the connection point is released, so Unadvise
                                // still goes through a live wrapper.
                                if (Count == 1)
                                {
                                    Marshal.ReleaseComObject(m_ConnectionPoint);
                                    m_ConnectionPoint = null;
                                    m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                        }
                    }
                }
                finally
                {
                    if (lockTaken)
                        Monitor.Exit(this);
                }
            }
        }
        /// <summary>
        /// Handlers are stored in the m_DisconnectDelegate field of their helper. As with the other
        /// events, each subscription is its own COM registration on the shared connection point.
        /// </summary>
        public event _WMPCoreEvents_DisconnectEventHandler Disconnect
        {
            add
            {
                bool lockTaken = false;
                try
                {
                    // The accessors read and write the shared state, m_ConnectionPoint and
                    // m_aEventSinkHelpers, only while this lock is held.
                    Monitor.Enter(this, ref lockTaken);
                    if (m_ConnectionPoint == null) Init();
                    _WMPCoreEvents_SinkHelper helper = new _WMPCoreEvents_SinkHelper();
                    int cookie = 0;
                    // The sink given to Advise is a new object for each subscription, so
                    // unadvising one helper leaves every other helper's registration in place.
                    m_ConnectionPoint.Advise(helper, out cookie);
                    helper.m_dwCookie = cookie;
                    helper.m_DisconnectDelegate = value;
                    m_aEventSinkHelpers.Add(helper);
                }
                finally
                {
                    if(lockTaken) Monitor.Exit(this);
                }
            }
            remove
            {
                bool lockTaken = false;
                try
                {
                    Monitor.Enter(this, ref lockTaken);
                    if (m_aEventSinkHelpers != null)
                    {
                        int n, Count = m_aEventSinkHelpers.Count;
                        for (n = 0; n < Count; n++)
                        {
                            _WMPCoreEvents_SinkHelper helper = (_WMPCoreEvents_SinkHelper)(m_aEventSinkHelpers[n]);
                            // A remove with a handler that was added to a different event finds no
                            // helper here and changes nothing.
                            if ((null != helper.m_DisconnectDelegate) && (helper.m_DisconnectDelegate.Equals(value)))
                            {
                                m_aEventSinkHelpers.RemoveAt(n);
                                m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                // This branch releases the connection point only when the removed
                                // helper was the last one listed. The container from the
                                // constructor is kept for a later Init.
                                if (Count == 1)
                                {
                                    Marshal.ReleaseComObject(m_ConnectionPoint);
                                    m_ConnectionPoint = null;
                                    m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                        }
                    }
                }
                finally
                {
                    if (lockTaken)
                        Monitor.Exit(this);
                }
            }
        }
        /// <summary>
        /// Subscribing to Buffering when nothing else is subscribed triggers Init, one
        /// FindConnectionPoint call and one Advise. Each further Buffering handler adds one more
        /// Advise.
        /// </summary>
        public event _WMPCoreEvents_BufferingEventHandler Buffering
        {
            add
            {
                bool lockTaken = false;
                try
                {
                    // The lock object is the provider itself, and every accessor in the class
                    // shares it.
                    Monitor.Enter(this, ref lockTaken);
                    if (m_ConnectionPoint == null) Init();
                    _WMPCoreEvents_SinkHelper helper = new _WMPCoreEvents_SinkHelper();
                    int cookie = 0;
                    // The registration exists in COM from this call on. The following lines only
                    // record the cookie and the delegate and list the helper, all before the lock
                    // is released.
                    m_ConnectionPoint.Advise(helper, out cookie);
                    helper.m_dwCookie = cookie;
                    helper.m_BufferingDelegate = value;
                    m_aEventSinkHelpers.Add(helper);
                }
                finally
                {
                    if(lockTaken) Monitor.Exit(this);
                }
            }
            remove
            {
                bool lockTaken = false;
                try
                {
                    Monitor.Enter(this, ref lockTaken);
                    if (m_aEventSinkHelpers != null)
                    {
                        int n, Count = m_aEventSinkHelpers.Count;
                        for (n = 0; n < Count; n++)
                        {
                            _WMPCoreEvents_SinkHelper helper = (_WMPCoreEvents_SinkHelper)(m_aEventSinkHelpers[n]);
                            // Equals on a multicast delegate matches only a stored delegate with
                            // the same invocation list. Removing a combined delegate therefore
                            // does not remove its parts if they were added separately.
                            if ((null != helper.m_BufferingDelegate) && (helper.m_BufferingDelegate.Equals(value)))
                            {
                                m_aEventSinkHelpers.RemoveAt(n);
                                m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                // With Count 1 the loop can only have run for n=0, so the single
                                // helper was the one just removed and no helper is left listed.
                                if (Count == 1)
                                {
                                    Marshal.ReleaseComObject(m_ConnectionPoint);
                                    m_ConnectionPoint = null;
                                    m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                        }
                    }
                }
                finally
                {
                    if (lockTaken)
                        Monitor.Exit(this);
                }
            }
        }
        /// <summary>
        /// In remove, Error handlers are found by m_ErrorDelegate alone. The same scan also passes
        /// over the helpers of the other events in the list.
        /// </summary>
        public event _WMPCoreEvents_ErrorEventHandler Error
        {
            add
            {
                bool lockTaken = false;
                try
                {
                    Monitor.Enter(this, ref lockTaken);
                    // Because of this lazy lookup, constructing a provider does no COM work beyond
                    // the cast. Any failure of FindConnectionPoint shows up at the first add.
                    if (m_ConnectionPoint == null) Init();
                    _WMPCoreEvents_SinkHelper helper = new _WMPCoreEvents_SinkHelper();
                    int cookie = 0;
                    // Advise takes the helper as the sink. The cookie it returns is written to
                    // helper.m_dwCookie on the next line while the lock is still held.
                    m_ConnectionPoint.Advise(helper, out cookie);
                    helper.m_dwCookie = cookie;
                    helper.m_ErrorDelegate = value;
                    m_aEventSinkHelpers.Add(helper);
                }
                finally
                {
                    if(lockTaken) Monitor.Exit(this);
                }
            }
            remove
            {
                bool lockTaken = false;
                try
                {
                    Monitor.Enter(this, ref lockTaken);
                    if (m_aEventSinkHelpers != null)
                    {
                        int n, Count = m_aEventSinkHelpers.Count;
                        for (n = 0; n < Count; n++)
                        {
                            _WMPCoreEvents_SinkHelper helper = (_WMPCoreEvents_SinkHelper)(m_aEventSinkHelpers[n]);
                            // Example: with the list [hE1 for Error with handler X, hW for Warning
                            // with handler X], removing X from Error matches hE1 at n=0. The
                            // Warning helper keeps handler X registered.
                            if ((null != helper.m_ErrorDelegate) && (helper.m_ErrorDelegate.Equals(value)))
                            {
                                m_aEventSinkHelpers.RemoveAt(n);
                                m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                // In that example Count is 2, so the connection point stays for
                                // hW. Only a later removal of the Warning handler would release
                                // it.
                                if (Count == 1)
                                {
                                    Marshal.ReleaseComObject(m_ConnectionPoint);
                                    m_ConnectionPoint = null;
                                    m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                        }
                    }
                }
                finally
                {
                    if (lockTaken)
                        Monitor.Exit(this);
                }
            }
        }
        /// <summary>
        /// Mirrors the Error pair above, with m_WarningDelegate as the stored field. Both events
        /// share one connection point and one list.
        /// </summary>
        public event _WMPCoreEvents_WarningEventHandler Warning
        {
            add
            {
                bool lockTaken = false;
                try
                {
                    // If Enter does not complete, lockTaken stays false and the finally skips
                    // Exit.
                    Monitor.Enter(this, ref lockTaken);
                    if (m_ConnectionPoint == null) Init();
                    _WMPCoreEvents_SinkHelper helper = new _WMPCoreEvents_SinkHelper();
                    int cookie = 0;
                    // Each Warning handler is advised separately, so the connection point holds
                    // one sink registration from this provider for each listed helper of any
                    // event.
                    m_ConnectionPoint.Advise(helper, out cookie);
                    helper.m_dwCookie = cookie;
                    helper.m_WarningDelegate = value;
                    m_aEventSinkHelpers.Add(helper);
                }
                finally
                {
                    if(lockTaken) Monitor.Exit(this);
                }
            }
            remove
            {
                bool lockTaken = false;
                try
                {
                    Monitor.Enter(this, ref lockTaken);
                    if (m_aEventSinkHelpers != null)
                    {
                        int n, Count = m_aEventSinkHelpers.Count;
                        for (n = 0; n < Count; n++)
                        {
                            _WMPCoreEvents_SinkHelper helper = (_WMPCoreEvents_SinkHelper)(m_aEventSinkHelpers[n]);
                            // Each call removes at most one matching helper. Once no match is
                            // left, further calls with the same handler change nothing.
                            if ((null != helper.m_WarningDelegate) && (helper.m_WarningDelegate.Equals(value)))
                            {
                                m_aEventSinkHelpers.RemoveAt(n);
                                m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                if (Count == 1)
                                {
                                    // After this release, m_ConnectionPoint and the list are both
                                    // null. Remove accessors then take the early exit on the null
                                    // list until an add calls Init.
                                    Marshal.ReleaseComObject(m_ConnectionPoint);
                                    m_ConnectionPoint = null;
                                    m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                        }
                    }
                }
                finally
                {
                    if (lockTaken)
                        Monitor.Exit(this);
                }
            }
        }
        /// <summary>
        /// A subscription lasts as long as its helper is in the list. The list reference keeps the
        /// helper object reachable while COM holds it as a sink.
        /// </summary>
        public event _WMPCoreEvents_EndOfStreamEventHandler EndOfStream
        {
            add
            {
                bool lockTaken = false;
                try
                {
                    Monitor.Enter(this, ref lockTaken);
                    // m_ConnectionPoint is tested rather than the list because Advise needs the
                    // connection point; Init supplies both.
                    if (m_ConnectionPoint == null) Init();
                    _WMPCoreEvents_SinkHelper helper = new _WMPCoreEvents_SinkHelper();
                    int cookie = 0;
                    // cookie is local to this call. Only the copy in helper.m_dwCookie survives,
                    // and remove reads that copy.
                    m_ConnectionPoint.Advise(helper, out cookie);
                    helper.m_dwCookie = cookie;
                    helper.m_EndOfStreamDelegate = value;
                    m_aEventSinkHelpers.Add(helper);
                }
                finally
                {
                    if(lockTaken) Monitor.Exit(this);
                }
            }
            remove
            {
                bool lockTaken = false;
                try
                {
                    Monitor.Enter(this, ref lockTaken);
                    if (m_aEventSinkHelpers != null)
                    {
                        int n, Count = m_aEventSinkHelpers.Count;
                        for (n = 0; n < Count; n++)
                        {
                            _WMPCoreEvents_SinkHelper helper = (_WMPCoreEvents_SinkHelper)(m_aEventSinkHelpers[n]);
                            // Equals is called on the stored delegate with value as its argument,
                            // so a null value returns false and the list is left unchanged.
                            if ((null != helper.m_EndOfStreamDelegate) && (helper.m_EndOfStreamDelegate.Equals(value)))
                            {
                                m_aEventSinkHelpers.RemoveAt(n);
                                m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                // Count here is the list length taken at the top of remove: 1
                                // before RemoveAt and 0 after it, which is when the wrapper can be
                                // released.
                                if (Count == 1)
                                {
                                    Marshal.ReleaseComObject(m_ConnectionPoint);
                                    m_ConnectionPoint = null;
                                    m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                        }
                    }
                }
                finally
                {
                    if (lockTaken)
                        Monitor.Exit(this);
                }
            }
        }
        /// <summary>
        /// PositionChange subscriptions behave like the others in the class: connected lazily, one
        /// helper per handler, and torn down when the last helper of any event is removed.
        /// </summary>
        public event _WMPCoreEvents_PositionChangeEventHandler PositionChange
        {
            add
            {
                bool lockTaken = false;
                try
                {
                    Monitor.Enter(this, ref lockTaken);
                    // Calling Init while m_ConnectionPoint is set would replace the list and drop
                    // its helpers; the null test prevents that.
                    if (m_ConnectionPoint == null) Init();
                    _WMPCoreEvents_SinkHelper helper = new _WMPCoreEvents_SinkHelper();
                    int cookie = 0;
                    // The helper has no delegate assigned yet when Advise runs. The delegate is
                    // assigned on the following lines, before the lock is released.
                    m_ConnectionPoint.Advise(helper, out cookie);
                    helper.m_dwCookie = cookie;
                    helper.m_PositionChangeDelegate = value;
                    m_aEventSinkHelpers.Add(helper);
                }
                finally
                {
                    if(lockTaken) Monitor.Exit(this);
                }
            }
            remove
            {
                bool lockTaken = false;
                try
                {
                    Monitor.Enter(this, ref lockTaken);
                    if (m_aEventSinkHelpers != null)
                    {
                        int n, Count = m_aEventSinkHelpers.Count;
                        for (n = 0; n < Count; n++)
                        {
                            _WMPCoreEvents_SinkHelper helper = (_WMPCoreEvents_SinkHelper)(m_aEventSinkHelpers[n]);
                            // Helpers of this event are matched in list order, which is the order
                            // in which their add calls completed.
                            if ((null != helper.m_PositionChangeDelegate) && (helper.m_PositionChangeDelegate.Equals(value)))
                            {
                                m_aEventSinkHelpers.RemoveAt(n);
                                m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                // Example: with [hPos] as the only entry, a remove with its
                                // handler sees Count 1. After Unadvise the wrapper is released,
                                // and the next add of any event calls Init again.
                                if (Count == 1)
                                {
                                    Marshal.ReleaseComObject(m_ConnectionPoint);
                                    m_ConnectionPoint = null;
                                    m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                        }
                    }
                }
                finally
                {
                    if (lockTaken)
                        Monitor.Exit(this);
                }
            }
        }
        /// <summary>
        /// Handlers are stored in m_MarkerHitDelegate. Adding or removing one holds the provider
        /// lock for the whole operation, COM calls included.
        /// </summary>
        public event _WMPCoreEvents_MarkerHitEventHandler MarkerHit
        {
            add
            {
                bool lockTaken = false;
                try
                {
                    Monitor.Enter(this, ref lockTaken);
                    // Every add accessor has this same test, so whichever event is subscribed
                    // first performs the lookup.
                    if (m_ConnectionPoint == null) Init();
                    _WMPCoreEvents_SinkHelper helper = new _WMPCoreEvents_SinkHelper();
                    int cookie = 0;
                    // Advise is the point where this handler becomes a COM registration. The
                    // cookie it returns identifies that registration on the connection point.
                    m_ConnectionPoint.Advise(helper, out cookie);
                    helper.m_dwCookie = cookie;
                    helper.m_MarkerHitDelegate = value;
                    m_aEventSinkHelpers.Add(helper);
                }
                finally
                {
                    if(lockTaken) Monitor.Exit(this);
                }
            }
            remove
            {
                bool lockTaken = false;
                try
                {
                    Monitor.Enter(this, ref lockTaken);
                    if (m_aEventSinkHelpers != null)
                    {
                        int n, Count = m_aEventSinkHelpers.Count;
                        for (n = 0; n < Count; n++)
                        {
                            _WMPCoreEvents_SinkHelper helper = (_WMPCoreEvents_SinkHelper)(m_aEventSinkHelpers[n]);
                            // When several helpers hold equal MarkerHit delegates, the one at the
                            // lowest index is removed and the rest stay registered.
                            if ((null != helper.m_MarkerHitDelegate) && (helper.m_MarkerHitDelegate.Equals(value)))
                            {
                                m_aEventSinkHelpers.RemoveAt(n);
                                m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                // The release decision ignores which delegate field the helper
                                // had; only an emptied list triggers it.
                                if (Count == 1)
                                {
                                    Marshal.ReleaseComObject(m_ConnectionPoint);
                                    m_ConnectionPoint = null;
                                    m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                        }
                    }
                }
                finally
                {
                    if (lockTaken)
                        Monitor.Exit(this);
                }
            }
        }
        /// <summary>
        /// This pair never reads another event's delegate field. The event is independent of the
        /// others except for the shared list, lock and connection point.
        /// </summary>
        public event _WMPCoreEvents_DurationUnitChangeEventHandler DurationUnitChange
        {
            add
            {
                bool lockTaken = false;
                try
                {
                    Monitor.Enter(this, ref lockTaken);
                    // An exception from Init is raised before either field is assigned, so the
                    // provider is left as it was. The exception propagates to the caller of +=,
                    // and the finally still releases the lock.
                    if (m_ConnectionPoint == null) Init();
                    _WMPCoreEvents_SinkHelper helper = new _WMPCoreEvents_SinkHelper();
                    int cookie = 0;
                    // Every helper advised through this line is a separate sink object, and the
                    // connection point treats each one as a separate registration.
                    m_ConnectionPoint.Advise(helper, out cookie);
                    helper.m_dwCookie = cookie;
                    helper.m_DurationUnitChangeDelegate = value;
                    m_aEventSinkHelpers.Add(helper);
                }
                finally
                {
                    if(lockTaken) Monitor.Exit(this);
                }
            }
            remove
            {
                bool lockTaken = false;
                try
                {
                    Monitor.Enter(this, ref lockTaken);
                    if (m_aEventSinkHelpers != null)
                    {
                        int n, Count = m_aEventSinkHelpers.Count;
                        for (n = 0; n < Count; n++)
                        {
                            _WMPCoreEvents_SinkHelper helper = (_WMPCoreEvents_SinkHelper)(m_aEventSinkHelpers[n]);
                            // Equality decides the match, not reference identity, because
                            // Delegate.Equals compares method and target.
                            if ((null != helper.m_DurationUnitChangeDelegate) && (helper.m_DurationUnitChangeDelegate.Equals(value)))
                            {
                                m_aEventSinkHelpers.RemoveAt(n);
                                m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                // Example: with three helpers of different events listed, removing
                                // this event's helper sees Count 3 and leaves two, so the
                                // connection point stays in use.
                                if (Count == 1)
                                {
                                    Marshal.ReleaseComObject(m_ConnectionPoint);
                                    m_ConnectionPoint = null;
                                    m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                        }
                    }
                }
                finally
                {
                    if (lockTaken)
                        Monitor.Exit(this);
                }
            }
        }
        /// <summary>
        /// Stores value in m_CdromMediaChangeDelegate. As in each accessor pair here, it is the
        /// stored delegate, not the cookie, that identifies the subscription on removal.
        /// </summary>
        public event _WMPCoreEvents_CdromMediaChangeEventHandler CdromMediaChange
        {
            add
            {
                bool lockTaken = false;
                try
                {
                    Monitor.Enter(this, ref lockTaken);
                    // This test covers both the very first add and an add made after every earlier
                    // handler has been removed.
                    if (m_ConnectionPoint == null) Init();
                    _WMPCoreEvents_SinkHelper helper = new _WMPCoreEvents_SinkHelper();
                    int cookie = 0;
                    // The helper is registered before its delegate field is assigned. Holding the
                    // lock means no remove scans it in between.
                    m_ConnectionPoint.Advise(helper, out cookie);
                    helper.m_dwCookie = cookie;
                    helper.m_CdromMediaChangeDelegate = value;
                    m_aEventSinkHelpers.Add(helper);
                }
                finally
                {
                    if(lockTaken) Monitor.Exit(this);
                }
            }
            remove
            {
                bool lockTaken = false;
                try
                {
                    Monitor.Enter(this, ref lockTaken);
                    if (m_aEventSinkHelpers != null)
                    {
                        int n, Count = m_aEventSinkHelpers.Count;
                        for (n = 0; n < Count; n++)
                        {
                            _WMPCoreEvents_SinkHelper helper = (_WMPCoreEvents_SinkHelper)(m_aEventSinkHelpers[n]);
                            // A null value, or a handler never added here, lets n run through all
                            // Count entries without a match.
                            if ((null != helper.m_CdromMediaChangeDelegate) && (helper.m_CdromMediaChangeDelegate.Equals(value)))
                            {
                                m_aEventSinkHelpers.RemoveAt(n);
                                m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                if (Count == 1)
                                {
                                    // Each teardown releases the wrapper once. Afterwards the list
                                    // is null, so no remove can reach this line until an add runs
                                    // Init again.
                                    Marshal.ReleaseComObject(m_ConnectionPoint);
                                    m_ConnectionPoint = null;
                                    m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                        }
                    }
                }
                finally
                {
                    if (lockTaken)
                        Monitor.Exit(this);
                }
            }
        }
        /// <summary>
        /// Adding here appends a helper at the end of the shared list, after the helpers of every
        /// earlier subscription to any event.
        /// </summary>
        public event _WMPCoreEvents_PlaylistChangeEventHandler PlaylistChange
        {
            add
            {
                bool lockTaken = false;
                try
                {
                    // Both accessors acquire the same lock, so an add and a remove of
                    // PlaylistChange on different threads run one after the other.
                    Monitor.Enter(this, ref lockTaken);
                    if (m_ConnectionPoint == null) Init();
                    _WMPCoreEvents_SinkHelper helper = new _WMPCoreEvents_SinkHelper();
                    int cookie = 0;
                    // Advise uses the connection point cached in m_ConnectionPoint, which is
                    // looked up once and reused for all later Advise calls until teardown.
                    m_ConnectionPoint.Advise(helper, out cookie);
                    helper.m_dwCookie = cookie;
                    helper.m_PlaylistChangeDelegate = value;
                    m_aEventSinkHelpers.Add(helper);
                }
                finally
                {
                    if(lockTaken) Monitor.Exit(this);
                }
            }
            remove
            {
                bool lockTaken = false;
                try
                {
                    Monitor.Enter(this, ref lockTaken);
                    if (m_aEventSinkHelpers != null)
                    {
                        int n, Count = m_aEventSinkHelpers.Count;
                        for (n = 0; n < Count; n++)
                        {
                            _WMPCoreEvents_SinkHelper helper = (_WMPCoreEvents_SinkHelper)(m_aEventSinkHelpers[n]);
                            // Position in the list does not matter for matching. The scan checks
                            // each entry in turn until this event's field equals value.
                            if ((null != helper.m_PlaylistChangeDelegate) && (helper.m_PlaylistChangeDelegate.Equals(value)))
                            {
                                m_aEventSinkHelpers.RemoveAt(n);
                                m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                // Example: if PlaylistChange is subscribed once and nothing else
                                // is subscribed, one remove with that handler empties the list and
                                // releases the connection point.
                                if (Count == 1)
                                {
                                    Marshal.ReleaseComObject(m_ConnectionPoint);
                                    m_ConnectionPoint = null;
                                    m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                        }
                    }
                }
                finally
                {
                    if (lockTaken)
                        Monitor.Exit(this);
                }
            }
        }
        /// <summary>
        /// Each subscriber has its own helper, with m_CurrentPlaylistChangeDelegate set and its own
        /// cookie in m_dwCookie.
        /// </summary>
        public event _WMPCoreEvents_CurrentPlaylistChangeEventHandler CurrentPlaylistChange
        {
            add
            {
                bool lockTaken = false;
                try
                {
                    Monitor.Enter(this, ref lockTaken);
                    // The add accessors never release anything. Only the remove side gives the
                    // connection point back, when it empties the list.
                    if (m_ConnectionPoint == null) Init();
                    _WMPCoreEvents_SinkHelper helper = new _WMPCoreEvents_SinkHelper();
                    int cookie = 0;
                    // The helper becomes a registered sink at this call. Its cookie is needed to
                    // end the registration, so it is stored before the helper is listed.
                    m_ConnectionPoint.Advise(helper, out cookie);
                    helper.m_dwCookie = cookie;
                    helper.m_CurrentPlaylistChangeDelegate = value;
                    m_aEventSinkHelpers.Add(helper);
                }
                finally
                {
                    if(lockTaken) Monitor.Exit(this);
                }
            }
            remove
            {
                bool lockTaken = false;
                try
                {
                    Monitor.Enter(this, ref lockTaken);
                    if (m_aEventSinkHelpers != null)
                    {
                        int n, Count = m_aEventSinkHelpers.Count;
                        for (n = 0; n < Count; n++)
                        {
                            _WMPCoreEvents_SinkHelper helper = (_WMPCoreEvents_SinkHelper)(m_aEventSinkHelpers[n]);
                            // The search covers helpers of all events and uses the stored field to
                            // skip those not created by this event's add.
                            if ((null != helper.m_CurrentPlaylistChangeDelegate) && (helper.m_CurrentPlaylistChangeDelegate.Equals(value)))
                            {
                                m_aEventSinkHelpers.RemoveAt(n);
                                m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                if (Count == 1)
                                {
                                    Marshal.ReleaseComObject(m_ConnectionPoint);
                                    m_ConnectionPoint = null;
                                    m_aEventSinkHelpers = null;
                                }
                                // One matching helper is removed per call; the loop does not go on
                                // to look for further copies of the same handler.
                                break;
                            }
                        }
                    }
                }
                finally
                {
                    if (lockTaken)
                        Monitor.Exit(this);
                }
            }
        }
        /// <summary>
        /// Adding appends to the ArrayList. Removing scans it, and RemoveAt shifts the later
        /// entries, so the cost of a removal grows with the number of listed helpers across all
        /// events.
        /// </summary>
        public event _WMPCoreEvents_CurrentPlaylistItemAvailableEventHandler CurrentPlaylistItemAvailable
        {
            add
            {
                bool lockTaken = false;
                try
                {
                    Monitor.Enter(this, ref lockTaken);
                    // Only an add, never a remove, can trigger the connection-point lookup.
                    if (m_ConnectionPoint == null) Init();
                    _WMPCoreEvents_SinkHelper helper = new _WMPCoreEvents_SinkHelper();
                    int cookie = 0;
                    // Advise gives this helper its own cookie, and a second handler for this event
                    // gets another one.
                    m_ConnectionPoint.Advise(helper, out cookie);
                    helper.m_dwCookie = cookie;
                    helper.m_CurrentPlaylistItemAvailableDelegate = value;
                    m_aEventSinkHelpers.Add(helper);
                }
                finally
                {
                    if(lockTaken) Monitor.Exit(this);
                }
            }
            remove
            {
                bool lockTaken = false;
                try
                {
                    Monitor.Enter(this, ref lockTaken);
                    if (m_aEventSinkHelpers != null)
                    {
                        int n, Count = m_aEventSinkHelpers.Count;
                        for (n = 0; n < Count; n++)
                        {
                            _WMPCoreEvents_SinkHelper helper = (_WMPCoreEvents_SinkHelper)(m_aEventSinkHelpers[n]);
                            // A value equal to the stored delegate identifies the helper, and its
                            // cookie then tells Unadvise which registration to end.
                            if ((null != helper.m_CurrentPlaylistItemAvailableDelegate) && (helper.m_CurrentPlaylistItemAvailableDelegate.Equals(value)))
                            {
                                m_aEventSinkHelpers.RemoveAt(n);
                                m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                // If the removed helper was the only entry, the provider releases
                                // its connection point, and the next add has to run Init again.
                                if (Count == 1)
                                {
                                    Marshal.ReleaseComObject(m_ConnectionPoint);
                                    m_ConnectionPoint = null;
                                    m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                        }
                    }
                }
                finally
                {
                    if (lockTaken)
                        Monitor.Exit(this);
                }
            }
        }
        /// <summary>
        /// Handlers are kept in m_MediaChangeDelegate of per-subscription helpers, which share the
        /// list with all other events.
        /// </summary>
        public event _WMPCoreEvents_MediaChangeEventHandler MediaChange
        {
            add
            {
                bool lockTaken = false;
                try
                {
                    // This is the same instance lock taken by all the accessors. Monitor is
                    // re-entrant, so a nested call from the thread that already holds it acquires
                    // it again.
                    Monitor.Enter(this, ref lockTaken);
                    if (m_ConnectionPoint == null) Init();
                    _WMPCoreEvents_SinkHelper helper = new _WMPCoreEvents_SinkHelper();
                    int cookie = 0;
                    // Advise registers the helper with COM. The list keeps the helper referenced,
                    // so it outlives this call.
                    m_ConnectionPoint.Advise(helper, out cookie);
                    helper.m_dwCookie = cookie;
                    helper.m_MediaChangeDelegate = value;
                    m_aEventSinkHelpers.Add(helper);
                }
                finally
                {
                    if(lockTaken) Monitor.Exit(this);
                }
            }
            remove
            {
                bool lockTaken = false;
                try
                {
                    Monitor.Enter(this, ref lockTaken);
                    if (m_aEventSinkHelpers != null)
                    {
                        int n, Count = m_aEventSinkHelpers.Count;
                        for (n = 0; n < Count; n++)
                        {
                            _WMPCoreEvents_SinkHelper helper = (_WMPCoreEvents_SinkHelper)(m_aEventSinkHelpers[n]);
                            // A MediaChange helper is matched only by its stored delegate; helpers
                            // of other events with equal delegates are ignored here.
                            if ((null != helper.m_MediaChangeDelegate) && (helper.m_MediaChangeDelegate.Equals(value)))
                            {
                                m_aEventSinkHelpers.RemoveAt(n);
                                m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                // Example: with [hM] as the only entry, removal sees Count 1, so
                                // it unadvises, releases the connection point and nulls the list.
                                // A remove right after that returns at the null check.
                                if (Count == 1)
                                {
                                    Marshal.ReleaseComObject(m_ConnectionPoint);
                                    m_ConnectionPoint = null;
                                    m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                        }
                    }
                }
                finally
                {
                    if (lockTaken)
                        Monitor.Exit(this);
                }
            }
        }
        /// <summary>
        /// Works like the other events. Its handlers are recognized by a set
        /// m_CurrentMediaItemAvailableDelegate.
        /// </summary>
        public event _WMPCoreEvents_CurrentMediaItemAvailableEventHandler CurrentMediaItemAvailable
        {
            add
            {
                bool lockTaken = false;
                try
                {
                    Monitor.Enter(this, ref lockTaken);
                    // Init runs only when needed. If other events are already subscribed,
                    // m_ConnectionPoint is set and this line does nothing.
                    if (m_ConnectionPoint == null) Init();
                    _WMPCoreEvents_SinkHelper helper = new _WMPCoreEvents_SinkHelper();
                    int cookie = 0;
                    // One Advise per subscription means the connection point holds each helper as
                    // a separate sink until Unadvise is called with its cookie.
                    m_ConnectionPoint.Advise(helper, out cookie);
                    helper.m_dwCookie = cookie;
                    helper.m_CurrentMediaItemAvailableDelegate = value;
                    m_aEventSinkHelpers.Add(helper);
                }
                finally
                {
                    if(lockTaken) Monitor.Exit(this);
                }
            }
            remove
            {
                bool lockTaken = false;
                try
                {
                    Monitor.Enter(this, ref lockTaken);
                    if (m_aEventSinkHelpers != null)
                    {
                        int n, Count = m_aEventSinkHelpers.Count;
                        for (n = 0; n < Count; n++)
                        {
                            _WMPCoreEvents_SinkHelper helper = (_WMPCoreEvents_SinkHelper)(m_aEventSinkHelpers[n]);
                            // The first test keeps Equals from running on an unassigned field,
                            // which would throw NullReferenceException for helpers of other
                            // events.
                            if ((null != helper.m_CurrentMediaItemAvailableDelegate) && (helper.m_CurrentMediaItemAvailableDelegate.Equals(value)))
                            {
                                m_aEventSinkHelpers.RemoveAt(n);
                                m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                // A teardown needs the list to go from one entry to none within
                                // this call. A remove that finds no match leaves even a one-entry
                                // list intact.
                                if (Count == 1)
                                {
                                    Marshal.ReleaseComObject(m_ConnectionPoint);
                                    m_ConnectionPoint = null;
                                    m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                        }
                    }
                }
                finally
                {
                    if (lockTaken)
                        Monitor.Exit(this);
                }
            }
        }
        /// <summary>
        /// Stores value in m_CurrentItemChangeDelegate. The remove accessor below looks for that
        /// same delegate to find the helper and its cookie.
        /// </summary>
        public event _WMPCoreEvents_CurrentItemChangeEventHandler CurrentItemChange
        {
            add
            {
                bool lockTaken = false;
                try
                {
                    // The lock makes the null test, Init, Advise and Add a single step with
                    // respect to other accessors.
                    Monitor.Enter(this, ref lockTaken);
                    if (m_ConnectionPoint == null) Init();
                    _WMPCoreEvents_SinkHelper helper = new _WMPCoreEvents_SinkHelper();
                    int cookie = 0;
                    // Advise is called on the connection point cached in m_ConnectionPoint, which
                    // is shared with all other events.
                    m_ConnectionPoint.Advise(helper, out cookie);
                    helper.m_dwCookie = cookie;
                    helper.m_CurrentItemChangeDelegate = value;
                    m_aEventSinkHelpers.Add(helper);
                }
                finally
                {
                    if(lockTaken) Monitor.Exit(this);
                }
            }
            remove
            {
                bool lockTaken = false;
                try
                {
                    Monitor.Enter(this, ref lockTaken);
                    if (m_aEventSinkHelpers != null)
                    {
                        int n, Count = m_aEventSinkHelpers.Count;
                        for (n = 0; n < Count; n++)
                        {
                            _WMPCoreEvents_SinkHelper helper = (_WMPCoreEvents_SinkHelper)(m_aEventSinkHelpers[n]);
                            // Duplicate subscriptions of the same handler are removed one per
                            // call, the earliest added first.
                            if ((null != helper.m_CurrentItemChangeDelegate) && (helper.m_CurrentItemChangeDelegate.Equals(value)))
                            {
                                m_aEventSinkHelpers.RemoveAt(n);
                                m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                // Count is compared with 1 rather than reading the list again,
                                // because it already holds the length from before the removal.
                                if (Count == 1)
                                {
                                    Marshal.ReleaseComObject(m_ConnectionPoint);
                                    m_ConnectionPoint = null;
                                    m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                        }
                    }
                }
                finally
                {
                    if (lockTaken)
                        Monitor.Exit(this);
                }
            }
        }
        /// <summary>
        /// Handlers are stored in m_MediaCollectionChangeDelegate. Subscriptions to the events with
        /// similar names use other fields and do not interfere with these.
        /// </summary>
        public event _WMPCoreEvents_MediaCollectionChangeEventHandler MediaCollectionChange
        {
            add
            {
                bool lockTaken = false;
                try
                {
                    Monitor.Enter(this, ref lockTaken);
                    // The list created by Init receives every helper added until the next
                    // teardown, whatever event it serves.
                    if (m_ConnectionPoint == null) Init();
                    _WMPCoreEvents_SinkHelper helper = new _WMPCoreEvents_SinkHelper();
                    int cookie = 0;
                    // On return the helper is live in COM, and its cookie and delegate are then
                    // recorded under the same lock.
                    m_ConnectionPoint.Advise(helper, out cookie);
                    helper.m_dwCookie = cookie;
                    helper.m_MediaCollectionChangeDelegate = value;
                    m_aEventSinkHelpers.Add(helper);
                }
                finally
                {
                    if(lockTaken) Monitor.Exit(this);
                }
            }
            remove
            {
                bool lockTaken = false;
                try
                {
                    Monitor.Enter(this, ref lockTaken);
                    if (m_aEventSinkHelpers != null)
                    {
                        int n, Count = m_aEventSinkHelpers.Count;
                        for (n = 0; n < Count; n++)
                        {
                            _WMPCoreEvents_SinkHelper helper = (_WMPCoreEvents_SinkHelper)(m_aEventSinkHelpers[n]);
                            // Example: with [hChange for X, hAdded for X on
                            // MediaCollectionMediaAdded], removing X from this event matches only
                            // n=0. The MediaCollectionMediaAdded subscription stays in place.
                            if ((null != helper.m_MediaCollectionChangeDelegate) && (helper.m_MediaCollectionChangeDelegate.Equals(value)))
                            {
                                m_aEventSinkHelpers.RemoveAt(n);
                                m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                // In that example the Count test sees 2, so nothing is released.
                                if (Count == 1)
                                {
                                    Marshal.ReleaseComObject(m_ConnectionPoint);
                                    m_ConnectionPoint = null;
                                    m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                        }
                    }
                }
                finally
                {
                    if (lockTaken)
                        Monitor.Exit(this);
                }
            }
        }
        /// <summary>
        /// Handlers go into m_MediaCollectionAttributeStringAddedDelegate of new helpers, with one
        /// helper and one cookie per add.
        /// </summary>
        public event _WMPCoreEvents_MediaCollectionAttributeStringAddedEventHandler MediaCollectionAttributeStringAdded
        {
            add
            {
                bool lockTaken = false;
                try
                {
                    Monitor.Enter(this, ref lockTaken);
                    // If all earlier subscriptions were removed, the connection point is looked up
                    // again here through the container.
                    if (m_ConnectionPoint == null) Init();
                    _WMPCoreEvents_SinkHelper helper = new _WMPCoreEvents_SinkHelper();
                    int cookie = 0;
                    // A failure of this Advise leaves the helpers added earlier, and their
                    // registrations, untouched.
                    m_ConnectionPoint.Advise(helper, out cookie);
                    helper.m_dwCookie = cookie;
                    helper.m_MediaCollectionAttributeStringAddedDelegate = value;
                    m_aEventSinkHelpers.Add(helper);
                }
                finally
                {
                    if(lockTaken) Monitor.Exit(this);
                }
            }
            remove
            {
                bool lockTaken = false;
                try
                {
                    Monitor.Enter(this, ref lockTaken);
                    if (m_aEventSinkHelpers != null)
                    {
                        int n, Count = m_aEventSinkHelpers.Count;
                        for (n = 0; n < Count; n++)
                        {
                            _WMPCoreEvents_SinkHelper helper = (_WMPCoreEvents_SinkHelper)(m_aEventSinkHelpers[n]);
                            // Matching by Equals lets a caller unsubscribe with a newly created
                            // delegate for the same method and target.
                            if ((null != helper.m_MediaCollectionAttributeStringAddedDelegate) && (helper.m_MediaCollectionAttributeStringAddedDelegate.Equals(value)))
                            {
                                m_aEventSinkHelpers.RemoveAt(n);
                                m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                // While other helpers are still listed, Count is above 1 and the
                                // connection point is kept.
                                if (Count == 1)
                                {
                                    Marshal.ReleaseComObject(m_ConnectionPoint);
                                    m_ConnectionPoint = null;
                                    m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                        }
                    }
                }
                finally
                {
                    if (lockTaken)
                        Monitor.Exit(this);
                }
            }
        }
        /// <summary>
        /// The same pattern, keyed on m_MediaCollectionAttributeStringRemovedDelegate.
        /// </summary>
        public event _WMPCoreEvents_MediaCollectionAttributeStringRemovedEventHandler MediaCollectionAttributeStringRemoved
        {
            add
            {
                bool lockTaken = false;
                try
                {
                    // Holding the lock while calling into COM keeps the list in step with the
                    // registrations, at the cost of serializing all subscription changes.
                    Monitor.Enter(this, ref lockTaken);
                    if (m_ConnectionPoint == null) Init();
                    _WMPCoreEvents_SinkHelper helper = new _WMPCoreEvents_SinkHelper();
                    int cookie = 0;
                    // The cookie returned here identifies this helper's registration on the
                    // connection point.
                    m_ConnectionPoint.Advise(helper, out cookie);
                    helper.m_dwCookie = cookie;
                    helper.m_MediaCollectionAttributeStringRemovedDelegate = value;
                    m_aEventSinkHelpers.Add(helper);
                }
                finally
                {
                    if(lockTaken) Monitor.Exit(this);
                }
            }
            remove
            {
                bool lockTaken = false;
                try
                {
                    Monitor.Enter(this, ref lockTaken);
                    if (m_aEventSinkHelpers != null)
                    {
                        int n, Count = m_aEventSinkHelpers.Count;
                        for (n = 0; n < Count; n++)
                        {
                            _WMPCoreEvents_SinkHelper helper = (_WMPCoreEvents_SinkHelper)(m_aEventSinkHelpers[n]);
                            // Helpers of the other attribute events are skipped because this field
                            // is not the one their add assigned.
                            if ((null != helper.m_MediaCollectionAttributeStringRemovedDelegate) && (helper.m_MediaCollectionAttributeStringRemovedDelegate.Equals(value)))
                            {
                                m_aEventSinkHelpers.RemoveAt(n);
                                m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                // The release happens only on the call that removes the final
                                // helper. Until then, each remove just unadvises one registration.
                                if (Count == 1)
                                {
                                    Marshal.ReleaseComObject(m_ConnectionPoint);
                                    m_ConnectionPoint = null;
                                    m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                        }
                    }
                }
                finally
                {
                    if (lockTaken)
                        Monitor.Exit(this);
                }
            }
        }
        /// <summary>
        /// Handlers are tracked through m_MediaCollectionAttributeStringChangedDelegate, and
        /// removal finds them with Delegate.Equals.
        /// </summary>
        public event _WMPCoreEvents_MediaCollectionAttributeStringChangedEventHandler MediaCollectionAttributeStringChanged
        {
            add
            {
                bool lockTaken = false;
                try
                {
                    // Inside the lock, the add sees m_ConnectionPoint and m_aEventSinkHelpers in a
                    // consistent state.
                    Monitor.Enter(this, ref lockTaken);
                    if (m_ConnectionPoint == null) Init();
                    _WMPCoreEvents_SinkHelper helper = new _WMPCoreEvents_SinkHelper();
                    int cookie = 0;
                    // Advise adds a registration, and m_dwCookie on the helper is the link that
                    // remove follows to end it.
                    m_ConnectionPoint.Advise(helper, out cookie);
                    helper.m_dwCookie = cookie;
                    helper.m_MediaCollectionAttributeStringChangedDelegate = value;
                    m_aEventSinkHelpers.Add(helper);
                }
                finally
                {
                    if(lockTaken) Monitor.Exit(this);
                }
            }
            remove
            {
                bool lockTaken = false;
                try
                {
                    Monitor.Enter(this, ref lockTaken);
                    if (m_aEventSinkHelpers != null)
                    {
                        int n, Count = m_aEventSinkHelpers.Count;
                        for (n = 0; n < Count; n++)
                        {
                            _WMPCoreEvents_SinkHelper helper = (_WMPCoreEvents_SinkHelper)(m_aEventSinkHelpers[n]);
                            // The scan compares value with this field only, so equal handlers on
                            // other events are not touched.
                            if ((null != helper.m_MediaCollectionAttributeStringChangedDelegate) && (helper.m_MediaCollectionAttributeStringChangedDelegate.Equals(value)))
                            {
                                m_aEventSinkHelpers.RemoveAt(n);
                                m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                // Example: with [hChanged] and Count 1, removal empties the list,
                                // Unadvise ends its registration, and the connection point wrapper
                                // is released.
                                if (Count == 1)
                                {
                                    Marshal.ReleaseComObject(m_ConnectionPoint);
                                    m_ConnectionPoint = null;
                                    m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                        }
                    }
                }
                finally
                {
                    if (lockTaken)
                        Monitor.Exit(this);
                }
            }
        }
        /// <summary>
        /// Per-handler helpers with m_PlaylistCollectionChangeDelegate set, all advised on the
        /// shared connection point.
        /// </summary>
        public event _WMPCoreEvents_PlaylistCollectionChangeEventHandler PlaylistCollectionChange
        {
            add
            {
                bool lockTaken = false;
                try
                {
                    // The provider lock stops concurrent subscribers from interleaving their
                    // Advise calls and list updates.
                    Monitor.Enter(this, ref lockTaken);
                    if (m_ConnectionPoint == null) Init();
                    _WMPCoreEvents_SinkHelper helper = new _WMPCoreEvents_SinkHelper();
                    int cookie = 0;
                    // Each helper registered here needs its own Unadvise later, which the remove
                    // accessor makes with the stored cookie.
                    m_ConnectionPoint.Advise(helper, out cookie);
                    helper.m_dwCookie = cookie;
                    helper.m_PlaylistCollectionChangeDelegate = value;
                    m_aEventSinkHelpers.Add(helper);
                }
                finally
                {
                    if(lockTaken) Monitor.Exit(this);
                }
            }
            remove
            {
                bool lockTaken = false;
                try
                {
                    Monitor.Enter(this, ref lockTaken);
                    if (m_aEventSinkHelpers != null)
                    {
                        int n, Count = m_aEventSinkHelpers.Count;
                        for (n = 0; n < Count; n++)
                        {
                            _WMPCoreEvents_SinkHelper helper = (_WMPCoreEvents_SinkHelper)(m_aEventSinkHelpers[n]);
                            // Only this event's helpers can match, because only this event's add
                            // assigns this field.
                            if ((null != helper.m_PlaylistCollectionChangeDelegate) && (helper.m_PlaylistCollectionChangeDelegate.Equals(value)))
                            {
                                m_aEventSinkHelpers.RemoveAt(n);
                                m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                // Every remove accessor has this same release branch, so the last
                                // removal of any event performs the teardown.
                                if (Count == 1)
                                {
                                    Marshal.ReleaseComObject(m_ConnectionPoint);
                                    m_ConnectionPoint = null;
                                    m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                        }
                    }
                }
                finally
                {
                    if (lockTaken)
                        Monitor.Exit(this);
                }
            }
        }
        /// <summary>
        /// Handlers go into m_PlaylistCollectionPlaylistAddedDelegate. The pair follows the same
        /// add and remove steps as every other event.
        /// </summary>
        public event _WMPCoreEvents_PlaylistCollectionPlaylistAddedEventHandler PlaylistCollectionPlaylistAdded
        {
            add
            {
                bool lockTaken = false;
                try
                {
                    Monitor.Enter(this, ref lockTaken);
                    // The first add after construction, or after a teardown, runs Init here.
                    if (m_ConnectionPoint == null) Init();
                    _WMPCoreEvents_SinkHelper helper = new _WMPCoreEvents_SinkHelper();
                    int cookie = 0;
                    // The helper passed to Advise is the same object stored in the list, so that
                    // object is later found and unadvised.
                    m_ConnectionPoint.Advise(helper, out cookie);
                    helper.m_dwCookie = cookie;
                    helper.m_PlaylistCollectionPlaylistAddedDelegate = value;
                    m_aEventSinkHelpers.Add(helper);
                }
                finally
                {
                    if(lockTaken) Monitor.Exit(this);
                }
            }
            remove
            {
                bool lockTaken = false;
                try
                {
                    Monitor.Enter(this, ref lockTaken);
                    if (m_aEventSinkHelpers != null)
                    {
                        int n, Count = m_aEventSinkHelpers.Count;
                        for (n = 0; n < Count; n++)
                        {
                            _WMPCoreEvents_SinkHelper helper = (_WMPCoreEvents_SinkHelper)(m_aEventSinkHelpers[n]);
                            // Equal delegates match, and the first match in list order is the one
                            // removed.
                            if ((null != helper.m_PlaylistCollectionPlaylistAddedDelegate) && (helper.m_PlaylistCollectionPlaylistAddedDelegate.Equals(value)))
                            {
                                m_aEventSinkHelpers.RemoveAt(n);
                                m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                // Example: with one helper of this event and no others, removing
                                // it sees Count 1 and releases the connection point.
                                if (Count == 1)
                                {
                                    Marshal.ReleaseComObject(m_ConnectionPoint);
                                    m_ConnectionPoint = null;
                                    m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                        }
                    }
                }
                finally
                {
                    if (lockTaken)
                        Monitor.Exit(this);
                }
            }
        }
        /// <summary>
        /// Keyed on m_PlaylistCollectionPlaylistRemovedDelegate, with the same lazy connect and
        /// empty-list teardown as the other events.
        /// </summary>
        public event _WMPCoreEvents_PlaylistCollectionPlaylistRemovedEventHandler PlaylistCollectionPlaylistRemoved
        {
            add
            {
                bool lockTaken = false;
                try
                {
                    Monitor.Enter(this, ref lockTaken);
                    // The same lazy lookup as in the other add accessors.
                    if (m_ConnectionPoint == null) Init();
                    _WMPCoreEvents_SinkHelper helper = new _WMPCoreEvents_SinkHelper();
                    int cookie = 0;
                    // Registers this helper as a separate sink with its own cookie.
                    m_ConnectionPoint.Advise(helper, out cookie);
                    helper.m_dwCookie = cookie;
                    helper.m_PlaylistCollectionPlaylistRemovedDelegate = value;
                    m_aEventSinkHelpers.Add(helper);
                }
                finally
                {
                    if(lockTaken) Monitor.Exit(this);
                }
            }
            remove
            {
                bool lockTaken = false;
                try
                {
                    Monitor.Enter(this, ref lockTaken);
                    if (m_aEventSinkHelpers != null)
                    {
                        int n, Count = m_aEventSinkHelpers.Count;
                        for (n = 0; n < Count; n++)
                        {
                            _WMPCoreEvents_SinkHelper helper = (_WMPCoreEvents_SinkHelper)(m_aEventSinkHelpers[n]);
                            // Only helpers created by this event's add can pass this test.
                            if ((null != helper.m_PlaylistCollectionPlaylistRemovedDelegate) && (helper.m_PlaylistCollectionPlaylistRemovedDelegate.Equals(value)))
                            {
                                m_aEventSinkHelpers.RemoveAt(n);
                                m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                // If this removal leaves the list empty, the connection point is
                                // released and the fields are nulled for a later Init.
                                if (Count == 1)
                                {
                                    Marshal.ReleaseComObject(m_ConnectionPoint);
                                    m_ConnectionPoint = null;
                                    m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                        }
                    }
                }
                finally
                {
                    if (lockTaken)
                        Monitor.Exit(this);
                }
            }
        }
        /// <summary>
        /// Keeps the COM source object as an IConnectionPointContainer. The cast throws
        /// InvalidCastException if p does not implement that interface. No connection point is
        /// looked up here; that waits for the first add to any event.
        /// </summary>
        public _WMPCoreEvents_EventProvider(object p)
        {
            // The container is kept for the provider's lifetime, and Init uses it again after
            // every teardown.
            m_ConnectionPointContainer = (ComTypes.IConnectionPointContainer)p;
        }
        /// <summary>
        /// Runs the type's Finalize method through reflection, so its work happens now. It then
        /// tells the garbage collector not to run finalization for this instance a second time.
        /// </summary>
        public void Dispose()
        {
            // GetMethod with NonPublic | Instance looks up a non-public instance method named
            // Finalize on this type, and Invoke with null arguments calls it on this instance.
            typeof(_WMPCoreEvents_EventProvider).GetMethod("Finalize", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(this, null);
            // Called after the explicit Finalize so that the runtime's finalizer thread does not
            // repeat it.
            GC.SuppressFinalize(this);
        }
    }
}
