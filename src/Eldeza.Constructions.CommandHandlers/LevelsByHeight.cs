using System.Collections.Generic;
using Eldeza.CommonValueObjects.Structures;
using Eldeza.ModelsRepository.BasicData.Constructions;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Products;
using Prisarix.Collections.WriteProtected.Constant.List;
using static Guard.ThrowIf;
using Prisarix.Common.InternationalSystemOfUnits;

namespace Eldeza.Constructions.CommandHandlers
{
    /// <summary>
    /// The levels in constructions trees indexed by level elevations.
    /// </summary>
    internal sealed partial class LevelsByHeight
    {
        /// <summary>
        /// One list per parent context, each sorted by elevation; levels of different parents are
        /// never mixed in one list.
        /// </summary>
        private readonly List<List<LevelElevation>> _siblingLevelGroups;

        private LevelsByHeight(List<List<LevelElevation>> siblingLevelGroups)
        {
            _siblingLevelGroups = siblingLevelGroups;
        }

        /// <summary>
        /// Collects levels in constructions trees by level elevations.
        /// </summary>
        /// <param name="access">A repository read access.</param>
        /// <param name="constructionsInTree">Constructions in trees.</param>
        internal static LevelsByHeight Collect(IRepositoryReadAccess access, ConstantList<ConstructionInTree> constructionsInTree)
        {
            Argument.IsNull(access, nameof(access));
            Argument.IsStructNotInitialized(constructionsInTree.IsValid, nameof(constructionsInTree));

            // Caches the level check per construction product, so the repository is queried once
            // per product even with many instances.
            var isLevelByProduct = new Dictionary<ProductId, bool>();
            var siblingLevelsByParent = new Dictionary<InstanceContextId, List<LevelElevation>>();

            foreach (var construction in constructionsInTree)
            {
                if (!IsLevel(access, construction.ConstructionProduct, isLevelByProduct))
                {
                    continue;
                }

                // Levels sharing a parent context are siblings and are grouped together.
                var parentContext = construction.ConstructionId.ContextId;

                if (!siblingLevelsByParent.TryGetValue(parentContext, out var siblingLevels))
                {
                    siblingLevels = new List<LevelElevation>();
                    siblingLevelsByParent.Add(parentContext, siblingLevels);
                }

                // A level's elevation is the Z of its placement translation.
                siblingLevels.Add(new LevelElevation(construction.ConstructionId, construction.Placement.Translation.Z));
            }

            var siblingLevelGroups = new List<List<LevelElevation>>(siblingLevelsByParent.Count);

            foreach (var siblingLevels in siblingLevelsByParent.Values)
            {
                // Sorting each sibling group by elevation prepares it for the search among
                // siblings.
                siblingLevels.Sort((first, second) => CompareElevations(first, second));
                siblingLevelGroups.Add(siblingLevels);
            }

            return new LevelsByHeight(siblingLevelGroups);
        }

        /// <summary>
        /// Tries to find a level in a level elevation interval.
        /// </summary>
        /// <param name="lowestHeight">The lower bound of the elevation interval.</param>
        /// <param name="highestHeight">The upper bound of the elevation interval.</param>
        /// <param name="levelId">
        /// A level identifier or <see cref="ProductInstanceId.Empty" />, if the level is not found.
        /// </param>
        /// <returns> A value indicating if the level is found.</returns>
        internal bool TryFindLevel(Meter lowestHeight, Meter highestHeight, out ProductInstanceId levelId)
        {
            // Set to Empty first, so every failing return leaves Empty behind.
            levelId = ProductInstanceId.Empty;

            foreach (var siblingLevels in _siblingLevelGroups)
            {
                if (!TryFindAmongSiblings(siblingLevels, lowestHeight, highestHeight, out var siblingLevel))
                {
                    continue;
                }

                // A second parent group also matching the interval makes the result ambiguous, so
                // nothing is returned.
                if (levelId.IsValid)
                {
                    // Levels are found among the siblings of different parents, so the level is ambiguous.
                    levelId = ProductInstanceId.Empty;
                    return false;
                }

                levelId = siblingLevel;
            }

            // True only when exactly one parent group matched.
            return levelId.IsValid;
        }

        private static bool HaveSameElevation(LevelElevation first, LevelElevation second)
        {
            // Elevations within the meter epsilon count as equal, absorbing floating point noise.
            return first.Elevation.Equals(second.Elevation, Meter.Epsilon);
        }

        private static bool IsLevel(IRepositoryReadAccess access, ProductId constructionProductId, Dictionary<ProductId, bool> isLevelByProduct)
        {
            if (!isLevelByProduct.TryGetValue(constructionProductId, out var isLevel))
            {
                // A product that cannot be read is treated as not a level, and that answer is
                // cached too.
                isLevel = access.TryGetProduct(constructionProductId, out var constructionProduct) &&
                            constructionProduct.GetKind() == ConstructionKind.Level;

                isLevelByProduct.Add(constructionProductId, isLevel);
            }

            return isLevel;
        }

        /// <remarks>
        /// A level's location is its elevation.
        /// </remarks>
        private readonly record struct LevelElevation(ProductInstanceId Id, Meter Elevation);
    }
}
