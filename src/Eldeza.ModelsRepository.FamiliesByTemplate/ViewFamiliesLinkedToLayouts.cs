/*
 * Groups view graphic symbols and leaders by the product instance they point to, so later code can
 * ask for everything linked to one layout id. Both maps are built once in the constructor and only
 * read afterwards. Asking for a layout id with nothing linked returns an empty constant list
 * instead of failing.
 */
using System;
using System.Collections.Generic;
using Prisarix.Common.Guard;
using System.Linq;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Prisarix.Collections.WriteProtected.Constant.List;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Leaders;

// ReSharper disable once CheckNamespace
namespace Eldeza.ModelsRepository.FamiliesByTemplate;

internal sealed class ViewFamiliesLinkedToLayouts
{
    private readonly Dictionary<ProductInstanceId, List<ReadOnlyViewPredefinedFamily<IGraphicSymbol>>> _graphicSymbolsLinkedToLayout;
    private readonly Dictionary<ProductInstanceId, List<ReadOnlyViewPredefinedFamily<ILeaderBase>>> _leadersLinkedToLayout;

    public ViewFamiliesLinkedToLayouts(
        IEnumerable<ReadOnlyViewPredefinedFamily<IGraphicSymbol>> graphicSymbols,
        IEnumerable<ReadOnlyViewPredefinedFamily<ILeaderBase>> leaders,
        IEnumerable<ReadOnlyViewPredefinedFamily<ILeaderBase>> leadersByTemplate)
    {
        Guard.ThrowIf.Argument.IsNull(leadersByTemplate);
        Guard.ThrowIf.Argument.IsNull(leaders);
        Guard.ThrowIf.Argument.IsNull(graphicSymbols);
        // Graphic symbols are keyed by their HiddenObjectId, while leaders below are keyed by
        // IdOfBoundProductInstance.
        _graphicSymbolsLinkedToLayout = CreateFamiliesLinkedToLayout(graphicSymbols, gs => gs.HiddenObjectId);
        var leaderSelection = leaders.Concat(leadersByTemplate);
        // Plain leaders and template leaders share one map, and Concat keeps their order. For
        // example, leaders A and B plus template leader T, all bound to P, give P -> [A, B, T].
        _leadersLinkedToLayout = CreateFamiliesLinkedToLayout(leaderSelection, l => l.IdOfBoundProductInstance);
    }

    public ReadOnlyList<ReadOnlyViewPredefinedFamily<IGraphicSymbol>> GetGraphicSymbolsLinkedToLayout(ProductInstanceId layoutId)
    {
        if (!_graphicSymbolsLinkedToLayout.TryGetValue(layoutId, out var symbols))
            return ConstantList<ReadOnlyViewPredefinedFamily<IGraphicSymbol>>.Empty;

        return symbols;
    }

    public ReadOnlyList<ReadOnlyViewPredefinedFamily<ILeaderBase>> GetLeadersLinkedToLayout(ProductInstanceId layoutId)
    {
        if (!_leadersLinkedToLayout.TryGetValue(layoutId, out var leaders))
            return ConstantList<ReadOnlyViewPredefinedFamily<ILeaderBase>>.Empty;

        return leaders;
    }

    /// <summary>
    /// Builds one list per key in first-seen order. Duplicates are kept, and each family is placed
    /// under exactly one key.
    /// </summary>
    private static Dictionary<ProductInstanceId, List<ReadOnlyViewPredefinedFamily<TFamily>>> CreateFamiliesLinkedToLayout<TFamily>(
        IEnumerable<ReadOnlyViewPredefinedFamily<TFamily>> viewFamilies,
        Func<TFamily, ProductInstanceId> idSelector)
        where TFamily : class, IPredefinedFamilyFacade, IMultipleFamilyFacade
    {
        var familiesLinkedToLayout = new Dictionary<ProductInstanceId, List<ReadOnlyViewPredefinedFamily<TFamily>>>();
        foreach (var viewFamily in viewFamilies)
        {
            // The selector receives the facade rather than the view wrapper, so it can read facade
            // members such as HiddenObjectId.
            var layoutId = idSelector(viewFamily.Facade());
            // A list is created for the first family with a given key and reused for every later
            // family with the same key.
            if (!familiesLinkedToLayout.TryGetValue(layoutId, out var families))
            {
                families = new List<ReadOnlyViewPredefinedFamily<TFamily>>();
                familiesLinkedToLayout.Add(layoutId, families);
            }

            families.Add(viewFamily);
        }

        return familiesLinkedToLayout;
    }
}
