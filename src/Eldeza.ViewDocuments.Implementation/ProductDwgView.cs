/*
 * Abstract base for drawing-type product views. It fixes ProductView's data parameter to a
 * ProductDwgViewData subtype that has a public parameterless constructor, and it passes each
 * concrete view's id, connection access and descriptor on to ProductView.
 */
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Objects;
using Eldeza.ModelsRepository.Objects.Implementation.Views;
using Prisarix.Common.Guard;

namespace Eldeza.ViewDocuments.Implementation;

public abstract class ProductDwgView<TDemoDwgViewData> : ProductView<TDemoDwgViewData>, IProductDwgView, IReadOnlyProductDwgView
    where TDemoDwgViewData : ProductDwgViewData, new()
{
    /// <summary>
    /// The null checks below run only after the base constructor has already received these
    /// arguments.
    /// </summary>
    protected ProductDwgView(InstanceId id,
                          IRepositoryConnectionDataAccess connectionDataAccess,
                          IDataDescriptor<ProductDwgView<TDemoDwgViewData>, TDemoDwgViewData, IProductDwgView, IReadOnlyProductDwgView> dataDescriptor)
        : base(id, connectionDataAccess, dataDescriptor)
    {
        Guard.ThrowIf.Argument.IsNull(connectionDataAccess, nameof(connectionDataAccess));
        Guard.ThrowIf.Argument.IsNull(dataDescriptor, nameof(dataDescriptor));
    }
}
