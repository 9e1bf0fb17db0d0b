using System.Collections.Generic;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Products;
using Prisarix.Common.InternationalSystemOfUnits;

namespace Eldeza.Constructions.CommandHandlers;

/// <summary>
/// The target level of a group of objects bound outside the tree, found by the objects' heights.
/// </summary>
internal sealed partial class ConcurrentAnalyzeConstructionBindingsOutsideTreeCommandHandler
{
    /// <summary>
    /// Finds the level that all the bound objects stand on, by the interval of their heights in the root product. Fails
    /// when the height of any object cannot be read, or no single level holds the interval.
    /// </summary>
    private static bool TryFindLevelByHeight(
        IRepositoryReadAccess readAccess,
        LevelsByHeight levelsByHeight,
        List<IReadOnlyProductInstance> boundInstances,
        out ProductInstanceId levelId)
    {
        levelId = ProductInstanceId.Empty;

        Meter lowestHeight = Meter.Zero;
        Meter highestHeight = Meter.Zero;

        for (var index = 0; index < boundInstances.Count; index++)
        {
            if (!TryReadHeightInProduct(readAccess, boundInstances[index].Id, out Meter height))
            {
                return false;
            }

            lowestHeight = index == 0 ? height : Meter.Min(lowestHeight, height);
            highestHeight = index == 0 ? height : Meter.Max(highestHeight, height);
        }

        return boundInstances.Count > 0 && levelsByHeight.TryFindLevel(lowestHeight, highestHeight, out levelId);
    }
}
