/*
 * Two-value enum, Self or AllLevels, registered as a data enum under a fixed identifier, with
 * stored constants 0 and 1 and localized names.
 */
using Eldeza.DataEnum;
using Eldeza.ModelsRepository.DataProvider.Resources;
using Eldeza.Localization;

namespace Eldeza.ModelsRepository.DataProvider;

[DataEnum("9107A74D-B7D3-40B8-BB32-29616FC2F6B9")]
[LocalizeEnum(typeof(Strings), "AbsenceFamilyLocation")]
public enum AbsenceFamilyLocation
{
    [DataEnumConstantName(0)]
    [LocalizeEnumMember("Self")]
    Self,
    [LocalizeEnumMember("AllLevels")]
    [DataEnumConstantName(1)]
    AllLevels
}
