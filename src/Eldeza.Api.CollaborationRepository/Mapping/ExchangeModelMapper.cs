/*
 * Maps every product of an exchange model into the repository through the injected product mapper
 * and gathers errors into one operation result.
 */
using Prisarix.Extensions;
using Eldeza.Api.CollaborationRepository.Resources;
using Eldeza.Api.Model;
using Eldeza.Api.Model.Output;
using Eldeza.ModelsRepository.Connection;

namespace Eldeza.Api.CollaborationRepository.Mapping;

internal sealed class ExchangeModelMapper : IExchangeModelMapper
{
    private readonly IProductMapper _productMapper;

    public ExchangeModelMapper(IProductMapper productMapper)
    {
        Guard.ThrowIf.Argument.IsNull(productMapper);

        _productMapper = productMapper;
    }

    public OperationResult<Unit> Map(RepositoryWriteAccess writeAccess, ExchangeModelMap exchangeModelMap, IPropertyMapper propertyMapper)
    {
        Guard.ThrowIf.Argument.IsNull(propertyMapper);
        Guard.ThrowIf.Argument.IsNull(exchangeModelMap);

        OperationDiagnosticLog diagnosticLog = new OperationDiagnosticLog();

        foreach (ProductMap productMap in exchangeModelMap.Products)
        {
            // A product needs either a model id or its own key properties. If both are missing, an
            // error is logged, yet the product is still handed to the mapper below.
            if (!productMap.ExchangeProduct.HasModelId() && !productMap.ExchangeProduct.HasOwnKeyProperties())
            {
                diagnosticLog.Report(Diagnostics.KeyPropertiesNotSet(productMap), OutputLevel.Error);
            }

            // The TryMap result is not checked; only diagnostics reported to this log decide the
            // returned result.
            _productMapper.TryMap(writeAccess, productMap, propertyMapper);
        }

        return diagnosticLog.ToOperationResult();
    }
}
