using Eldeza.Localization;
using Eldeza.IfcMapping.Resources;

namespace Eldeza.IfcMapping;

/// <summary>
///     Режим выгрузки объектов Ifc.
/// </summary>
[LocalizeEnum(typeof(Strings), "ElementsExportMode")]
public enum IfcElementsExportMode
{
    /// <summary>
    /// Выгружаются все объекты моделей.
    /// </summary>
    [LocalizeEnumMember(nameof(Strings.AllModelElements), LocalizeMode.Default)]
    AllModelElements,

    /// <summary>
    /// Выгружаются только те объекты, которые описаны в профиле.
    /// </summary>
    [LocalizeEnumMember(nameof(Strings.OnlyDescribedInProfile), LocalizeMode.Default)]
    OnlyDescribedInProfile
}
