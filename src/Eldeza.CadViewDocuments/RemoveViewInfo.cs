using Eldeza.ModelsRepository.DataProvider;

using Prisarix.CadInterop.Objects.Primitives;

namespace Eldeza.CadViewDocuments;

/// <summary>
/// Information required to initiate removing of the view.
/// </summary>
public sealed class RemoveViewInfo
{
    /// <summary>
    /// ID of the repository object which CAD-view is being removed.
    /// </summary>
    public InstanceId RepositoryObjectId { get; }

    /// <summary>
    /// ID of the CAD-object being removed.
    /// </summary>
    public ObjectId ViewObjectId { get; }
    /// <summary>
    /// Pairs the repository object with the CAD object of its view; both identifiers are stored
    /// without checks.
    /// </summary>
    public RemoveViewInfo(InstanceId repositoryObjectId, ObjectId viewObjectId)
    {
        RepositoryObjectId = repositoryObjectId;
        ViewObjectId = viewObjectId;
    }
}
