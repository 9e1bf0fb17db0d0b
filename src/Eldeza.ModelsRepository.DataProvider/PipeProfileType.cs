/*
 * Pipe profile shapes registered as a data enum with localized names. Each member's constant-name
 * attribute is given that member's own integer value.
 */
using Eldeza.DataEnum;
using Eldeza.Localization;
using Eldeza.ModelsRepository.DataProvider.Resources;

namespace Eldeza.ModelsRepository.DataProvider;

/// <summary>
/// Passes writable true. The font, IFC version and reference type enums pass false.
/// </summary>
[DataEnum(dictIdString: "{283A9775-F8BC-453F-AFE4-273F3DF69C5D}", writable: true)]
[LocalizeEnum(typeof(Strings), nameof(Strings.Profile))]
public enum PipeProfileType
{
    /// <summary>
    /// Эллиптический профиль трубы
    /// </summary>
    [LocalizeEnumMember(nameof(Strings.EllipseProfile))]
    [DataEnumConstantName((int)Ellipse)]
    Ellipse = 0,

    /// <summary>
    /// Прямоугольный профиль трубы
    /// </summary>
    [LocalizeEnumMember(nameof(Strings.RectProfile))]
    [DataEnumConstantName((int)Rect)]
    Rect = 1
}
