/*
 * Builds a type family by passing each property to an ordered list of per-property handlers and
 * collecting the values they accept. If at least one value is accepted, the collected map is
 * stored in the accumulator under the product and family id pair. The instance pass later looks it
 * up there to leave out values equal to the type's.
 */
using System.Collections.Generic;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.ObjectsProperties;
using Eldeza.ModelsRepository.Products;
using Eldeza.Utils;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.Import.CommandHandlers.IfcExportFamilyBuilders.ProfilePass
{
    internal sealed class PropertyIteratingProductFamilyBuildingHandler : IProductFamilyBuildingHandler
    {
        private readonly ConstantList<IProductPropertyBuildingHandler> _propertyBuildingHandlers;
        private readonly IErrorsCollector _errorsCollector;

        public PropertyIteratingProductFamilyBuildingHandler(ConstantList<IProductPropertyBuildingHandler> propertyBuildingHandlers, IErrorsCollector errorsCollector)
        {
            Guard.ThrowIf.Argument.IsStructNotInitialized(propertyBuildingHandlers.IsValid, nameof(propertyBuildingHandlers));
            Guard.ThrowIf.Argument.IsNull(errorsCollector);

            _propertyBuildingHandlers = propertyBuildingHandlers;
            _errorsCollector = errorsCollector;
        }

        public bool TryHandle(IReadOnlyProduct product, ReadOnlyProductFamily family, ObjectTypeDataTransferObjectBuilder builder, TypePropertiesAccumulator typePropertiesAccumulator)
        {
            Guard.ThrowIf.Argument.IsNull(product);
            Guard.ThrowIf.Argument.IsNull(builder);
            Guard.ThrowIf.Argument.IsNull(typePropertiesAccumulator);

            var typeProperties = new Dictionary<DataFieldId, object>();
            bool isTypePersisted = false;

            foreach (IReadOnlyPropertyInstance typeProperty in family.GetProperties())
            {
                foreach (IProductPropertyBuildingHandler propertyHandler in _propertyBuildingHandlers)
                {
                    // The first handler that accepts wins for this property, and its returned
                    // value is what gets recorded.
                    if (propertyHandler.TryHandle(builder, typeProperty, family.FamilyDescription, _errorsCollector, out object? value))
                    {
                        // Dictionary.Add throws ArgumentException if two properties of one family
                        // share a data field id.
                        typeProperties.Add(typeProperty.FieldId.DataFieldId, value);
                        isTypePersisted = true;
                        break;
                    }
                }
            }

            if (isTypePersisted)
            {
                // Only accepted types are recorded, and the accumulator throws on a second record
                // for the same product and family pair.
                typePropertiesAccumulator.Add(new(product, family.Id.DataObjectId), new(typeProperties));
            }

            return isTypePersisted;
        }
    }
}
