/*
 * Filters template leader references down to the predefined families they resolve to for one view.
 * A reference is kept only if all of these hold: the predicate reports that its product instance
 * exists; the leader id built for the view leads to a product and a product instance that read
 * access can find; the translator says they match the required families; and the family for that
 * leader id is found. Other references are skipped silently, and results are yielded lazily in
 * input order.
 */
using System;
using System.Collections.Generic;
using Prisarix.Common.Guard;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.BasicData.Leaders;
using Eldeza.ModelsRepository.BasicData;

// ReSharper disable once CheckNamespace
namespace Eldeza.ModelsRepository.FamiliesByTemplate;

internal static class FamilyByTemplateTranslatorExtensions
{
    public static IEnumerable<IReadOnlyPredefinedFamily> GetLeadersByLeadersTemplateIfTranslatable(
        this IFamilyByTemplateTranslator familyByTemplateTranslator,
        IRepositoryReadAccess readAccess, ViewId viewId,
        IEnumerable<ITemplateLeaderReference> templateLeaderReferences,
        Predicate<ProductInstanceId> doesProductInstanceExistInDwgTemplate)
    {
        // Because the method uses yield return, these null checks run only when enumeration
        // starts, not when the method is called.
        Guard.ThrowIf.Argument.IsNull(doesProductInstanceExistInDwgTemplate, nameof(doesProductInstanceExistInDwgTemplate));
        Guard.ThrowIf.Argument.IsNull(familyByTemplateTranslator, nameof(familyByTemplateTranslator));
        Guard.ThrowIf.Argument.IsNull(readAccess, nameof(readAccess));
        Guard.ThrowIf.Argument.IsNull(templateLeaderReferences, nameof(templateLeaderReferences));
        foreach (var templateLeaderReference in templateLeaderReferences)
        {
            if (familyByTemplateTranslator.IsLeaderByLeaderTemplateTranslatable(readAccess, viewId, templateLeaderReference, doesProductInstanceExistInDwgTemplate, out var leaderId) &&
                readAccess.TryGetPredefinedFamily(leaderId, out var templateLeader))
            {
                yield return templateLeader;
            }
        }
    }
    
    private static bool IsLeaderByLeaderTemplateTranslatable(
        this IFamilyByTemplateTranslator familyByTemplateTranslator,
        IRepositoryReadAccess readAccess,
        ViewId viewId,
        ITemplateLeaderReference templateLeaderReference,
        Predicate<ProductInstanceId> doesProductInstanceExist, 
        out FamilyId leaderId)
    {
        // The out value has to be assigned before the early return, and callers read it only when
        // the method returns true.
        leaderId = default;
    
        var productInstanceId = templateLeaderReference.ProductInstanceId;
        
        if (!doesProductInstanceExist.Invoke(productInstanceId))
            return false;
        
        leaderId = templateLeaderReference.CreateTemplatedLeaderId(viewId);
        
        // The product to check is the model part of the leader id's data object id, derived from
        // the reference and the view.
        return DoesMatchRequiredFamilies(familyByTemplateTranslator, readAccess, leaderId.DataObjectId.ModelId, productInstanceId);
    }
    
    private static bool DoesMatchRequiredFamilies(
        this IFamilyByTemplateTranslator familyByTemplateTranslator,
        IRepositoryReadAccess readAccess, 
        ModelId productId,
        ProductInstanceId productInstanceId)
    {
        if (!readAccess.TryGetProduct(productId, out var product))
            return false;
        
        if (!readAccess.TryGetProductInstance(productInstanceId, out var productInstance))
            return false;
        
        // Both lookups must succeed before the translator's own check receives the fetched product
        // and product instance. If either is missing, the reference counts as not matching.
        return familyByTemplateTranslator.DoesMatchRequiredFamilies(readAccess, product, productInstance);
    }
}
