/*
 * Turns the obligatory and forbidden flags into one FilterRequirement and refuses both at once.
 */
using System;

using Eldeza.ModelsRepository.BasicData;

namespace Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.TreeItems
{
    internal static class FilterRequirementUtils
    {
        public static FilterRequirement GetFilterRequirementOrThrow(
            bool obligatory,
            bool forbidden)
        {
            // The pair (true, true) ends here with an exception.
            if (obligatory & forbidden)
            {
                throw new InvalidOperationException(
                    "The family filter is required to be obligatory and forbidden at the same time");
            }

            if (!obligatory && !forbidden)
            {
                return FilterRequirement.NotRequired;
            }

            // Exactly one flag is set at this point: (true, false) gives Obligatory and (false,
            // true) gives Forbidden.
            return forbidden ? FilterRequirement.Forbidden : FilterRequirement.Obligatory;
        }
    }
}
