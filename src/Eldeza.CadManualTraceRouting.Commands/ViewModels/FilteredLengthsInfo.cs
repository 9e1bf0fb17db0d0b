/*
 * Result of length filtering: the kept selection, or null, and the offered lengths.
 */
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.CadManualTraceRouting.Commands.ViewModels;

internal sealed record class FilteredLengthsInfo(
    Length? NewSelectedLength,
    IReadOnlyList<Length?> Lengths );
