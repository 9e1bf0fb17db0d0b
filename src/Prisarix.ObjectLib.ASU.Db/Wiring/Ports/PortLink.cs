/*
 * Ties a struct signal to a port id, with an order for sorting.
 */
using Prisarix.ObjectLib.ASU.Db.Signals;

namespace Prisarix.ObjectLib.ASU.Db.Wiring.Ports;

public readonly record struct PortLink<TSignal>(TSignal Signal, int PortId, int SortOrder)
    where TSignal: struct, IUnitSignal;
