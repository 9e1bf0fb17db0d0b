using Prisarix.ObjectLib.ASU.Db.Signals;

namespace Prisarix.ObjectLib.ASU.Db.Wiring.Drop;

/// <summary>One signal, the host that takes it and the port it lands on.</summary>
public readonly record struct DropMove<TSignal, THost>(TSignal Signal, THost Host, int PortId)
    where TSignal : struct, IUnitSignal
    where THost : class;
