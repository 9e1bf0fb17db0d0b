using Eldeza.DataEnum;
using Eldeza.Localization;
using Eldeza.ModelsRepository.BasicData.Resources;

namespace Eldeza.ModelsRepository.BasicData.DwgViewTemplate;

/// <summary>
/// Вид графического размещения объекта
/// </summary>
[DataEnum("8F4C104F-23E1-47E4-BB3E-8D315FDA6228", false)]
[LocalizeEnum(typeof(Strings), "GraphicalLayoutKind")]
public enum GraphicalLayoutKind
{
    /// <summary>
    /// Размещение по точке
    /// </summary>
    [DataEnumConstantName(0)]
    [LocalizeEnumMember("PointBased", LocalizeMode.Default)]
    [ForbiddenFamilyFacades(new[] { typeof(IAxis) })]
    PointBased = 0,

    /// <summary>
    /// Линейное размещение
    /// </summary>
    [DataEnumConstantName(1)]
    [LocalizeEnumMember("Linear", LocalizeMode.Default)]
    [ObligatoryFamilyFacades(new[] { typeof(IAxis) })]
    Linear = 1,
}
