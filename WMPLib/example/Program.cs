// Does the runtime's part for a player: makes the core-event provider, adds handlers,
// has the stand-in player raise the events, then removes the handlers and disposes.
// Usage: WMPLibExample.exe <NewState> <oldPosition> <newPosition> <scType> <Param>
using System;
using System.Globalization;
using WMPLib;
using WMPPlayer;

static class Program
{
    static void Main(string[] args)
    {
        var player = new Player();
        // The provider is internal; the runtime makes it by reflection too.
        Type type = typeof(_WMPCoreEvents).Assembly.GetType("WMPLib._WMPCoreEvents_EventProvider");
        var provider = (IDisposable)Activator.CreateInstance(type, player);

        var handlers = new (string Event, Delegate Handler)[]
        {
            ("PlayStateChange", new _WMPCoreEvents_PlayStateChangeEventHandler(s => Console.WriteLine($"  PlayStateChange: NewState={s}"))),
            ("PositionChange", new _WMPCoreEvents_PositionChangeEventHandler((o, n) => Console.WriteLine($"  PositionChange: oldPosition={o} newPosition={n}"))),
            ("ScriptCommand", new _WMPCoreEvents_ScriptCommandEventHandler((t, p) => Console.WriteLine($"  ScriptCommand: scType={t} Param={p}"))),
        };
        foreach (var h in handlers)
        {
            type.GetEvent(h.Event).AddEventHandler(provider, h.Handler);
            Console.WriteLine($"add {h.Event}: connections={player.Connections} connection point refs={player.RefCount}");
        }

        Console.WriteLine("raise:");
        player.PlayStateChange(int.Parse(args[0]));
        player.PositionChange(double.Parse(args[1], CultureInfo.InvariantCulture), double.Parse(args[2], CultureInfo.InvariantCulture));
        player.ScriptCommand(args[3], args[4]);

        foreach (var h in handlers)
        {
            type.GetEvent(h.Event).RemoveEventHandler(provider, h.Handler);
            Console.WriteLine($"remove {h.Event}: connections={player.Connections} connection point refs={player.RefCount}" + (player.RefCount == 0 ? " (released)" : ""));
        }
        provider.Dispose();
        Console.WriteLine($"disposed: connections={player.Connections} connection point refs={player.RefCount}");
    }
}
