using Eldeza.DataEnum;
using Eldeza.Localization;
using Eldeza.ModelsRepository.DataProvider.Resources;

namespace Eldeza.ModelsRepository.DataProvider;

/// <summary>
/// Версии формата IFC
/// </summary>
[Serializable]
[DataEnum(dictIdString: "028F1F47-9F6E-4424-8D85-650E21E2E3DC", writable: false)]
[LocalizeEnum(typeof(Strings), nameof(Strings.IfcVersion))]
public enum IfcVersion
{
    /// <summary>
    /// Неподдерживаемая версия
    /// </summary>
    [LocalizeEnumMember(nameof(Strings.IfcVersionUnsupported))]
    [DataEnumConstantName((int)Unsupported)]
    Unsupported = 0,

    /// <summary>
    /// Версия IFC 2x3
    /// </summary>
    [LocalizeEnumMember(nameof(Strings.IfcVersionIFC2X3))]
    [DataEnumConstantName((int)Ifc2x3)]
    Ifc2x3 = 1,

    /// <summary>
    /// Версия IFC 4
    /// </summary>
    [LocalizeEnumMember(nameof(Strings.IfcVersionIFC4))]
    [DataEnumConstantName((int)Ifc4)]
    Ifc4 = 2,

    /// <summary>
    /// Версия IFC 4x1
    /// </summary>
    [LocalizeEnumMember(nameof(Strings.IfcVersionIFC4X1))]
    [DataEnumConstantName((int)Ifc4x1)]
    Ifc4x1 = 3,
}
