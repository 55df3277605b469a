/*
 * Checks the event provider type in the WMPLib assembly, which is reached by reflection by its
 * name. Each test builds a provider over a new Player, adds and removes handlers through the
 * provider's events, and reads the Player's Connections and RefCount to see whether it is
 * connected. Events are sent with Player.Raise or its named methods, and each handler logs into
 * got so the tests can compare what arrived.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using WMPLib;
using WMPPlayer;
using Xunit;

namespace FileListView.Tests
{
	public class WMPLibTests : IDisposable
	{
		/// <summary>
		/// The type is looked up by its full name in the assembly that defines _WMPCoreEvents.
		/// </summary>
		static readonly Type ProviderType = typeof(_WMPCoreEvents).Assembly.GetType("WMPLib._WMPCoreEvents_EventProvider");

		readonly Player player = new Player();
		readonly IDisposable provider;
		readonly List<string> got = new List<string>();

		public WMPLibTests()
		{
			// The provider is created through its constructor that takes the player.
			provider = (IDisposable)Activator.CreateInstance(ProviderType, player);
		}

		// Under Mono a provider still open when the test domain unloads may meet its wrapper already finalized.
		public void Dispose() => provider.Dispose();

		/// <summary>
		/// Add and Remove call the event's add and remove accessors, as += and -= on the provider
		/// would.
		/// </summary>
		void Add(string ev, Delegate d) => ProviderType.GetEvent(ev).AddEventHandler(provider, d);
		void Remove(string ev, Delegate d) => ProviderType.GetEvent(ev).RemoveEventHandler(provider, d);

		/// <summary>
		/// State builds a PlayStateChange handler that logs its name and the new state, such as
		/// "a:3".
		/// </summary>
		_WMPCoreEvents_PlayStateChangeEventHandler State(string name) => s => got.Add(name + ":" + s);

		// Any of the 36 events: adding connects, and the raised event reaches that handler alone, with its arguments.
		[Fact]
		public void EveryEventReachesItsOwnHandler()
		{
			foreach (EventInfo ev in ProviderType.GetEvents())
			{
				MethodInfo invoke = ev.EventHandlerType.GetMethod("Invoke");
				// For each event, a handler of its exact delegate type is compiled from an
				// expression tree. The handler boxes every parameter and passes the event name and
				// values to record, so one recorder serves every signature.
				var ps = invoke.GetParameters().Select(p => Expression.Parameter(p.ParameterType, p.Name)).ToArray();
				Action<string, object[]> record = (n, a) => got.Add(n + "(" + string.Join(",", a) + ")");
				var body = Expression.Invoke(Expression.Constant(record), Expression.Constant(ev.Name),
					Expression.NewArrayInit(typeof(object), ps.Select(p => Expression.Convert(p, typeof(object)))));
				Add(ev.Name, Expression.Lambda(ev.EventHandlerType, body, ps).Compile());
			}
			// Each of the 36 events now has one handler.
			Assert.Equal(36, player.Connections);
			Assert.True(player.RefCount > 0);

			foreach (MethodInfo m in typeof(_WMPCoreEvents).GetMethods())
			{
				got.Clear();
				// Arguments come from each parameter's position and type: ints are i+7, doubles
				// i+0.5, enums i+1, strings "s"+i. Each call therefore gets values whose text can
				// be matched.
				object[] args = m.GetParameters().Select((p, i) =>
					p.ParameterType == typeof(int) ? i + 7 : p.ParameterType == typeof(double) ? i + 0.5 :
					p.ParameterType == typeof(bool) ? true : p.ParameterType == typeof(string) ? "s" + i :
					p.ParameterType.IsEnum ? Enum.ToObject(p.ParameterType, i + 1) : (object)("o" + i)).ToArray();
				player.Raise(s => m.Invoke(s, args));
				// got must hold exactly one entry, the raised method's own name and arguments.
				Assert.Equal(new[] { m.Name + "(" + string.Join(",", args) + ")" }, got);
			}
		}

		[Fact]
		public void TwoHandlersBothGetItAndRemovingOneStopsOnlyIt()
		{
			var a = State("a");
			var b = State("b");
			Add("PlayStateChange", a);
			Add("PlayStateChange", b);
			player.PlayStateChange(3);
			// Both handlers on the one event receive it, in the order they were added.
			Assert.Equal(new[] { "a:3", "b:3" }, got);

			got.Clear();
			Remove("PlayStateChange", a);
			player.PlayStateChange(1);
			Assert.Equal(new[] { "b:1" }, got);
			// With a removed, one connection remains, serving b.
			Assert.Equal(1, player.Connections);
		}

		[Fact]
		public void LastRemoveReleasesAndLaterAddReopens()
		{
			var a = State("a");
			_WMPCoreEvents_ScriptCommandEventHandler sc = (t, p) => got.Add(t + "=" + p);
			Add("PlayStateChange", a);
			Add("ScriptCommand", sc);
			Remove("PlayStateChange", a);
			// The player stays referenced while ScriptCommand still has a handler. Removing the
			// last handler of all drops both counts to 0.
			Assert.True(player.RefCount > 0);
			Remove("ScriptCommand", sc);
			Assert.Equal(0, player.Connections);
			Assert.Equal(0, player.RefCount);

			// Adding a handler after the full release connects again, and events flow.
			Add("ScriptCommand", sc);
			Assert.True(player.RefCount > 0);
			player.ScriptCommand("URL", "x.wmv");
			Assert.Equal(new[] { "URL=x.wmv" }, got);
		}

		[Fact]
		public void DisposeUnadvisesAll()
		{
			Add("PlayStateChange", State("a"));
			Add("PositionChange", new _WMPCoreEvents_PositionChangeEventHandler((o, n) => got.Add("pos")));
			// Disposing with handlers still attached must disconnect everything, so a later event
			// reaches no handler.
			provider.Dispose();
			Assert.Equal(0, player.Connections);
			Assert.Equal(0, player.RefCount);
			player.PlayStateChange(3);
			Assert.Empty(got);
		}
	}
}
