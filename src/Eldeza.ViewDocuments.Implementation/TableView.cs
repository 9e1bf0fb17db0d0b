/*
 * Table view over ProductView with TableViewData as its state; it adds no members beyond
 * AsReadOnly.
 */
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Objects;
using Eldeza.ModelsRepository.Objects.Implementation.Views;
using Prisarix.Common.Guard;

namespace Eldeza.ViewDocuments.Implementation
{
    [DataType("TableView")]
    public sealed class TableView : ProductView<TableViewData>, ITableView, IReadOnlyTableView
    {
        /// <summary>
        /// The guards run after ProductView's constructor, which has already been handed both
        /// arguments.
        /// </summary>
        public TableView(InstanceId id,
                               IRepositoryConnectionDataAccess connectionDataAccess,
                               IDataDescriptor<TableView, TableViewData, ITableView, IReadOnlyTableView> data)
            : base(id, connectionDataAccess, data)
        {
            Guard.ThrowIf.Argument.IsNull(connectionDataAccess, nameof(connectionDataAccess));
            Guard.ThrowIf.Argument.IsNull(data, nameof(data));
        }

        /// <summary>
        /// Returns this, so the read-only view and the table are one object.
        /// </summary>
        public IReadOnlyTableView AsReadOnly()
        {
            return this;
        }
    }
}
