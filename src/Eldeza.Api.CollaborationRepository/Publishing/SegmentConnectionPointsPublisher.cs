/*
 * Sets up connection points on every linear product of the model. It does nothing when there are
 * no linear products. Otherwise it finds the shared connection point product by its fixed name,
 * creating it if absent. Each published linear product is then handed, together with that shared
 * product, to the configurator. A failure is logged as an error with the configurator's message
 * and does not stop the remaining products.
 */
using System.ComponentModel;
using Eldeza.Api.CollaborationRepository.Resources;
using Eldeza.Api.Model;
using Eldeza.Api.Model.Output;
using Eldeza.Api.Repository;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.Products;
using Prisarix.Collections.WriteProtected.ReadOnly.Dictionary;
using Prisarix.Common.Extensions;
using Prisarix.Common.Guard;
using Eldeza.Api.CollaborationRepository.Mapping;

namespace Eldeza.Api.CollaborationRepository.Publishing
{
    [Localizable(false)]
    internal sealed class SegmentConnectionPointsPublisher : ISegmentConnectionPointsPublisher
    {
        /// <summary>
        /// The same name is used to find an existing connection point product and to name a new
        /// one, so later publishes find and reuse the product created here.
        /// </summary>
        private const string ConnectionPointProductName = "API connection point";

        private readonly ApiConnectionPointFactory _connectionPointFactory;
        private readonly ApiLinearSegmentConnectionPointsConfigurator _connectionPointsConfigurator;

        public SegmentConnectionPointsPublisher(
            ApiConnectionPointFactory connectionPointFactory,
            ApiLinearSegmentConnectionPointsConfigurator connectionPointsConfigurator)
        {
            ThrowIf.Argument.IsNull(connectionPointFactory, nameof(connectionPointFactory));
            ThrowIf.Argument.IsNull(connectionPointsConfigurator, nameof(connectionPointsConfigurator));
            _connectionPointFactory = connectionPointFactory;
            _connectionPointsConfigurator = connectionPointsConfigurator;
        }

        public void Publish(
            RepositoryWriteAccess access,
            ExchangeModelStructure modelStructure,
            ReadOnlyDictionary<IReadOnlyExchangeProduct, IProduct> publishedProducts,
            OperationDiagnosticLog operationDiagnosticLog)
        {
            ThrowIf.Argument.IsNull(modelStructure, nameof(modelStructure));
            ThrowIf.Argument.IsStructNotInitialized(publishedProducts.IsValid, nameof(publishedProducts));
            ThrowIf.Argument.IsNull(operationDiagnosticLog, nameof(operationDiagnosticLog));

            // Returning early avoids finding or creating the connection point product when no
            // linear product would use it.
            if (modelStructure.LinearProducts.Count == 0)
            {
                return;
            }

            var connectionPointProduct = FindOrCreateConnectionPointProduct(access);

            foreach (var linearProduct in modelStructure.LinearProducts)
            {
                // Get throws if a linear product is missing from the published products, so
                // products must be published before this step.
                var product = PublishedObjects.Get(publishedProducts, linearProduct);
                if (!_connectionPointsConfigurator.TryConfigure(product, connectionPointProduct, out var error))
                {
                    operationDiagnosticLog.Report(
                        Resources.Diagnostics.SegmentConnectionPointsFailed(linearProduct, error), OutputLevel.Error);
                }
            }
        }

        private IProduct FindOrCreateConnectionPointProduct(RepositoryWriteAccess access)
        {
            // Names are compared ordinally, so a product whose name differs only in case is not
            // reused. If several products share the name, the first one found is used.
            var existing = _connectionPointFactory.FindConnectionPointProducts(access)
                .FirstOrDefault(product => string.Equals(
                    product.GetProductName(), ConnectionPointProductName, StringComparison.Ordinal));
            return existing ?? _connectionPointFactory.CreateConnectionPointProduct(access,
                ConnectionPointProductName);
        }
    }
}
