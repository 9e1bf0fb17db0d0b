/*
 * Base for builders that gather named property sets. Callers fetch a set builder by category name,
 * and it is created on first use. Subclasses turn all collected sets into transfer objects.
 */
using System.Collections.Generic;
using Eldeza.IfcImport.Primitives;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.Guard;
using Prisarix.Extensions;

namespace Eldeza.Import.CommandHandlers
{
    internal class ObjectWithPropertiesBuilder
    {
        private readonly Dictionary<string, PropertySetDataTransferObjectBuilder> _propertySets =
            new Dictionary<string, PropertySetDataTransferObjectBuilder>();

        public PropertySetDataTransferObjectBuilder GetOrAddPropertySetBuilder(string categoryName)
        {
            Guard.ThrowIf.Argument.IsNull(categoryName, nameof(categoryName));

            // Repeated calls with the same name return the same builder, so properties added from
            // several places merge into one set instead of producing duplicate sets.
            return _propertySets.GetOrAdd(categoryName, () => new PropertySetDataTransferObjectBuilder(categoryName));
        }

        protected ConstantList<PropertySetDataTransferObject> GeneratePropertySets()
        {
            // The capacity equals the number of set builders, since each one yields exactly one
            // entry, even a set that never received a property.
            var builder = ConstantList.CreateBuilder<PropertySetDataTransferObject>(_propertySets.Count);
            foreach (var propertySetBuilder in _propertySets.Values)
            {
                builder.Add(propertySetBuilder.ToTransferObject());
            }

            return builder.MoveToConstant();
        }
    }
}
