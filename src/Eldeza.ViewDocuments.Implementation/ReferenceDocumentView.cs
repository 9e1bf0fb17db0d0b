/*
 * Reference-document view built directly on ProductView rather than on the drawing base, with
 * ReferenceDocumentViewData as its state. Construction forwards to ProductView and then
 * null-checks the connection access and descriptor.
 */
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Objects;
using Eldeza.ModelsRepository.Objects.Implementation.Views;
using Prisarix.Common.Guard;

namespace Eldeza.ViewDocuments.Implementation
{
    [DataType("ReferenceDocumentView")]
    public sealed class ReferenceDocumentView : ProductView<ReferenceDocumentViewData>, IReferenceDocumentView, IReadOnlyReferenceDocumentView
    {
        public ReferenceDocumentView(InstanceId id,
                               IRepositoryConnectionDataAccess connectionDataAccess,
                               IDataDescriptor<ReferenceDocumentView, ReferenceDocumentViewData, IReferenceDocumentView, IReadOnlyReferenceDocumentView> data)
            : base(id, connectionDataAccess, data)
        {
            Guard.ThrowIf.Argument.IsNull(connectionDataAccess, nameof(connectionDataAccess));
            Guard.ThrowIf.Argument.IsNull(data, nameof(data));
        }

        /// <summary>
        /// Returns the same instance rather than a copy, so the read-only interface only narrows
        /// the compile-time type; a cast back to IReferenceDocumentView regains its members.
        /// </summary>
        public IReadOnlyReferenceDocumentView AsReadOnly()
        {
            return this;
        }
    }
}
