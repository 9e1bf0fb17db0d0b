using Eldeza.Localization;
using Eldeza.IfcMapping.Resources;

namespace Eldeza.IfcMapping;

/// <summary>
///     Режим импорта объектов Ifc.
/// </summary>
[LocalizeEnum(typeof(Strings), "ClassesImportMode")]
public enum IfcClassesImportMode
{
    /// <summary>
    /// Импортировать все классы, заданные в файле.
    /// </summary>
    [LocalizeEnumMember(nameof(Strings.AllIfcClasses), LocalizeMode.Default)]
    AllIfcClasses,

    /// <summary>
    /// Импортировать только классы, описанные как правила трансляции в профиле.
    /// </summary>
    [LocalizeEnumMember(nameof(Strings.OnlyDescribedInProfile), LocalizeMode.Default)]
    OnlyDescribedInProfile
}
