/*
 * Builds the instance values and opened fields that belong to one template family, taken from the
 * source view's current context, for cloning into the destination view. It works only when the
 * context's views are identical and non-null; otherwise it returns false with a null out value.
 */
using Eldeza.ModelsRepository.Cloning;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.Fields;
using Eldeza.ModelsRepository.Objects;
using Eldeza.ModelsRepository.Views;
using Prisarix.Collections.WriteProtected.Extensions;
using Prisarix.StructLinq;

using System.Diagnostics.CodeAnalysis;

namespace Eldeza.ServerUtils.CloningPreprocessing.AdditionalSources;

internal static class InstanceValuesToCloneFromTemplateFamilyCreator
{
    public static bool TryCreateInstanceValuesToCloneFromTemplateFamily(ViewsCloningContext viewsCloningContext, FamilyId templateFamilyId, [MaybeNullWhen(false)] out InstanceValuesToClone instanceValuesToClone)
    {
        Guard.ThrowIf.Argument.IsNull(viewsCloningContext, nameof(viewsCloningContext));

        instanceValuesToClone = default;
        if (!viewsCloningContext.AreViewsSameAndNotNull)
        {
            return false;
        }

        // The null-forgiving operators here and on DestinationView depend on the
        // AreViewsSameAndNotNull check above having passed.
        var sourceView = viewsCloningContext.SourceView!;
        var instanceValues = sourceView.GetObjectReflection().GetCurrentContextInstanceValues();
        var openedFields = sourceView.GetObjectReflection().GetCurrentContextOpenedFields();
        // Only entries whose key FamilyId equals templateFamilyId are kept; for example, with
        // values from families A and B and templateFamilyId A, only A's values remain. Each pair
        // becomes an InstanceValue, and the result is materialised with ToConstantList.
        var instanceValuesToApplyForTemplate = instanceValues
            .Where(pair => pair.Key.FamilyId == templateFamilyId)
            .Select(pair => new InstanceValue(pair.Key, pair.Value))
            .ToConstantList();
        // Opened fields are filtered the same way. If the family has no values or fields, the
        // lists are empty but the method still returns true.
        var openedFieldsForTemplate = openedFields
            .Where(i => i.FamilyId == templateFamilyId)
            .ToConstantList();
        instanceValuesToClone = new InstanceValuesToClone(sourceView, viewsCloningContext.DestinationView!, instanceValuesToApplyForTemplate, openedFieldsForTemplate);
        return true;
    }
}
