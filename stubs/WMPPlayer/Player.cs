// Stands in for the Windows Media Player COM object as the runtime's COM event machinery sees it:
// its IConnectionPointContainer (plain managed code here) and its _WMPCoreEvents connection point,
// which is a real COM object (a hand-made IUnknown + IConnectionPoint vtable) so that
// Marshal.ReleaseComObject in WMPLib._WMPCoreEvents_EventProvider works on it.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using ComTypes = System.Runtime.InteropServices.ComTypes;
using WMPLib;

namespace WMPPlayer
{
	public sealed class Player : ComTypes.IConnectionPointContainer
	{
		private const int E_NOTIMPL = unchecked((int)0x80004001), E_NOINTERFACE = unchecked((int)0x80004002);
		private const int CONNECT_E_NOCONNECTION = unchecked((int)0x80040200);
		private static readonly Guid IID_IUnknown = new Guid("00000000-0000-0000-C000-000000000046");
		private static readonly Guid IID_IConnectionPoint = typeof(ComTypes.IConnectionPoint).GUID;
		private static readonly Guid IID_WMPCoreEvents = typeof(_WMPCoreEvents).GUID;

		private delegate int QueryInterfaceFn(IntPtr self, ref Guid iid, out IntPtr ppv);
		private delegate int RefFn(IntPtr self);
		private delegate int AdviseFn(IntPtr self, IntPtr sink, out int cookie);
		private delegate int UnadviseFn(IntPtr self, int cookie);
		private delegate int NotImplFn(IntPtr self, IntPtr arg);

		// The vtable slots; kept static so the delegates behind the function pointers stay alive.
		private static readonly Delegate[] slots =
		{
			new QueryInterfaceFn(QueryInterface), new RefFn(AddRef), new RefFn(Release),
			new NotImplFn(NotImpl), new NotImplFn(NotImpl), // GetConnectionInterface, GetConnectionPointContainer
			new AdviseFn(Advise), new UnadviseFn(Unadvise), new NotImplFn(NotImpl), // EnumConnections
		};
		private static readonly IntPtr vtable = MakeVtable();

		private readonly Dictionary<int, _WMPCoreEvents> sinks = new Dictionary<int, _WMPCoreEvents>();
		private int nextCookie;
		private IntPtr cp;  // the connection point: [vtable][GCHandle of this Player]; zero once released
		private GCHandle self;
		// Kept while open: Mono finalizes an unreachable wrapper on its own, maybe before the
		// provider's finalizer unadvises through it; on Windows it lives until released.
		private object wrapper;

		/// <summary>Reference count of the connection point (0 = released).</summary>
		public int RefCount { get; private set; }
		/// <summary>Number of advised sinks.</summary>
		public int Connections => sinks.Count;

		private static IntPtr MakeVtable()
		{
			IntPtr v = Marshal.AllocHGlobal(IntPtr.Size * slots.Length);
			for (int i = 0; i < slots.Length; i++)
				Marshal.WriteIntPtr(v, i * IntPtr.Size, Marshal.GetFunctionPointerForDelegate(slots[i]));
			return v;
		}

		private static Player Of(IntPtr p) => (Player)GCHandle.FromIntPtr(Marshal.ReadIntPtr(p, IntPtr.Size)).Target;

		// Makes a new connection point if the last one was released, and hands it out in a runtime wrapper.
		public void FindConnectionPoint(ref Guid riid, out ComTypes.IConnectionPoint ppCP)
		{
			if (riid != IID_WMPCoreEvents) throw new COMException("no such connection point", CONNECT_E_NOCONNECTION);
			if (cp == IntPtr.Zero)
			{
				self = GCHandle.Alloc(this);
				cp = Marshal.AllocHGlobal(IntPtr.Size * 2);
				Marshal.WriteIntPtr(cp, vtable);
				Marshal.WriteIntPtr(cp, IntPtr.Size, GCHandle.ToIntPtr(self));
				RefCount = 1;
				ppCP = (ComTypes.IConnectionPoint)Marshal.GetObjectForIUnknown(cp);
				Marshal.Release(cp);
				wrapper = ppCP;
			}
			else
				ppCP = (ComTypes.IConnectionPoint)Marshal.GetObjectForIUnknown(cp);
		}

		public void EnumConnectionPoints(out ComTypes.IEnumConnectionPoints ppEnum) => throw new NotImplementedException();

		private static int QueryInterface(IntPtr p, ref Guid iid, out IntPtr ppv)
		{
			if (iid == IID_IUnknown || iid == IID_IConnectionPoint)
			{
				ppv = p;
				AddRef(p);
				return 0;
			}
			ppv = IntPtr.Zero;
			return E_NOINTERFACE;
		}

		private static int AddRef(IntPtr p) => ++Of(p).RefCount;

		private static int Release(IntPtr p)
		{
			Player pl = Of(p);
			if (--pl.RefCount == 0)
			{
				pl.self.Free();
				Marshal.FreeHGlobal(p);
				pl.cp = IntPtr.Zero;
				pl.wrapper = null;
			}
			return pl.RefCount;
		}

		private static int Advise(IntPtr p, IntPtr sink, out int cookie)
		{
			Player pl = Of(p);
			cookie = ++pl.nextCookie;
			pl.sinks.Add(cookie, (_WMPCoreEvents)Marshal.GetObjectForIUnknown(sink));
			return 0;
		}

		private static int Unadvise(IntPtr p, int cookie) => Of(p).sinks.Remove(cookie) ? 0 : CONNECT_E_NOCONNECTION;

		private static int NotImpl(IntPtr p, IntPtr arg) => E_NOTIMPL;

		/// <summary>Raises an event on every advised sink.</summary>
		public void Raise(Action<_WMPCoreEvents> e)
		{
			foreach (_WMPCoreEvents s in new List<_WMPCoreEvents>(sinks.Values)) e(s);
		}

		public void PlayStateChange(int newState) => Raise(s => s.PlayStateChange(newState));
		public void PositionChange(double oldPosition, double newPosition) => Raise(s => s.PositionChange(oldPosition, newPosition));
		public void ScriptCommand(string scType, string param) => Raise(s => s.ScriptCommand(scType, param));
	}
}
