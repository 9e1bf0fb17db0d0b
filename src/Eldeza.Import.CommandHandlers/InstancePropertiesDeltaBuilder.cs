/*
 * Reduces an instance's property sets to the properties that differ from its type. A property is
 * kept when the type snapshot has no entry under the same set name and property name, or when the
 * comparer finds the two values unequal. Sets left with no differing property are dropped, so an
 * instance identical to its type yields an empty list.
 */
using System.Collections.Generic;
using System.Linq;
using Eldeza.IfcImport.Primitives;
using Prisarix.Common.Guard;

namespace Eldeza.Import.CommandHandlers
{
    internal sealed class InstancePropertiesDeltaBuilder
    {
        private readonly ExportPropertyValueComparer _valueComparer;

        public InstancePropertiesDeltaBuilder(ExportPropertyValueComparer valueComparer)
        {
            Guard.ThrowIf.Argument.IsNull(valueComparer, nameof(valueComparer));

            _valueComparer = valueComparer;
        }

        public IReadOnlyList<PropertySetDataTransferObject> BuildDelta(
            IReadOnlyList<PropertySetDataTransferObject> instancePropertySets,
            TypePropertiesSnapshot typeProperties)
        {
            Guard.ThrowIf.Argument.IsNull(instancePropertySets, nameof(instancePropertySets));
            Guard.ThrowIf.Argument.IsNull(typeProperties, nameof(typeProperties));

            var result = new List<PropertySetDataTransferObject>();

            foreach (var propertySet in instancePropertySets)
            {
                // Keys pair the set name with the property name, so a same-named property in
                // another set never matches. Example: an instance set Pset_A holds X=1 and Y=2,
                // and the type has only Pset_A.X=1, so the result is Pset_A holding Y alone.
                var differentProperties = propertySet.Properties.Where(
                    property => !typeProperties.TryGetProperty(new ExportPropertyKey(propertySet.Name, property.Name), out var typeProperty) || !_valueComparer.AreEqual(property, typeProperty)).ToList();

                if (differentProperties.Count > 0)
                {
                    result.Add(new PropertySetDataTransferObject(differentProperties, propertySet.Name));
                }
            }

            return result;
        }
    }
}
