using JetBrains.Annotations;

using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.DataProvider;

/// <summary>
/// Зависимость маски экспорта IFC: поле свойства фасада семейства, значение которого подставляется
/// в маску.
/// </summary>
[PublicAPI]
[Serializable]
public sealed class IfcMappingExportMaskDependency : IEquatable<IfcMappingExportMaskDependency>
{
    /// <summary>
    /// Создаёт зависимость маски экспорта.
    /// </summary>
    /// <param name="familyFacadeId">Фасад семейства, свойство которого читается.</param>
    /// <param name="fieldId">Поле значения, которое используется в выражениях.</param>
    public IfcMappingExportMaskDependency(FamilyFacadeId familyFacadeId, DataValueFieldId fieldId)
    {
        ThrowIf.Argument.IsNull(familyFacadeId);
        ThrowIf.Argument.IsNull(fieldId);

        FamilyFacadeId = familyFacadeId;
        FieldId = fieldId;
    }

    /// <summary>
    /// Фасад семейства, свойство которого читается.
    /// </summary>
    public FamilyFacadeId FamilyFacadeId { get; }

    /// <summary>
    /// Поле значения, которое используется в выражениях.
    /// </summary>
    public DataValueFieldId FieldId { get; }

    public bool Equals(IfcMappingExportMaskDependency? other) =>
        other is not null && FamilyFacadeId.Equals(other.FamilyFacadeId) && FieldId.Equals(other.FieldId);

    public override bool Equals(object? obj) => obj is IfcMappingExportMaskDependency other && Equals(other);

    public override int GetHashCode() => HashCode.Combine(FamilyFacadeId, FieldId);
}
