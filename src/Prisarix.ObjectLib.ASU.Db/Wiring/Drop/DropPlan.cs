using System;
using System.Collections.Immutable;
using System.Linq;
using Prisarix.ObjectLib.ASU.Db.Signals;

namespace Prisarix.ObjectLib.ASU.Db.Wiring.Drop;

/// <summary>
/// What comes of dropping signals onto an aim — where each one lands, which of them found no room, and which of them fit no port.
/// </summary>
/// <remarks>
/// A plan only describes; wiring it through is left to the caller.
/// </remarks>
/// <typeparam name="THost">What the hosts are identified by.</typeparam>
public sealed record DropPlan<TSignal, THost>(ImmutableArray<DropMove<TSignal, THost>> Moves,
                                              ImmutableArray<TSignal> Overflow,
                                              ImmutableArray<TSignal> Unfit)
    where TSignal : struct, IUnitSignal
    where THost : class {

    /// <summary>A plan that moves nothing and has no room for any of the signals.</summary>
    public static DropPlan<TSignal, THost> Nowhere<TKey>(ImmutableArray<TSignal> signals, Func<TSignal, TKey> keyOf) {
        Guard.ThrowIf.Argument.IsNull(keyOf);

        // Duplicates by key are dropped, so a signal given twice is reported once; on an empty
        // input the plan is empty.
        return new DropPlan<TSignal, THost>(ImmutableArray<DropMove<TSignal, THost>>.Empty,
                                            signals.DistinctBy(keyOf).ToImmutableArray(),
                                            ImmutableArray<TSignal>.Empty);
    }

    /// <summary>
    /// Unfit signals do not count, so a plan holding only unfit signals is still empty.
    /// </summary>
    public bool IsEmpty => Moves.IsEmpty && Overflow.IsEmpty;
}
