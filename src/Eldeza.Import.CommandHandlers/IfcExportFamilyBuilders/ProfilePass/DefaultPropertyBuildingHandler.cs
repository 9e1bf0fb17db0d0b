/*
 * Default per-property handler for both type and instance families; it evaluates a property and
 * adds it to the builder as an IFC property. For types it declines unlocked properties and hands
 * back each value it writes, so the caller can record it. For instances it declines hidden
 * properties and writes nothing when the value equals the one recorded for the type. IFC set and
 * property names come from the family's default map when it has an entry, and otherwise from the
 * property's category and name.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Eldeza.Import.CommandHandlers.Mapping;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.IfcMapping;
using Eldeza.ModelsRepository.ObjectsProperties;
using Eldeza.ModelsRepository.PredefinedFamilies.Enums;
using Eldeza.Utils;

namespace Eldeza.Import.CommandHandlers.IfcExportFamilyBuilders.ProfilePass
{
    internal sealed class DefaultPropertyBuildingHandler : IProductPropertyBuildingHandler, IInstancePropertyBuildingHandler
    {
        /// <summary>
        /// For each family description, the map that renames properties to IFC set and property
        /// names; a family with no entry keeps its own names.
        /// </summary>
        private readonly IReadOnlyDictionary<IFamilyDescription, IfcPropertiesToFamilyPropertiesMap> _defaultMaps;
        private readonly IConcurrentIfcPropertyProvider _ifcPropertyProvider;

        public DefaultPropertyBuildingHandler
        (
            IReadOnlyDictionary<IFamilyDescription, IfcPropertiesToFamilyPropertiesMap> defaultMaps,
            IConcurrentIfcPropertyProvider ifcPropertyProvider
        )
        {
            Guard.ThrowIf.Argument.IsNull(ifcPropertyProvider);
            Guard.ThrowIf.Argument.IsNull(defaultMaps);
            
            _defaultMaps = defaultMaps;
            _ifcPropertyProvider = ifcPropertyProvider;
        }

        public bool TryHandle(ObjectWithPropertiesBuilder builder, IReadOnlyPropertyInstance property, IFamilyDescription familyDescription, IErrorsCollector errorsCollector, [MaybeNullWhen(false)] out object value)
        {
            Guard.ThrowIf.Argument.IsNull(builder);
            Guard.ThrowIf.Argument.IsNull(property);
            Guard.ThrowIf.Argument.IsNull(familyDescription);

            // Returning false lets the next handler in the caller's list try this property; value
            // is null in that case.
            if (property.IsUnlocked)
            {
                value = null;
                return false;
            }

            // The evaluated value is both written and returned, so the type map the caller records
            // holds exactly what went into the type.
            value = property.Evaluate().Value;

            BuildCustomProperty(builder, property, familyDescription, value);
            
            return true;
        }

        public bool TryHandle(InstanceFamilyBuildingContext context, IReadOnlyPropertyInstance property, IFamilyDescription familyDescription, BuiltProperties builtTypeProperties, IErrorsCollector errorsCollector)
        {
            Guard.ThrowIf.Argument.IsNull(context);
            Guard.ThrowIf.Argument.IsNull(property);
            Guard.ThrowIf.Argument.IsNull(builtTypeProperties);
            Guard.ThrowIf.Argument.IsNull(familyDescription);

            // Hidden properties are declined, so a later handler in the list may take them.
            if (property.PropertyDescription.EditMode.IsHidden())
            {
                return false;
            }

            object value = property.Evaluate().Value;

            // When the type has an equal value recorded under this property id, the instance adds
            // nothing and relies on the type. True is still returned so no later handler writes
            // it. Example: type Width 600 with instance Width 600 writes nothing, while instance
            // Width 800 is written.
            if (builtTypeProperties.Map.TryGetValue(property.PropertyDescription.PropertyId, out object? typeValue) && typeValue.Equals(value))
            {
                return true;
            }

            BuildCustomProperty(context.InstanceBuilder, property, familyDescription, value);
            
            return true;
        }

        private void BuildCustomProperty(ObjectWithPropertiesBuilder instanceBuilder, IReadOnlyPropertyInstance property, IFamilyDescription familyDescription, object value)
        {
            TypeDefinitionId typeDefinitionId = property.PropertyDescription.ValueTypeDefinitionId;

            string ifcPropertySetName = property.PropertyDescription.CategoryName;
            string ifcPropertyName = property.PropertyDescription.Name;

            // Renaming needs both lookups to succeed. For example, a property in category
            // Dimensions named Width stays Dimensions/Width unless the map gives another pair.
            if (_defaultMaps.TryGetValue(familyDescription, out IfcPropertiesToFamilyPropertiesMap? map) && map.TryGetIfcProperty(property.PropertyDescription, out IfcPropertyInfo? ifcPropertyInfo))
            {
                ifcPropertySetName = ifcPropertyInfo.PropertySet;
                ifcPropertyName = ifcPropertyInfo.Property;
            }
            
            instanceBuilder.GetOrAddPropertySetBuilder(ifcPropertySetName).Properties.Add(_ifcPropertyProvider.GetIfcProperty(ifcPropertyName, typeDefinitionId, value));
        }
    }
}
