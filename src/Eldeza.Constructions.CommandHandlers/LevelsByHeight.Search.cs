using System.Collections.Generic;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.InternationalSystemOfUnits;

namespace Eldeza.Constructions.CommandHandlers
{
    /// <summary>
    /// The search of a level among sibling levels sorted by elevation.
    /// </summary>
    internal sealed partial class LevelsByHeight
    {
        /// <summary>
        /// Orders levels by elevation, the lowest first.
        /// </summary>
        private static int CompareElevations(LevelElevation first, LevelElevation second)
        {
            if (first.Elevation < second.Elevation)
            {
                return -1;
            }

            return first.Elevation > second.Elevation ? 1 : 0;
        }

        /// <summary>
        /// Finds the sibling level the whole interval stands on: the highest level at or below the interval's lower bound,
        /// with the next level above it, if any, above the interval's upper bound. Two levels at that elevation leave the
        /// level ambiguous, and no level is found.
        /// </summary>
        /// <param name="siblingLevels">Sibling levels sorted by elevation.</param>
        /// <param name="lowestHeight">The lower bound of the elevation interval.</param>
        /// <param name="highestHeight">The upper bound of the elevation interval.</param>
        /// <param name="levelId">The level found or <see cref="ProductInstanceId.Empty" />.</param>
        private static bool TryFindAmongSiblings(List<LevelElevation> siblingLevels, Meter lowestHeight, Meter highestHeight,
            out ProductInstanceId levelId)
        {
            levelId = ProductInstanceId.Empty;

            var levelIndex = -1;

            for (var index = 0; index < siblingLevels.Count; index++)
            {
                if (!siblingLevels[index].Elevation.LessThanOrEqual(lowestHeight, Meter.Epsilon))
                {
                    break;
                }

                levelIndex = index;
            }

            if (levelIndex < 0)
            {
                return false;
            }

            var level = siblingLevels[levelIndex];

            // The interval reaches the next level up, so its objects stand on more than one level.
            if (levelIndex + 1 < siblingLevels.Count &&
                siblingLevels[levelIndex + 1].Elevation.LessThanOrEqual(highestHeight, Meter.Epsilon))
            {
                return false;
            }

            if (levelIndex > 0 && HaveSameElevation(siblingLevels[levelIndex - 1], level))
            {
                return false;
            }

            levelId = level.Id;
            return true;
        }
    }
}
