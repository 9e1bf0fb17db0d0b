/*
 * Writes exchange property values onto published repository products and instances. Product
 * properties are written only for new products. Instance properties are written for the instances
 * of every product in the structure. Each value is matched to a repository property by its family
 * field id and written through one shared rule in PublishProperty. Both public methods look
 * objects up in maps from earlier publishing steps, and the lookup throws for any object missing
 * from them.
 */
using Eldeza.Api.CollaborationRepository.Mapping;
using Eldeza.Api.CollaborationRepository.Resources;
using Eldeza.Api.Model;
using Eldeza.Api.Model.Output;
using Eldeza.ModelsRepository.ObjectsProperties;
using Eldeza.ModelsRepository.Products;
using Prisarix.Collections.WriteProtected.ReadOnly.Dictionary;
using Prisarix.Common.Guard;

namespace Eldeza.Api.CollaborationRepository.Publishing
{
    internal sealed class PropertiesPublisher : IPropertiesPublisher
    {
        private readonly IPropertyWriteFilter _propertyWriteFilter;

        public PropertiesPublisher(IPropertyWriteFilter propertyWriteFilter)
        {
            ThrowIf.Argument.IsNull(propertyWriteFilter, nameof(propertyWriteFilter));
            _propertyWriteFilter = propertyWriteFilter;
        }

        public void PublishProductProperties(
            ExchangeModelStructure modelStructure,
            ReadOnlyDictionary<IReadOnlyExchangeProduct, IProduct> publishedProducts,
            OperationDiagnosticLog operationDiagnosticLog)
        {
            ThrowIf.Argument.IsNull(modelStructure, nameof(modelStructure));
            ThrowIf.Argument.IsStructNotInitialized(publishedProducts.IsValid, nameof(publishedProducts));
            ThrowIf.Argument.IsNull(operationDiagnosticLog, nameof(operationDiagnosticLog));

            foreach (var exchangeProduct in modelStructure.NewProducts)
            {
                // The products map must already contain every new product, because Get throws
                // KeyNotFoundException for an exchange product that was not published.
                var product = PublishedObjects.Get(publishedProducts, exchangeProduct);
                foreach (var value in GetValues(exchangeProduct))
                {
                    var fieldId = value.Description.ToFamilyFieldId();
                    PublishProperty(value, fieldId, PropertyLookup.Find(product, fieldId), operationDiagnosticLog);
                }
            }
        }

        public void PublishProductInstanceProperties(
            ExchangeModelStructure modelStructure,
            ReadOnlyDictionary<IReadOnlyExchangeProductInstance, IProductInstance> publishedInstances,
            OperationDiagnosticLog operationDiagnosticLog)
        {
            ThrowIf.Argument.IsNull(modelStructure, nameof(modelStructure));
            ThrowIf.Argument.IsStructNotInitialized(publishedInstances.IsValid, nameof(publishedInstances));
            ThrowIf.Argument.IsNull(operationDiagnosticLog, nameof(operationDiagnosticLog));

            foreach (var exchangeProduct in modelStructure.Products)
            {
                foreach (var exchangeInstance in exchangeProduct.ProductInstances)
                {
                    // The instances map must cover the instances of all products, existing and
                    // new, or Get throws.
                    var repositoryInstance = PublishedObjects.Get(publishedInstances, exchangeInstance);
                    PublishProductInstanceProperties(exchangeInstance, repositoryInstance, operationDiagnosticLog);
                }
            }
        }

        private void PublishProductInstanceProperties(
            IReadOnlyExchangeProductInstance productInstance,
            IProductInstance repositoryInstance,
            OperationDiagnosticLog operationDiagnosticLog)
        {
            foreach (var value in GetValues(productInstance))
            {
                var fieldId = value.Description.ToFamilyFieldId();
                PublishProperty(value, fieldId, PropertyLookup.Find(repositoryInstance, fieldId),
                    operationDiagnosticLog);
            }
        }

        private static IEnumerable<IExchangePropertyValue> GetValues(IReadOnlyExchangePropertyContainer container)
        {
            // Key property values are yielded before ordinary ones, lazily, so key values are
            // written first for each container.
            return container.KeyProperties.Values.Values.Concat(container.Properties.Values.Values);
        }

        private void PublishProperty(
            IExchangePropertyValue value,
            ModelsRepository.DataProvider.FamilyFieldId fieldId,
            IPropertyInstance? propertyInstance,
            OperationDiagnosticLog operationDiagnosticLog)
        {
            // A property the repository object does not have is a warning, not an error. The value
            // is skipped and publishing goes on.
            if (propertyInstance is null)
            {
                operationDiagnosticLog.Report(Resources.Diagnostics.PropertyNotFound(fieldId), OutputLevel.Warning);
                return;
            }

            // The unchanged check comes before the calculated check, so a calculated property that
            // already holds the exchange value produces no warning.
            if (_propertyWriteFilter.IsValueUnchanged(value, propertyInstance))
            {
                return;
            }

            // Properties that do not allow a constant value are reported and left untouched rather
            // than overwritten.
            if (!propertyInstance.IsConstantAllowed)
            {
                operationDiagnosticLog.Report(Resources.Diagnostics.PropertyIsCalculated(fieldId), OutputLevel.Warning);
                return;
            }

            propertyInstance.SetUntypedValue(value.Value);
        }
    }
}
