/*
 * Works out which distinct lengths to offer for trace products, optionally limited to products
 * whose end connection point matches a chosen profile, and whether a previous length choice
 * survives. The private overload collects lengths in a SortedSet ordered by
 * NullableLengthComparer, so values within Length.Epsilon of each other collapse into one entry,
 * sorted ascending, with null (the unbounded trace) last.
 */
using Eldeza.JointElementsSelectionProfile.Data;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.TraceRouting.DataCache;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.CadManualTraceRouting.Commands.ViewModels;

internal static class LengthFiltrator
{
    internal static FilteredLengthsInfo FilterByLength(
        Length? lastSelectedLength,
        PipeProfileType? selectedProfile,
        ReadOnlyList<TraceInfo> allTraceProducts,
        Func<ConnectionPointParameters?, Length?> lengthSelector )
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized( allTraceProducts.IsValid );
        Guard.ThrowIf.Argument.IsNull( lengthSelector );

        IReadOnlyList<Length?> lengths = FilterByLength( selectedProfile, allTraceProducts, lengthSelector );

        // A null last selection always yields null. Example: last 2.0 against [1.5, 2.0, null] is
        // kept; last 3.0 becomes null. Null entries in the list never match.
        Length? newSelectedLength = lastSelectedLength is not null && lengths.Any(
            l => l is not null && l.Value.Equals( lastSelectedLength.Value, Length.Epsilon ) )
            ? lastSelectedLength
            : null;

        return new(
            newSelectedLength,
            lengths );
    }

    private static IReadOnlyList<Length?> FilterByLength(
        PipeProfileType? selectedProfile,
        ReadOnlyList<TraceInfo> allTraceProducts,
        Func<ConnectionPointParameters?, Length?> lengthSelector )
    {
        SortedSet<Length?> lengths = new( new NullableLengthComparer() );

        foreach ( TraceInfo traceInfo in allTraceProducts )
        {
            TraceGeometry traceGeometry = traceInfo.TraceProductDescription.Geometry;

            // With no profile selected, every product contributes a length.
            if ( selectedProfile.HasValue && !selectedProfile.Equals( traceGeometry.EndConnectionPoint.Profile ) )
            {
                continue;
            }

            ConnectionPointParameters? endConnectionPointParameters = traceGeometry.EndConnectionPoint;

            // A null from lengthSelector merges with the null entry added below, because the set
            // keeps duplicates only once.
            lengths.Add( lengthSelector( endConnectionPointParameters ) );
        }

        // Добавляем бесконечную трассу в конец списка.
        lengths.Add( null );

        return lengths.ToList();
    }
}
