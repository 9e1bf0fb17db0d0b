/*
 * Two selection routines take the same inputs: one selects families by view template, the other by
 * any template. Each reports success through its return value and the result through its out
 * parameter.
 */
using Eldeza.CadPlatform;
using Prisarix.CadInterop.Objects.Primitives;

namespace Eldeza.CadProjectDemo.Commands;

internal interface IConcurrentFamiliesByTemplateSelector
{
    bool TrySelectFamiliesByViewTemplate(
        SelectionSetManagerCookie selectionSetManager,
        CadEnvironment environment,
        out FamiliesByTemplateSelectionResult result);

    bool TrySelectFamiliesByAnyTemplate(
        SelectionSetManagerCookie selectionSetManager,
        CadEnvironment environment,
        out FamiliesByTemplateSelectionResult result);
}
