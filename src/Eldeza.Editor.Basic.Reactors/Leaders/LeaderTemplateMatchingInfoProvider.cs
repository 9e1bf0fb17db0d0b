/*
 * Builds the matching info used to offer leader templates for attachment to product instances. A
 * template product qualifies only with a single model view that holds a single leader. For such a
 * template, each candidate instance is either listed as matched, or contributes the family
 * mismatches reported by IFamilyByTemplateTranslator. A matched instance carries a flag showing
 * whether the view already holds a reference from this template leader to it.
 * CollectLeaderTemplatesMatchingInfo runs this for every available leader template product, and
 * TryGetLeaderTemplateMatchingInfo runs it for one.
 */
using System.Diagnostics.CodeAnalysis;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Editor.Basic.Events.Leaders;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.DwgViewTemplate;
using Eldeza.ModelsRepository.BasicData.Leaders;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.FamiliesByTemplate;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.Views;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Extensions;
using Guard = Prisarix.Common.Guard.Guard;
using Strings = Eldeza.Editor.Basic.Reactors.Resources.Strings;

namespace Eldeza.Editor.Basic.Reactors.Leaders;

[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class LeaderTemplateMatchingInfoProvider : ILeaderTemplateMatchingInfoProvider
{
    private readonly IFamilyByTemplateTranslator _familyByTemplateTranslator;

    public LeaderTemplateMatchingInfoProvider(IFamilyByTemplateTranslator familyByTemplateTranslator)
    {
        Guard.ThrowIf.Argument.IsNull(familyByTemplateTranslator);

        _familyByTemplateTranslator = familyByTemplateTranslator;
    }

    public LeaderTemplatesMatchingInfo CollectLeaderTemplatesMatchingInfo(
        IRepositoryReadConnection readAccess,
        PossibleOwnersOfNewLeader possibleOwnersOfNewLeader)
    {
        Guard.ThrowIf.Argument.IsNull(readAccess);

        var leaderTemplateInfos = ConstantList.CreateBuilder<LeaderTemplateMatchingInfo>();

        // Products qualify here by carrying an ILeaderTemplate family; their shape is checked
        // later.
        var leaderTemplates = readAccess.GetProducts(ObjectAccessStrategy.Available)
            .Where((Func<IReadOnlyProduct, bool>)(p => p.ContainsPredefinedFamilies<ILeaderTemplate>()));

        foreach (var leaderTemplate in leaderTemplates)
        {
            // Templates that are not one view with one leader return false and are left out
            // silently.
            if (TryGetLeaderTemplateMatchingInfo(readAccess, leaderTemplate, possibleOwnersOfNewLeader, out var matchingInfo))
            {
                leaderTemplateInfos.Add(matchingInfo);
            }
        }

        return new LeaderTemplatesMatchingInfo(leaderTemplateInfos.MoveToConstant());
    }

    public bool TryGetLeaderTemplateMatchingInfo(
        IRepositoryReadConnection readAccess,
        IReadOnlyProduct templateProduct,
        PossibleOwnersOfNewLeader possibleOwnersOfNewLeader,
        [MaybeNullWhen(false)] out LeaderTemplateMatchingInfo leaderTemplateMatchingInfoInstances)
    {
        Guard.ThrowIf.Argument.IsNull(templateProduct);
        Guard.ThrowIf.Argument.IsNull(readAccess);

        // The out value stays null on every false return, as MaybeNullWhen(false) declares.
        leaderTemplateMatchingInfoInstances = null;

        // A template must yield a single model view and then a single leader through TryGetSingle;
        // otherwise it is rejected.
        if (!templateProduct.ModelViewsRead.TryGetSingle(out var modelView))
        {
            return false;
        }

        if (!modelView.GetPredefinedFamilies<ILeaderBase>().TryGetSingle(out var leaderFamily))
        {
            return false;
        }

        CollectMatchingAndUnmatchingProductInstances(
            readAccess,
            templateProduct,
            leaderFamily.Id,
            possibleOwnersOfNewLeader,
            out var matchedProductInstances,
            out var familyMismatches);

        // The result names the template's model view id alongside the product name and the matched
        // and unmatched instances.
        leaderTemplateMatchingInfoInstances = new LeaderTemplateMatchingInfo(
            modelView.Id,
            templateProduct.GetProductName()!,
            matchedProductInstances,
            familyMismatches);
        return true;
    }

    // Creates a data structure for GetLeaderTemplatesWithMatchingInfo command result for single leader template product
    private void CollectMatchingAndUnmatchingProductInstances(
        IRepositoryReadConnection readAccess,
        IReadOnlyProduct leaderTemplate,
        FamilyId leaderId,
        PossibleOwnersOfNewLeader possibleOwnersOfNewLeader,
        out ConstantList<InstanceMatchingLeaderTemplate> matchedProductInstances,
        out InstanceNotMatchedToLeaderTemplateInfo familyMismatches)
    {
        var matchedInstances = ConstantList.CreateBuilder<InstanceMatchingLeaderTemplate>();
        var mismatches = ConstantList.CreateBuilder<FamiliesMismatchInfo>();
        // The first instance decides whether the batch targets graphical layouts. An empty
        // instance list gives false, and the result then has no matches and no mismatches.
        var isGraphicalLayout = IsGraphicalLayout(possibleOwnersOfNewLeader.ProductInstances.FirstOrDefault());

        foreach (var productInstance in possibleOwnersOfNewLeader.ProductInstances)
        {
            // Every instance must agree with the first; mixing graphical layouts with other
            // instances fails the invariant check instead of producing results.
            Guard.ThrowIf.Invariant.Failed(isGraphicalLayout == IsGraphicalLayout(productInstance), "Trying to attach leader by leader template to instance and graphical layout at the same time");
            var leaderMismatches = _familyByTemplateTranslator.GetFamilyMismatches(readAccess, leaderTemplate, productInstance);
            // An instance with any family mismatch is not offered; its mismatches are gathered for
            // reporting and the instance is skipped.
            if (leaderMismatches.Any())
            {
                mismatches.AddRangeReadOnly(leaderMismatches);
                continue;
            }

            // Instances that already carry this template leader are still listed as matched, and
            // the flag lets the caller tell them apart.
            var alreadyHasThisLeader = LeaderByTemplateContainingValidator.ContainsLeaderByTemplate(
                possibleOwnersOfNewLeader.View,
                productInstance,
                leaderId);

            // The display name joins the instance name with its sequence number through the
            // instance id.
            matchedInstances.Add(new InstanceMatchingLeaderTemplate(
                productInstance.Id,
                productInstance.Id.GetProductInstanceNameWithSequenceNumber(productInstance.GetProductInstanceName()),
                alreadyHasThisLeader));
        }

        matchedProductInstances = matchedInstances.MoveToConstant();
        familyMismatches = new InstanceNotMatchedToLeaderTemplateInfo(mismatches.MoveToConstant(), isGraphicalLayout);
    }

    private static bool IsGraphicalLayout(IReadOnlyProductInstance? productInstance)
    {
        return productInstance != null && productInstance.ContainsPredefinedFamilies<IDwgViewTemplateGraphicalLayout>();
    }
}
