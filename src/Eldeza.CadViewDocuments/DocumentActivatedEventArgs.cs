using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Services;
using Eldeza.CadCommands;
using Eldeza.ModelsRepository.DataProvider;
using System.Diagnostics.Contracts;

namespace Eldeza.CadViewDocuments;

/// <summary>
/// Arguments to notify that a document has been activated.
/// </summary>
public sealed class DocumentActivatedEventArgs : EventArgs
{
    /// <summary>
    /// Initializes a new instance of the <see cref="DocumentActivatedEventArgs"/> class.
    /// </summary>
    /// <param name="databaseId">Database identifier.</param>
    public DocumentActivatedEventArgs(CadDatabaseId databaseId)
    {
        // A null id throws here, so DatabaseId is never null.
        Guard.ThrowIf.Argument.IsNull(databaseId);
        Contract.EndContractBlock();

        DatabaseId = databaseId;
    }

    /// <summary>
    /// The identifier of <see cref="CadDatabaseReadonlyCookie"/> associated with an activated document.
    /// </summary>
    /// <remarks>Same as <see cref="DatabaseForProjectView.DatabaseId"/></remarks>
    public CadDatabaseId DatabaseId { get; }
}
