/*
 * Writes a product or instance property into an IFC property set, renaming it through the built-in
 * default maps when the family has one. The product path declines unlocked properties and the
 * instance path declines hidden ones, returning false with nothing written. Both paths then share
 * BuildCustomProperty and return true.
 */
using Eldeza.Import.CommandHandlers.Mapping;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.ObjectsProperties;
using Eldeza.ModelsRepository.PredefinedFamilies.Enums;
using Eldeza.Utils;

namespace Eldeza.Import.CommandHandlers.IfcExportFamilyBuilders.DefaultPass
{
    sealed class DefaultPropertyBuildingHandler : IProductPropertyBuildingHandler, IInstancePropertyBuildingHandler
    {
        /// <summary>
        /// Per-family maps from property descriptions to IFC set and property names; a family
        /// absent here keeps its own category and property names.
        /// </summary>
        private readonly IReadOnlyDictionary<IFamilyDescription, IfcPropertiesToFamilyPropertiesMap> _defaultMaps;

        private readonly IConcurrentIfcPropertyProvider _ifcPropertyProvider;

        public DefaultPropertyBuildingHandler(
            IReadOnlyDictionary<IFamilyDescription, IfcPropertiesToFamilyPropertiesMap> defaultMaps,
            IConcurrentIfcPropertyProvider ifcPropertyProvider)
        {
            Guard.ThrowIf.Argument.IsNull(ifcPropertyProvider);
            Guard.ThrowIf.Argument.IsNull(defaultMaps);

            _defaultMaps = defaultMaps;
            _ifcPropertyProvider = ifcPropertyProvider;
        }

        public bool TryHandle(ObjectWithPropertiesBuilder builder, IReadOnlyPropertyInstance property, IFamilyDescription familyDescription, IErrorsCollector errorsCollector)
        {
            Guard.ThrowIf.Argument.IsNull(builder);
            Guard.ThrowIf.Argument.IsNull(property);
            Guard.ThrowIf.Argument.IsNull(familyDescription);

            // An unlocked property is declined and nothing reaches the builder.
            if (property.IsUnlocked)
            {
                // Some properties are not included in builtin maps.
                // Some IFC readers can ignore unknown custom properties.
                return false;
            }

            BuildCustomProperty(builder, property, familyDescription);
            return true;
        }

        public bool TryHandle(InstanceFamilyBuildingContext context, IReadOnlyPropertyInstance property, IFamilyDescription familyDescription, IErrorsCollector errorsCollector)
        {
            Guard.ThrowIf.Argument.IsNull(context);
            Guard.ThrowIf.Argument.IsNull(property);
            Guard.ThrowIf.Argument.IsNull(familyDescription);

            if (property.PropertyDescription.EditMode.IsHidden())
            {
                // Some properties are hidden or not defined in editors.
                // Some IFC readers can ignore unknown custom properties.
                return false;
            }

            BuildCustomProperty(context.InstanceBuilder, property, familyDescription);
            return true;
        }

        private void BuildCustomProperty(
            ObjectWithPropertiesBuilder instanceBuilder,
            IReadOnlyPropertyInstance property,
            IFamilyDescription familyDescription)
        {
            var propertyDescription = property.PropertyDescription;

            // With record formatting:
            var propertySetName = propertyDescription.CategoryName;
            var propertyName = propertyDescription.Name;

            // Both lookups must succeed to rename. Example: a property in category "Dimensions"
            // named "Width", whose family has no map or whose map lacks it, is written as "Width"
            // in set "Dimensions"; with a mapping, both names come from the IFC property.
            if (_defaultMaps.TryGetValue(familyDescription, out var map) && map.TryGetIfcProperty(propertyDescription, out var ifcProperty))
            {
                propertySetName = ifcProperty.PropertySet;
                propertyName = ifcProperty.Property;
            }

            // The set is fetched or created by name, so properties of one category share a set;
            // the value goes in as a factory, so the property is evaluated only if TrySet invokes
            // it.
            instanceBuilder
                .GetOrAddPropertySetBuilder(propertySetName)
                .TrySet(propertyName, () =>
                {
                    var value = property.Evaluate().Value;
                    // The name passed is the final, possibly mapped one, while the value type
                    // still comes from the source property description.
                    return _ifcPropertyProvider.GetIfcProperty(propertyName, propertyDescription.ValueTypeDefinitionId, value);
                });
        }
    }
}
