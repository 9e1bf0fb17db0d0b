namespace Eldeza.ModelsRepository.DataProvider;

/// <summary>
/// Conversions of <see cref="InstanceFieldId"/>.
/// </summary>
public static class InstanceFieldIdExtensions
{
    /// <summary>
    /// The field of the family's data object, without the family's context.
    /// </summary>
    public static RepositoryObjectFieldId GetRepositoryObjectFieldId(this InstanceFieldId instanceFieldId) =>
        new(instanceFieldId.FamilyId.DataObjectId, instanceFieldId.DataFieldId);
}
