using Prisarix.ObjectLib.ASU.Db.Signals;
using Prisarix.ObjectLib.ASU.Db.Wiring.Ports;

namespace Prisarix.ObjectLib.ASU.Db.Wiring.Drop;

/// <summary>
/// What a drop may land on: a host together with the fill of its ports.
/// </summary>
/// <remarks>
/// The host is handed back unchanged in the moves, so it may be of whatever type the caller identifies hosts by.
/// </remarks>
public sealed record DropHost<TSignal, THost>(THost Host, PortFill<TSignal> Fill)
    where TSignal : struct, IUnitSignal
    where THost : class;
