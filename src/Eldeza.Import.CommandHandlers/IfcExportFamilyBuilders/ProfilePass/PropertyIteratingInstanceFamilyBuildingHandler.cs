/*
 * Builds an instance family by passing each of its properties to an ordered list of per-property
 * handlers. Each handler also gets the properties already built for the matching type, so values
 * equal to the type's can be left out. One accepted property marks the family as handled. If no
 * property is accepted, the family is declined so the orchestrator can try its next handler.
 */
using System.Collections.Concurrent;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.ObjectsProperties;
using Eldeza.ModelsRepository.Products;
using Eldeza.Utils;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.Import.CommandHandlers.IfcExportFamilyBuilders.ProfilePass
{
    internal sealed class PropertyIteratingInstanceFamilyBuildingHandler : IInstanceFamilyBuildingHandler
    {
        private readonly ConstantList<IInstancePropertyBuildingHandler> _propertyBuildingHandlers;
        private readonly IErrorsCollector _errorsCollector;

        public PropertyIteratingInstanceFamilyBuildingHandler(ConstantList<IInstancePropertyBuildingHandler> propertyBuildingHandlers, IErrorsCollector errorsCollector)
        {
            Guard.ThrowIf.Argument.IsStructNotInitialized(propertyBuildingHandlers.IsValid, nameof(propertyBuildingHandlers));
            Guard.ThrowIf.Argument.IsNull(errorsCollector);

            _propertyBuildingHandlers = propertyBuildingHandlers;
            _errorsCollector = errorsCollector;
        }

        public bool TryHandle(InstanceFamilyBuildingContext context, IReadOnlyFamily family)
        {
            Guard.ThrowIf.Argument.IsNull(context);
            Guard.ThrowIf.Argument.IsNull(family);

            // The key pairs the composition's product with the family's data object id, the same
            // shape the product pass records under. A type with no recorded entry is compared
            // against Empty, so no instance value is skipped as equal.
            if (!(context.BuiltTypesProperties.TryGetTypeProperties(new(context.Composition.GetProduct(), family.Id.DataObjectId), out BuiltProperties builtProperties)))
            {
                builtProperties = BuiltProperties.Empty;
            }

            bool needToBuildProperty = false;

            foreach (IReadOnlyPropertyInstance property in family.GetProperties())
            {
                foreach (IInstancePropertyBuildingHandler propertyHandler in _propertyBuildingHandlers)
                {
                    if (propertyHandler.TryHandle(context, property, family.FamilyDescription, builtProperties, _errorsCollector))
                    {
                        // One accepted property is enough to report the family handled. For
                        // example, three properties with two declined and one accepted return
                        // true.
                        needToBuildProperty = true;
                        break;
                    }
                }
            }

            return needToBuildProperty;
        }
    }
}
