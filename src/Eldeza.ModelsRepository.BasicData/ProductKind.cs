/*
 * Lists the product kinds, each with a localized name and a data enum constant number.
 */
using Eldeza.ModelsRepository.BasicData.Resources;
using Eldeza.DataEnum;
using Eldeza.Localization;

namespace Eldeza.ModelsRepository.BasicData;

/// <summary>
/// Each member's DataEnumConstantName number equals its enum value, from 0 to 3.
/// </summary>
[LocalizeEnum(typeof(Strings), nameof(Strings.ProductKind))]
[DataEnum("{E67CF63F-CA7C-41CB-930A-7DFE7E83D128}", true)]
public enum ProductKind
{
    [LocalizeEnumMember(nameof(Strings.DesignedComponent))]
    [DataEnumConstantName(0)]
    Designed = 0,
    [LocalizeEnumMember(nameof(Strings.CatalogedComponent))]
    [DataEnumConstantName(1)]
    Cataloged = 1,
    [LocalizeEnumMember(nameof(Strings.ImportedComponent))]
    [DataEnumConstantName(2)]
    Imported = 2,
    [LocalizeEnumMember(nameof(Strings.GraphicElement))]
    [DataEnumConstantName(3)]
    Graphic = 3,
}
