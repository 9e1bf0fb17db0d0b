/*
 * Builds display names for properties in the form "<Facade.Property suffix>", where the suffix
 * marks the property's location in the family hierarchy. It handles a single property, a list of
 * already resolved hierarchy entries, and chains of field ids. Chain elements are joined with ':'
 * inside one pair of angle brackets. The Try methods resolve each id through
 * IActualFamilyFacadesData and give an empty string and false as soon as one id fails.
 */
using System;
using System.Linq;
using System.Text;
using Eldeza.FamiliesExplorer.Interfaces;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Guard;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.FamiliesExplorer
{
    public static class PropertyNameProvider
    {
        public static string GetPropertyAtomicName(IFamilyFacadeData facadeData,
                                                   IPropertyData propertyData,
                                                   FamilyLocationInHierarchy location)
        {
            ThrowIf.Argument.IsNull(location, nameof (location));
            ThrowIf.Argument.IsNull(propertyData, nameof (propertyData));
            ThrowIf.Argument.IsNull(facadeData, nameof (facadeData));

            // Example: facade "Pump", property "Flow" and ParentAnyLevel give "<Pump.Flow
            // ⇑(1-∞)>".
            return $"<{GetFullPropertyName(facadeData, propertyData)}{GetPathStringRepresentation(location.Location, location.Level)}>";
        }

        public static string GetAtomicNestedPropertyName(ConstantList<PropertyInHierarchyData> topToBottomProperties)
        {
            ThrowIf.Argument.IsStructNotInitialized(topToBottomProperties.IsValid, nameof (topToBottomProperties));
            var fullNames = 
                topToBottomProperties.AsEnumerable().Select(
                    data => GetFullPropertyName(data.FamilyData, 
                                                data.PropertyData, 
                                                data.FamilyLocation, 
                                                data.FamilyLocationLevel));

            // Example: Pump.Flow at Self followed by Valve.Size at SpecificLevel 2 gives
            // "<Pump.Flow:Valve.Size ⇑(2)>". An empty list gives "<>".
            return $"<{string.Join(':', fullNames)}>";
        }

        public static bool TryGetAtomicPropertyName(IndirectInstanceFieldId indirectFieldId,
                                                    IActualFamilyFacadesData actualFamilyFacadesData,
                                                    out string fullPropertyName)
        {
            ThrowIf.Argument.IsNull(actualFamilyFacadesData, nameof (actualFamilyFacadesData));
            // Only the FamilyFieldIdChain of the indirect id is used to build the name.
            return TryGetAtomicPropertyName(indirectFieldId.FamilyFieldIdChain, actualFamilyFacadesData, out fullPropertyName);
        }

        public static bool TryGetAtomicPropertyName(NestedFamilyFieldIdInHierarchy nestedFamilyFieldIdInHierarchy,
                                                    IActualFamilyFacadesData actualFamilyFacadesData,
                                                    out string fullPropertyName)
        {
            ThrowIf.Argument.IsNull(nestedFamilyFieldIdInHierarchy, nameof (nestedFamilyFieldIdInHierarchy));
            ThrowIf.Argument.IsNull(actualFamilyFacadesData, nameof (actualFamilyFacadesData));

            var builder = new StringBuilder();
            // On the first unresolved id, any partly built name is dropped and the out value is
            // reset to an empty string.
            foreach (var id in nestedFamilyFieldIdInHierarchy)
            {
                if (!TryGetFullPropertyName(id, actualFamilyFacadesData, out var name))
                {
                    fullPropertyName = string.Empty;
                    return false;
                }

                // A separator goes only before names after the first. Every name contains at least
                // the facade/property dot, so the builder is never empty after the first append.
                builder.Append(builder.Length > 0 ? ":" + name : name);

            }

            // An empty chain still returns true, with "<>".
            fullPropertyName = $"<{builder}>";
            return true;
        }

        private static bool TryGetFullPropertyName(
            FamilyFieldIdInHierarchy fieldId,
            IActualFamilyFacadesData actualFamilyFacadesData,
            out string fullPropertyName)
        {
            fullPropertyName = string.Empty;
            // Facades are looked up through TryGetFacadeData, and the property is then matched by
            // Id using Equals.
            if (!actualFamilyFacadesData.TryGetFacadeData(fieldId.FacadeId, out var data))
            {
                return false;
            }

            var property = data.Properties.FirstOrDefault(p => p.Id.Equals(fieldId.FieldId));
            if (property is null)
            {
                return false;
            }

            fullPropertyName = GetFullPropertyName(data, property, fieldId.FamilyLocation.Location, fieldId.FamilyLocation.Level);
            return true;
        }

        /// <summary>
        /// The mapping is the same as PropertySubstringFormatter.GetPathStringRepresentation. The
        /// level is read only for SpecificLevel, where 0 gives no suffix, just like Self. An
        /// unrecognised enum value throws.
        /// </summary>
        private static string GetPathStringRepresentation(FamilyLocation location, uint level)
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

        private static string GetFullPropertyName(IFamilyFacadeData facadeData, IPropertyData propertyData)
        {
            return $"{facadeData.Name}.{propertyData.Name}";
        }

        private static string GetFullPropertyName(IFamilyFacadeData facadeData,
                                                  IPropertyData propertyData,
                                                  FamilyLocation location,
                                                  uint level)
        {
            return $"{GetFullPropertyName(facadeData, propertyData)}{GetPathStringRepresentation(location, level)}";
        }

    }
}
