namespace Eldeza.ModelsRepository.BasicData.Documentation;

/// <summary>
/// Gives a title block form the role its stamp plays on a sheet.
/// </summary>
[AttributeUsage(AttributeTargets.Field)]
public sealed class StampFormRoleAttribute(StampRole role) : Attribute
{
    /// <summary>
    /// The stamp's role.
    /// </summary>
    public StampRole Role { get; } = role;
}
