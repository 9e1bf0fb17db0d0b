/*
 * Font pitch choices for tables, registered as a non-writable data enum whose members carry
 * localized names and their own integer constants.
 */
using Eldeza.DataEnum;
using Eldeza.Localization;
using Eldeza.ModelsRepository.DataProvider.Resources;

namespace Eldeza.ModelsRepository.DataProvider;

[LocalizeEnum(typeof(Strings), nameof(Strings.TableFontPitch))]
[DataEnum(dictIdString: "B5B6A2A1-EC4D-4D76-838F-AEFAEE8ACF3A", writable: false)]
public enum TableFontPitch
{
    /// <summary>
    /// Zero, so an unassigned field of this enum reads as Default.
    /// </summary>
    [LocalizeEnumMember(nameof(Strings.TableFontPitchDefault))]
    [DataEnumConstantName((int)Default)]
    Default = 0,

    [LocalizeEnumMember(nameof(Strings.TableFontPitchFixed))]
    [DataEnumConstantName((int)Fixed)]
    Fixed = 1,

    [LocalizeEnumMember(nameof(Strings.TableFontPitchVariable))]
    [DataEnumConstantName((int)Variable)]
    Variable = 2
}
