/*
 * Derives the family id for a templated leader on one view by passing the reference's template
 * leader id and product instance id, together with the view id, to FamilyByTemplateIdProvider.
 */
using Eldeza.ModelsRepository.BasicData.Leaders;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ModelsRepository.BasicData;

public static class TemplateLeaderReferenceExtensions
{
    public static FamilyId CreateTemplatedLeaderId(this ITemplateLeaderReference templateReference, ViewId viewId)
    {
        Guard.ThrowIf.Argument.IsNull(templateReference);
        return FamilyByTemplateIdProvider.CreateFamilyIdByLeaderTemplate(
            templateReference.TemplateLeaderId,
            templateReference.ProductInstanceId,
            viewId);
    }
}
