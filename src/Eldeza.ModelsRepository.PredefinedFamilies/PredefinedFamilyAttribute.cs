using Prisarix.Common.CodeConventions.Attributes;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ModelsRepository.PredefinedFamilies;

/// <summary>
/// Атрибут, идентифицирующий предопределённое семейство.
/// </summary>
[AttributeUsage(AttributeTargets.Interface)]
[ReflectionCollectedContract("EldezaApi")]
public sealed class PredefinedFamilyAttribute : Attribute
{
    /// <summary>
    /// Конструктор.
    /// </summary>
    /// <param name="facadeId">Локальный идентификатор семейства.</param>
    /// <param name="name">Название семейства.</param>
    public PredefinedFamilyAttribute(string facadeId, string name)
    {
        Guard.ThrowIf.Argument.IsNull(name);
        // Name is checked before the id, so a null name is reported even when the id is also
        // missing.
        Guard.ThrowIf.Argument.IsNull(facadeId);

        // The string must parse as a GUID; a malformed value throws FormatException when
        // reflection reads the attribute.
        FacadeId = new(new Guid(facadeId));
        Name = name;
    }

    /// <summary>
    /// Локальный идентификатор семейства.
    /// </summary>
    public FamilyFacadeId FacadeId { get; }

    /// <summary>
    /// Название семейства.
    /// </summary>
    public string Name { get; }
}
