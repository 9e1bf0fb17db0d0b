using Eldeza.Localization;
using Eldeza.IfcMapping.Resources;

namespace Eldeza.IfcMapping;

/// <summary>
///     Режим выгрузки свойств Ifc.
/// </summary>
[LocalizeEnum(typeof(Strings), "PropertiesExportMode")]
public enum IfcPropertiesExportMode
{
    /// <summary>
    /// Выгружаются все свойства объектов.
    /// </summary>
    [LocalizeEnumMember(nameof(Strings.AllElementProperties), LocalizeMode.Default)]
    AllElementProperties,

    /// <summary>
    /// Выгружаются только те свойства, которые описаны в профиле.
    /// </summary>
    [LocalizeEnumMember(nameof(Strings.OnlyDescribedInProfile), LocalizeMode.Default)]
    OnlyDescribedInProfile
}
