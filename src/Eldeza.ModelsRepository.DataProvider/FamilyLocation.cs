/*
 * Four-valued location enum registered as a data enum; each member carries a stored constant from
 * 0 to 3 that matches its declaration order, plus a localized resource key.
 */
using Eldeza.DataEnum;
using Eldeza.Localization;
using Eldeza.ModelsRepository.DataProvider.Resources;

namespace Eldeza.ModelsRepository.DataProvider;

[DataEnum("54DAD7B5-38FE-433E-B575-747915A9E7A3")]
[LocalizeEnum(typeof(Strings), "FamilyLocation")]
public enum FamilyLocation
{
    [DataEnumConstantName(0)]
    [LocalizeEnumMember("Self")]
    Self,

    [DataEnumConstantName(1)]
    [LocalizeEnumMember("AnyLevel")]
    AnyLevel,
    
    [DataEnumConstantName(2)]
    [LocalizeEnumMember("ParentAnyLevel")]
    ParentAnyLevel,

    [DataEnumConstantName(3)]
    [LocalizeEnumMember("SpecificLevel")]
    SpecificLevel
}
