/*
 * Specification view over ProductView with SpecificationViewData as its state; it only forwards
 * construction to ProductView and exposes itself through AsReadOnly.
 */
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Objects;
using Eldeza.ModelsRepository.Objects.Implementation.Views;
using Prisarix.Common.Guard;

namespace Eldeza.ViewDocuments.Implementation
{
    [DataType("SpecificationView")]
    public sealed class SpecificationView : ProductView<SpecificationViewData>, ISpecificationView, IReadOnlySpecificationView
    {
        public SpecificationView(InstanceId id,
                               IRepositoryConnectionDataAccess connectionDataAccess,
                               IDataDescriptor< SpecificationView, SpecificationViewData, ISpecificationView, IReadOnlySpecificationView> data)
            : base(id, connectionDataAccess, data)
        {
            Guard.ThrowIf.Argument.IsNull(connectionDataAccess, nameof(connectionDataAccess));
            Guard.ThrowIf.Argument.IsNull(data, nameof(data));
        }

        /// <summary>
        /// Hands back this same object typed as IReadOnlySpecificationView; no snapshot is taken,
        /// so later changes to the view show through it.
        /// </summary>
        public IReadOnlySpecificationView AsReadOnly()
        {
            return this;
        }
    }
}
