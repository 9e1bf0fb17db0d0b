/*
 * Appends a hierarchy-location suffix to a property name that is already formed. Separate mappings
 * handle FamilyLocation values and AbsenceFamilyLocation values.
 */
using System;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Guard;

namespace Eldeza.FamiliesExplorer
{
    public static class PropertySubstringFormatter
    {
        public static string GetFormattedPropertyName(string propertyName, FamilyLocationInHierarchy location)
        {
            ThrowIf.Argument.IsNull(location, nameof (location));
            ThrowIf.Argument.IsNull(propertyName, nameof (propertyName));

            // Example: "Flow" at AnyLevel gives "Flow ⇑(∞)"; at Self it is unchanged.
            return $"{propertyName}{GetPathStringRepresentation(location.Location, location.Level)}";
        }

        /// <summary>
        /// The level matters only for SpecificLevel: level 0 adds nothing, as Self does, and level
        /// 3 adds " ⇑(3)". For every other location the level is ignored. Unrecognised values throw
        /// ArgumentOutOfRangeException.
        /// </summary>
        public static string GetPathStringRepresentation(FamilyLocation location, uint level)
        {
            switch (location)
            {
                case FamilyLocation.Self:
                    return string.Empty;
                case FamilyLocation.AnyLevel:
                    return " ⇑(∞)";
                case FamilyLocation.ParentAnyLevel:
                    return " ⇑(1-∞)";
                case FamilyLocation.SpecificLevel:
                    return level == 0 ? string.Empty : $" ⇑({level})";
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Absence locations support only Self and AllLevels; any other value throws.
        /// </summary>
        public static string GetPathStringRepresentation(AbsenceFamilyLocation location)
        {
            switch (location)
            {
                case AbsenceFamilyLocation.Self:
                    return string.Empty;
                // AllLevels produces the same "∞" suffix as FamilyLocation.AnyLevel.
                case AbsenceFamilyLocation.AllLevels:
                    return " ⇑(∞)";
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
}
