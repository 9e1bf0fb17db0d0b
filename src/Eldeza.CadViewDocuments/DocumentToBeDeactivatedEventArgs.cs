using Prisarix.CadInterop.Objects.Primitives;
using System.Diagnostics.Contracts;

namespace Eldeza.CadViewDocuments;

/// <summary>
/// Arguments to notify that a document is about to be deactivated.
/// </summary>
public sealed class DocumentToBeDeactivatedEventArgs : EventArgs
{
    /// <summary>
    /// Initializes a new instance of the <see cref="DocumentToBeDeactivatedEventArgs"/> class.
    /// </summary>
    /// <param name="databaseId">Identifier of database that refer to deactivated document.</param>
    public DocumentToBeDeactivatedEventArgs(CadDatabaseId databaseId)
    {
        // A null id throws here, so DatabaseId is never null.
        Guard.ThrowIf.Argument.IsNull(databaseId);
        Contract.EndContractBlock();

        DatabaseId = databaseId;
    }

    /// <summary>
    /// The identifier of <see cref="CadDatabaseReadonlyCookie"/> associated with a deactivated document.
    /// </summary>
    /// <remarks>Same as <see cref="DatabaseForProjectView.DatabaseId"/></remarks>
    public CadDatabaseId DatabaseId { get; }
}
