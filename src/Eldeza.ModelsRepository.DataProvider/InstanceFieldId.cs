namespace Eldeza.ModelsRepository.DataProvider;

/// <summary>
/// Identifies a value field of a family instance.
/// </summary>
public readonly record struct InstanceFieldId(FamilyId FamilyId, DataValueFieldId DataFieldId)
{
    /// <summary>
    /// The empty family's empty field.
    /// </summary>
    public static readonly InstanceFieldId Empty = new(FamilyId.Empty, DataValueFieldId.Empty);
}
