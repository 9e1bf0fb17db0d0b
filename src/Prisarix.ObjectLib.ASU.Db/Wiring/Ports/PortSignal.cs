/*
 * Pairs a struct signal with its address text and a separate missing-address flag.
 */
using Prisarix.ObjectLib.ASU.Db.Signals;

namespace Prisarix.ObjectLib.ASU.Db.Wiring.Ports;

public readonly record struct PortSignal<TSignal>(TSignal Signal, string Address, bool LacksAddress)
    where TSignal: struct, IUnitSignal;
