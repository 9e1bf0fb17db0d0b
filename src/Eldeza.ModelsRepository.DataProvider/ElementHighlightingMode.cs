/*
 * Highlighting-mode enum registered as a flags data enum; its implicit values 0, 1 and 2 let
 * BySystem and ByCalculatedVelocity combine as separate bits, with WithoutHighlighting as zero.
 */
using Eldeza.DataEnum;
using Eldeza.ModelsRepository.DataProvider.Resources;
using Eldeza.Localization;

namespace Eldeza.ModelsRepository.DataProvider;

[DataEnum("D6AF4599-7825-4B3B-A822-9888639FDC37", hasFlags: true)]
[LocalizeEnum(typeof(Strings), "ElementHighlightingMode")]
public enum ElementHighlightingMode
{
    [DataEnumConstantName(0)]
    [LocalizeEnumMember("WithoutHighlighting")]
    WithoutHighlighting,

    [DataEnumConstantName(1)]
    [LocalizeEnumMember("BySystem")]
    BySystem,
    
    [DataEnumConstantName(2)]
    [LocalizeEnumMember("ByCalculatedVelocity")]
    ByCalculatedVelocity,
}
