/*
 * Pairs the selected family-by-template ids with a flag saying whether unsupported items were met.
 */
using Eldeza.Editor.Basic.Events;

namespace Eldeza.CadProjectDemo.Commands;

internal readonly record struct FamiliesByTemplateSelectionResult(
    FamilyByTemplateIds FamilyByTemplateIds,

    bool UnsupportedItemsWereMet
);
