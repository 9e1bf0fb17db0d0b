/*
 * Concrete drawing view whose data is ProductSpaceDwgViewData; it adds no behaviour and only
 * forwards its arguments to ProductDwgView, then null-checks them.
 */
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Objects;
using Prisarix.Common.Guard;

namespace Eldeza.ViewDocuments.Implementation
{
    [DataType("ProductSpaceDwgView")]
    public sealed class ProductSpaceDwgView : ProductDwgView<ProductSpaceDwgViewData>, IProductSpaceDwgView, IReadOnlyProductSpaceDwgView
    {
        /// <summary>
        /// The descriptor is typed on this class, yet ProductDwgView takes one typed on
        /// ProductDwgView&lt;ProductSpaceDwgViewData&gt;, so this handoff depends on
        /// IDataDescriptor's type parameters being covariant.
        /// </summary>
        public ProductSpaceDwgView(InstanceId id,
                                  IRepositoryConnectionDataAccess connectionDataAccess,
                                  IDataDescriptor<ProductSpaceDwgView, ProductSpaceDwgViewData, IProductSpaceDwgView, IReadOnlyProductSpaceDwgView> dataDescriptor)
            : base(id, connectionDataAccess, dataDescriptor)
        {
            Guard.ThrowIf.Argument.IsNull(connectionDataAccess, nameof(connectionDataAccess));
            Guard.ThrowIf.Argument.IsNull(dataDescriptor, nameof(dataDescriptor));

        }
    }
}
