/*
 * Font family choices for tables, registered as a non-writable data enum with localized names.
 * Values run from zero to five in the order they are declared, and each member's constant-name
 * attribute repeats its own number.
 */
using Eldeza.DataEnum;
using Eldeza.Localization;
using Eldeza.ModelsRepository.DataProvider.Resources;

namespace Eldeza.ModelsRepository.DataProvider;

[LocalizeEnum(typeof(Strings), nameof(Strings.TableFontFamily))]
[DataEnum(dictIdString: "D0D71A74-23B3-4F2F-9367-4A6C6F02F6D7", writable: false)]
public enum TableFontFamily
{
    /// <summary>
    /// Zero is the value of any unassigned field of this enum, so such fields read as DontCare.
    /// </summary>
    [LocalizeEnumMember(nameof(Strings.TableFontFamilyDontCare))]
    [DataEnumConstantName((int)DontCare)]
    DontCare = 0,

    [LocalizeEnumMember(nameof(Strings.TableFontFamilyRoman))]
    [DataEnumConstantName((int)Roman)]
    Roman = 1,

    [LocalizeEnumMember(nameof(Strings.TableFontFamilySwiss))]
    [DataEnumConstantName((int)Swiss)]
    Swiss = 2,

    [LocalizeEnumMember(nameof(Strings.TableFontFamilyModern))]
    [DataEnumConstantName((int)Modern)]
    Modern = 3,

    [LocalizeEnumMember(nameof(Strings.TableFontFamilyScript))]
    [DataEnumConstantName((int)Script)]
    Script = 4,

    [LocalizeEnumMember(nameof(Strings.TableFontFamilyDecorative))]
    [DataEnumConstantName((int)Decorative)]
    Decorative = 5
}
