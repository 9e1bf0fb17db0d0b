/*
 * Lists hung modules with an address reserve; None has no modules and zero reserve.
 */
using System.Collections.Immutable;
using Prisarix.ObjectLib.ASU.Db.Wiring.Modules;

namespace Prisarix.ObjectLib.ASU.Db.Wiring.Ports;

public sealed record PortSharing(ImmutableArray<HungModule> Modules, double AddressReserve)
{
    public static PortSharing None { get; } =  new (ImmutableArray<HungModule>.Empty, 0);
};
