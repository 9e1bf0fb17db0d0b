using Eldeza.Localization;
using Eldeza.IfcMapping.Resources;

namespace Eldeza.IfcMapping;

/// <summary>
///     Режим импорта свойств Ifc.
/// </summary>
[LocalizeEnum(typeof(Strings), "PropertiesImportMode")]
public enum IfcPropertiesImportMode
{
    /// <summary>
    /// Импортируются все свойства объекта.
    /// </summary>
    [LocalizeEnumMember(nameof(Strings.AllElementProperties), LocalizeMode.Default)]
    AllIfcProperties,

    /// <summary>
    /// Импортируются только те свойства, которые описаны в правиле трансляции в профиле импорта.
    /// </summary>
    [LocalizeEnumMember(nameof(Strings.OnlyDescribedInProfile), LocalizeMode.Default)]
    OnlyDescribedInProfile
}
