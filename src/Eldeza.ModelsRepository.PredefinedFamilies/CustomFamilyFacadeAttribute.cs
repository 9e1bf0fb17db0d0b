using Prisarix.Common.CodeConventions.Attributes;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ModelsRepository.PredefinedFamilies;

/// <summary>
/// Атрибут, идентифицирующий custom-фасад semi-device-семейства.
/// </summary>
[AttributeUsage(AttributeTargets.Interface)]
[ReflectionCollectedContract("EldezaApi")]
public sealed class CustomFamilyFacadeAttribute : Attribute
{
    /// <summary>
    /// Конструктор.
    /// </summary>
    /// <param name="facadeId">Идентификатор custom-фасада.</param>
    public CustomFamilyFacadeAttribute(string facadeId)
    {
        // The string must parse as a GUID; a malformed value throws FormatException when
        // reflection builds the attribute, not at build time.
        Guard.ThrowIf.Argument.IsNull(facadeId);
        FacadeId = new(new Guid(facadeId));
    }

    /// <summary>
    /// Идентификатор custom-фасада.
    /// </summary>
    public FamilyFacadeId FacadeId { get; }
}
