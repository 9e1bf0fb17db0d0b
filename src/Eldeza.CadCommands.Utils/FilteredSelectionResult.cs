/*
 * Pairs the representations that passed a type filter with a flag telling whether any selected
 * ones were dropped.
 */
using Eldeza.CadViewEntities;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.CadCommands.Utils;

public readonly record struct FilteredSelectionResult<T>(
    ConstantList<T> FilteredViewRepresentations,
    bool SomeItemsWereIgnored)
    where T : IViewRepresentation;
